/*
 * Runs one play of the main level. At Start it removes clouds based on difficulty and finds the
 * HUD texts and the poop button by name. Each frame it copies GameManager counters into the HUD
 * and counts timeLeft down while the player lives. Death goes through KillPlayer, whose coroutine
 * shows a message, plays the death animation and sound, and waits. It then either saves the high
 * score and opens Stats when no lives remain, or takes a life and reloads MainLevel. AddPoints
 * spawns floating text, and the audio helpers find child sources by clip name.
 */
using UnityEngine;
using System.Linq;
using UnityEngine.UI;
using System.Collections;

public class LevelManager : MonoBehaviour
{

  
    public GameObject _canvas;

    public enum DeathType {
        poof,
        electrified
    }

    public Player player;
    public GameObject whiteCloud1;
    public GameObject whiteCloud2;
    public GameObject lightningCloud;

    Text Score;
    Text TimeCount;
    Text PoopCount;
    Text AntidoteCount;
    Text Lives;
    Button PoopButton;

    public static LevelManager Instance { get; private set; }
    public bool isPlayerDead { get; set; }

    void Awake ()
    {
		// Set on every load of this scene, so Instance refers to the manager of the scene loaded
		// most recently.
		Instance = this;
	}
	
	void Start ()
    {
        // Difficulty 2 removes both white clouds; difficulty 3 or more also removes the lightning
        // cloud.
        if (GameManager.Instance.Difficulty >1)
        {
            Destroy(whiteCloud1);
            Destroy(whiteCloud2);
        }
        if (GameManager.Instance.Difficulty > 2)
        {
            Destroy(lightningCloud);
        }

        Lives = Camera.main.GetComponentsInChildren<Text>().Where(t => t.name.Equals("Lives")).Single();
        // Score, Time and Messages are searched under this object, while the other HUD items are
        // searched under the main camera.
        Score = gameObject.GetComponentsInChildren<Text>().Where(t => t.name.Equals("Score")).Single();
        TimeCount = gameObject.GetComponentsInChildren<Text>().Where(t => t.name.Equals("Time")).Single();
        PoopCount = Camera.main.GetComponentsInChildren<Text>().Where(t => t.name.Equals("PoopCount")).Single();
        AntidoteCount = Camera.main.GetComponentsInChildren<Text>().Where(t => t.name.Equals("AntidoteCount")).Single();
        PoopButton = Camera.main.GetComponentsInChildren<Button>().Where(t => t.name.Equals("PoopButton")).Single();
    }
	
	void Update ()
    {
        if (GameManager.Instance.LevelLoads == 5)
        {
            GameManager.Instance.ShowAd = true;
        }

        if (GameManager.Instance.Poop >=1 && !player.IsDead)
        {
            PoopButton.interactable = true;
        } else
        {
            PoopButton.interactable = false;
        }
        PoopCount.text = GameManager.Instance.Poop.ToString();
        AntidoteCount.text = GameManager.Instance.Antidote.ToString();
        Score.text = "Score: " + GameManager.Instance.Points.ToString();
        Lives.text = "Lives: " + GameManager.Instance.Lives.ToString();

        if (!player.IsDead)
        {
            GameManager.Instance.timeLeft -= Time.deltaTime;
        }
        // Seconds are truncated, then split into minutes and seconds: 75.8 becomes 75, shown as
        // 01:15.
        TimeCount.text = "Time: " + ((int)GameManager.Instance.timeLeft / 60).ToString("00")+ ":" + ((int)GameManager.Instance.timeLeft %60).ToString("00");

        if (GameManager.Instance.timeLeft <= 0 )
        {
            // Running out of time uses the same poof death as other deaths.
            KillPlayer(LevelManager.DeathType.poof);
        }
    }

    public void KillPlayer(LevelManager.DeathType type = LevelManager.DeathType.poof)
    {
        if (player.IsDead)
        {
            return;
        }
        StartCoroutine(KillPlayerCo(type));
    }
        
    IEnumerator KillPlayerCo(LevelManager.DeathType type)
    {
        Text text = gameObject.GetComponentsInChildren<Text>().Where(t => t.name.Equals("Messages")).Single();
        // Checked before a life is taken, so a player with 1 life still sees YOU DIED! and then
        // drops to 0.
        if (GameManager.Instance.Lives > 0)
        {
            text.text = "YOU DIED!";
        }
        else if (GameManager.Instance.timeLeft <= 0) {
            text.text = "TIMES UP!";
        } else
        {
            text.text = "GAME OVER!";
        }
        
        // An electrified death plays its own animation and sound first, waits, and then goes
        // through the poof death as well.
        if (type == DeathType.electrified)
        {
            player.Kill(LevelManager.DeathType.electrified);
            PlayAudioFile("electrified");
            yield return new WaitForSeconds(4.68f);
        }

        player.Kill(LevelManager.DeathType.poof);
        PlayAudioFile("Chirp01");
        yield return new WaitForSeconds(3);

        // With no lives left the run ends, and SaveData stores HighScore before the scene changes.
        if (GameManager.Instance.Lives == 0)
        {
            GameManager.Instance.SaveData();
            Application.LoadLevel("Stats");
        } else { 
            GameManager.Instance.AddLife(-1);
            Application.LoadLevel("MainLevel");        
        }
    }

    public void AddPoints(string points, Vector3 position, Color color)
    {
        
        GameObject canvas = (GameObject.Instantiate(_canvas, position, Quaternion.identity) as GameObject);
        Text ptext = canvas.GetComponentInChildren<Text>();
        ptext.color = color;
        ptext.text = points;
        
    }

    public void PlayAudioFile (string clipName)
    {
        try
        {
            // Single throws when no child source, or more than one, has this clip name; the catch
            // logs that instead of letting it escape.
            AudioSource source = gameObject.GetComponentsInChildren<AudioSource>().Where(t =>t.clip.name.Equals(clipName)).Single();
            if (!source.isPlaying)
            {
                source.Play();
            }
        }
        catch (System.Exception e)
        {
            Debug.Log("Error Playing Audio File: " + e.ToString());
        }
    }

    public void StopAudioFile(string clipName)
    {
        try  
        { 
            AudioSource source = gameObject.GetComponentsInChildren<AudioSource>().Where(t => t.clip.name.Equals(clipName)).Single();
            if (source.isPlaying)
            {
                source.Stop();
            }
        }
        catch (System.Exception e)
        {
            Debug.Log("Error Playing Audio File: " + e.ToString());
        }
    }

}
