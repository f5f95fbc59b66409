/*
 * Runs the extras screen. At Start it finds four reward buttons by name under the main camera, and
 * each frame it enables them only while the rewarded video zone reports ready. Each handler shows
 * an ad, then grants its bonus through the GameManager singleton, but only if finishedVideo is
 * already true at the moment it is checked. A granted bonus also clears forcedVideos.
 */
using UnityEngine;
using System.Linq;
using UnityEngine.UI;

public class ExtrasManager : MonoBehaviour {
    Button ButtonAntidote;
    Button ButtonDrops;
    Button ButtonTime;
    Button ButtonExtraLives;

    // Use this for initialization
    void Start()
    {
        // Single throws if no button, or more than one, under the camera has this name, so each
        // name must be unique there.
        ButtonExtraLives = Camera.main.GetComponentsInChildren<Button>().Where(t => t.name.Equals("ButtonExtraLives")).Single();
        ButtonAntidote = Camera.main.GetComponentsInChildren<Button>().Where(t => t.name.Equals("ButtonAntidote")).Single();
        ButtonDrops = Camera.main.GetComponentsInChildren<Button>().Where(t => t.name.Equals("ButtonDrops")).Single();
        ButtonTime = Camera.main.GetComponentsInChildren<Button>().Where(t => t.name.Equals("ButtonTime")).Single();
    }
	
    public void LoadLevel(string levelName)
    {
        // GameManager.Reset then sees doReset false, sets it back to true and returns without
        // clearing points, lives or the timer.
        GameManager.Instance.doReset = false;
        Application.LoadLevel(levelName);
    }

	public	void AddTime(float t)
    {
        UnityAdsHelper.ShowAd("rewardedVideoZone");
        if (GameManager.Instance.finishedVideo)
        {
            GameManager.Instance.AddTime(t);
            GameManager.Instance.forcedVideos = false;
        }
        // Cleared whether or not a reward was given, so the flag has to be set again before the
        // next grant.
        GameManager.Instance.finishedVideo = false;
    }

    public void AddDrops(int d)
    {
        UnityAdsHelper.ShowAd("rewardedVideoZone");
        if (GameManager.Instance.finishedVideo)
        {
            GameManager.Instance.AddPoop(d);
            GameManager.Instance.forcedVideos = false;
        }
        GameManager.Instance.finishedVideo = false;
    }

    public void AddAntidote(int a)
    {
        UnityAdsHelper.ShowAd("rewardedVideoZone");
        if (GameManager.Instance.finishedVideo) {
            GameManager.Instance.AddAntidote(a);
            GameManager.Instance.forcedVideos = false;
        }
        GameManager.Instance.finishedVideo = false;
    }

    public void AddLife(int l)
    {
        UnityAdsHelper.ShowAd("rewardedVideoZone");
        if (GameManager.Instance.finishedVideo)
        {
            GameManager.Instance.AddLife(l);
            GameManager.Instance.forcedVideos = false;
        }
        GameManager.Instance.finishedVideo = false;
    }

    /// <summary>
    /// Draws the text four times in outColor, offset one pixel left, right, up and down, then once
    /// at the original spot in inColor, which leaves the style's normal text colour set to inColor.
    /// </summary>
    public static void DrawOutline(Rect position, string text, GUIStyle style, Color outColor, Color inColor)
    {
        style.normal.textColor = outColor;
        position.x--;
        GUI.Label(position, text, style);
        position.x += 2;
        GUI.Label(position, text, style);
        position.x--;
        position.y--;
        GUI.Label(position, text, style);
        position.y += 2;
        GUI.Label(position, text, style);
        position.y--;
        style.normal.textColor = inColor;
        GUI.Label(position, text, style);
    }


    void Update()
    {
        if (UnityAdsHelper.IsReady("rewardedVideoZone"))
        {
            ButtonAntidote.interactable = true;
            ButtonDrops.interactable = true;
            ButtonTime.interactable = true;
            ButtonExtraLives.interactable = true;
        } else
        {
            ButtonAntidote.interactable = false;
            ButtonDrops.interactable = false;
            ButtonTime.interactable = false;
            ButtonExtraLives.interactable = false;
        }
    }
}
