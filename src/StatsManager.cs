/*
 * Runs the results screen: Start finds its UI under the main camera by name, shows the last score
 * and best when GameManager loads saved data, then resets GameManager and shows the difficulty.
 * The public methods apply difficulty bonuses, switch scenes and cycle difficulty; Update enables
 * the extras button only while a rewarded ad is ready.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class StatsManager : MonoBehaviour
{
    Text Difficulty;
    Button ButtonExtras;

	// Use this for initialization
	void Start()
	{
		//Find the Text elements
		Text score = Camera.main.GetComponentsInChildren<Text>().Where(t => t.name.Equals("Score")).Single();
		// Single throws if the name is missing or repeated, which aborts the rest of Start.
		Text bestScore = Camera.main.GetComponentsInChildren<Text>().Where(t => t.name.Equals("BestScore")).Single();
		Text message = Camera.main.GetComponentsInChildren<Text>().Where(t => t.name.Equals("Message")).Single();
		Difficulty = Camera.main.GetComponentsInChildren<Text>().Where(t => t.name.Equals("Difficulty")).Single();
        ButtonExtras = Camera.main.GetComponentsInChildren<Button>().Where(t => t.name.Equals("ButtonExtras")).Single();

		//Start them out empty
		message.text = string.Empty;
		score.text = string.Empty;

		//Load last data
		if (GameManager.Instance.LoadData())
		{
			//Set the score text
			score.text = "SCORE: " + GameManager.Instance.Points.ToString();

			//Set the best score text
			bestScore.text = "BEST SCORE: " + GameManager.Instance.HighScore.ToString();

			//Show the message if it is a new high score
			if (GameManager.Instance.Points >= GameManager.Instance.HighScore)
			{
				// The >= check means tying the best, such as 50 against 50, also counts.
				message.text = "NEW BEST!!!";
			}
		}

		// Reset runs after the scores are shown, so the loaded values are read first.
		GameManager.Instance.Reset();

		SetDifficultyText(GameManager.Instance.Difficulty);
	}

	public void LoadLevel(string levelname)
	{
		// Hard (1) adds nothing; Normal adds 10 time; Easy adds 15 time and 5 poops.
		switch (GameManager.Instance.Difficulty)
		{
			case 2:
				Difficulty.text = "Normal";
				GameManager.Instance.AddTime(10f);
				break;

			case 3:
				Difficulty.text = "Easy";
				GameManager.Instance.AddTime(15f);
				GameManager.Instance.AddPoop(5);
				break;
		}

		GameManager.Instance.LoadLevel(levelname);
	}

	public void LoadBirdFeed()
	{
		GameManager.Instance.doReset = false;
		Application.LoadLevel("BirdFeed");
	}

	public void ChangeDifficulty()
	{
		// Cycles 3, 2, 1, then back to 3.
		GameManager.Instance.Difficulty--;

		if (GameManager.Instance.Difficulty < 1)
		{
			GameManager.Instance.Difficulty = 3;
		}

		SetDifficultyText(GameManager.Instance.Difficulty);
	}

	void SetDifficultyText(int d)
	{
		switch (d)
		{
			case 1:
				Difficulty.text = "Hard";
				break;

			case 2:
				Difficulty.text = "Normal";
				break;

			case 3:
				Difficulty.text = "Easy";
				break;
		}
	}

	// Update is called once per frame
	void Update()
	{

		if (UnityAdsHelper.IsReady("rewardedVideoZone"))
		{
            ButtonExtras.interactable = true;

			// A forced ad starts only when none is already showing, and finishedVideo is cleared
			// as it starts.
			if (GameManager.Instance.ShowAd && !UnityAdsHelper.isShowing && GameManager.Instance.forcedVideos)
			{
				UnityAdsHelper.ShowAd("rewardedVideoZone");
				GameManager.Instance.finishedVideo = false;
			}
		}
		else
		{
            ButtonExtras.interactable = false;
		}
	}
}
