/*
 * Drives the game through a text host and checks the result: each test sends commands such as
 * clicks, holds, waits and touches, then inspects the returned screen text, live GameManager
 * state, scene objects and the save file. The base class gives every test a fresh temporary save
 * folder and a started host. It keeps the latest screen text and offers helpers to find objects
 * and to ask whether a named audio clip is playing. Tests run one at a time because the host,
 * GameManager.Instance and the data path are static.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the host on a fresh world with its saved data in a new temporary folder.
public abstract class Play
{
    /// <summary>
    /// Holds the latest screen text from the host; Start and Run overwrite it, so assertions read
    /// whatever the last command produced.
    /// </summary>
    protected string screen;

    protected Play()
    {
        // The path is set before Program.Start so that any save data read or written during start
        // stays in this test's own empty folder.
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        screen = Program.Start();
    }

    protected static GameManager Game { get { return GameManager.Instance; } }
    /// <summary>
    /// Tests write and read this file as a single Int32 through BitConverter.
    /// </summary>
    protected static string SaveFile { get { return Application.persistentDataPath + "/SavedGameData.dat"; } }

    /// <summary>
    /// Sends the commands in order and keeps only the screen from the last one; with no commands it
    /// returns the current screen unchanged.
    /// </summary>
    protected string Run(params string[] commands)
    {
        foreach (string command in commands) screen = Program.Run(command);
        return screen;
    }

    protected static GameObject Find(string name) { return GameObject.Find(name); }

    protected static bool Playing(GameObject owner, string clip)
    {
        // Array.Find returns null when no child clip has that name, so asking about a missing clip
        // throws instead of returning false.
        return Array.Find(owner.GetComponentsInChildren<AudioSource>(), s => s.clip.name == clip).isPlaying;
    }
}

public class JobTests : Play
{
    [Fact]
    public void StartShowsTheSavedBestScoreAndResetsTotals()
    {
        // The constructor's start ran before this file existed, so starting again is what makes
        // the host read 42 from disk.
        File.WriteAllBytes(SaveFile, BitConverter.GetBytes(42));
        screen = Program.Start();
        Assert.Contains("BestScore: BEST SCORE: 42", screen);
        Assert.Contains("Score: SCORE: 0", screen);
        Assert.Contains("Message: \n", screen);
        Assert.Contains("Difficulty: Hard", screen);
        // A fresh start gives 15 seconds and counts as the first level load.
        Assert.Equal(15f, Game.timeLeft);
        Assert.Equal(1, Game.LevelLoads);
        Run("click ButtonPlay");
        Assert.NotNull(Find("GameManager"));
    }

    [Fact]
    public void DifficultyCyclesHardEasyNormal()
    {
        Assert.Contains("Difficulty: Easy", Run("click ButtonDifficulty"));
        Assert.Contains("Difficulty: Normal", Run("click ButtonDifficulty"));
        Assert.Contains("Difficulty: Hard", Run("click ButtonDifficulty"));
    }

    [Fact]
    public void PlayOnNormalAddsTenSecondsAndRemovesWhiteClouds()
    {
        // Two clicks go from Hard to Easy to Normal, so play begins on Normal.
        Run("click ButtonDifficulty", "click ButtonDifficulty", "click ButtonPlay");
        Assert.StartsWith("== MainLevel ==", screen);
        Assert.Contains("Time: Time: 00:24", screen);
        Assert.Null(Find("WhiteCloud1"));
        Assert.Null(Find("WhiteCloud2"));
        Assert.NotNull(Find("LightningCloud"));
    }

    [Fact]
    public void HoldingFliesAndLettingGoFalls()
    {
        Run("click ButtonPlay", "hold 1");
        // The height is matched only as 0 followed by decimals, because its exact value depends on
        // the physics steps taken during the hold.
        Assert.Matches(@"Player height 0\.\d+ flapping$", screen);
        Assert.True(Playing(Find("Player"), "flap01"));
        Assert.EndsWith("falling", Run("wait 0.5"));
        Assert.EndsWith("walking", Run("touch Player Ground"));
        Assert.True(Playing(Find("Player"), "running"));
        // The camera size is compared exactly, so any change to how it is derived breaks this
        // check.
        Assert.Equal(6.115575f, Camera.main.orthographicSize);
    }

    [Fact]
    public void HudShowsCountsClockAndIcons()
    {
        Run("click ButtonPlay");
        // Drops are added directly instead of through pickups, and the one-second wait lets the
        // HUD refresh before it is read.
        Game.AddPoop(2);
        Run("wait 1");
        Assert.Contains("PoopCount: 2", screen);
        Assert.Contains("AntidoteCount: 0", screen);
        Assert.Contains("Lives: Lives: 0", screen);
        Assert.Contains("Time: Time: 00:13", screen);
        Assert.Contains("PoopButton [on]", screen);
        Assert.Contains("PoopIcon alpha 1", screen);
        Assert.Contains("AntidoteIcon alpha 0.3", screen);
        // With no lives left, a white cloud ends the game, and the drop button turns off.
        Run("touch Player WhiteCloud1");
        Assert.Contains("PoopButton [off]", screen);
        Assert.Contains("MessagesTop: GAME OVER!", screen);
    }

    [Fact]
    public void BerryScoresBecomesDropsAndLeavesPointsPoofAndLeaf()
    {
        Run("click ButtonPlay", "touch Player Berry");
        Assert.Contains("Score: Score: 10", screen);
        Assert.Contains("Points: +10", screen);
        Assert.Equal(1, Game.Berries);
        Assert.Null(Find("Berry"));
        Assert.NotNull(Find("poof(Clone)"));
        GameObject points = Find("PointsCanvas(Clone)"), leaf = Find("Leaf(Clone)");
        // The start positions are kept so the later checks can show that both effects drifted
        // left.
        float pointsX = points.transform.position.x, leafX = leaf.transform.position.x;
        // The leaf is landed on the ground first; the fade is checked only after it has landed and
        // a second has passed.
        Run("touch Leaf(Clone) Ground", "wait 1");
        Assert.True(points.transform.localScale.x > 0.1f && points.transform.position.x < pointsX);
        Assert.True(leaf.GetComponent<SpriteRenderer>().material.color.a < 1f && leaf.transform.position.x < leafX);
        // Five seconds after the pickup, all three effects have removed themselves.
        Run("wait 4");
        Assert.Null(Find("Leaf(Clone)"));
        Assert.Null(Find("PointsCanvas(Clone)"));
        Assert.Null(Find("poof(Clone)"));
        Assert.EndsWith("poisoned", Run("touch Player Poison"));
        Assert.Contains("Points: POISIONED", screen);
        // Ten more seconds are enough for the poisoned state to wear off.
        Assert.DoesNotContain("poisoned", Run("wait 10"));
    }

    [Fact]
    public void DropOnAPersonScoresAddsTimeAndHidesThem()
    {
        Run("click ButtonPlay");
        Game.AddPoop(1);
        // The short wait comes before the click so that the button can see the new stock.
        Run("wait 0.1", "click PoopButton");
        Assert.Contains("PoopCount: 0", screen);
        float time = Game.timeLeft;
        Run("touch Poop(Clone) Enemy");
        Assert.Contains("Score: Score: 50", screen);
        // The expected time is the old value plus the 5-second reward, less one Program.Step,
        // compared to three decimal places.
        Assert.Equal(time + 5f - Program.Step, Game.timeLeft, 3);
        Assert.Null(Find("Enemy"));
        Assert.NotNull(Find("poof(Clone)"));
    }

    [Fact]
    public void CloudKillsWithAPoofThenStatsSavesTheBestScore()
    {
        Run("click ButtonPlay");
        // On a fresh save folder, the 30 points earned before dying must become the saved best
        // score.
        Game.AddPoints(30);
        Run("touch Player WhiteCloud1");
        Assert.Contains("Messages: GAME OVER!", screen);
        Assert.Null(Find("Player"));
        Assert.NotNull(Find("poof(Clone)"));
        Run("wait 1");
        // One second after the kill, the cloud has moved below y = 3.
        Assert.True(Find("WhiteCloud1").transform.position.y < 3f);
        Run("wait 2");
        Assert.StartsWith("== Stats ==", screen);
        Assert.Contains("BestScore: BEST SCORE: 30", screen);
        Assert.Equal(30, BitConverter.ToInt32(File.ReadAllBytes(SaveFile)));
    }

    [Fact]
    public void TilesWrapBringBackPickupsAndHandOver()
    {
        Run("click ButtonPlay");
        // The extra time keeps 64 seconds of waiting from ending the level.
        Game.AddTime(100);
        GameObject person = Find("Enemy");
        // This offset measures the person relative to the tile, so the check below can show the
        // person fell more than 15 units behind once the tile wrapped.
        float offset = person.transform.position.x - Find("Tile").transform.position.x;
        Run("touch Player Berry", "wait 16");
        // After 16 seconds the tile has wrapped to about x = 32, and the eaten berry is back;
        // precision 0 compares whole units.
        Assert.Equal(32f, Find("Tile").transform.position.x, 0);
        Assert.NotNull(Find("Berry"));
        Assert.True(person.transform.position.x - Find("Tile").transform.position.x < offset - 15f);
        // After 48 more seconds, the scene's original tile is gone and a cloned tile has taken
        // over.
        Run("wait 48");
        Assert.Null(Find("Tile"));
        Assert.NotNull(Find("Tile(Clone)"));
    }

    [Fact]
    public void BestScoreSurvivesARestart()
    {
        Run("click ButtonPlay");
        Game.AddPoints(25);
        // Dying to the dog with no lives reaches the stats screen within three seconds, which
        // stores 25, and a fresh Start reads it back.
        Run("touch Player Dog", "wait 3");
        Assert.Contains("BestScore: BEST SCORE: 25", Program.Start());
    }

    [Fact]
    public void ShopRewardsCarryBackToStats()
    {
        // Extras opens the BirdFeed shop; the checks run after a five-second wait.
        Assert.StartsWith("== BirdFeed ==", Run("click ButtonExtras", "wait 5"));
        Assert.Contains("ButtonTime [on]", screen);
        Run("click ButtonTime");
        Assert.Contains("ButtonTime [off]", screen);
        // Claiming the time reward raises timeLeft from 15 to 30, and it is not counted as a
        // forced video.
        Assert.Equal(30f, Game.timeLeft);
        Assert.False(Game.forcedVideos);
        // Each further reward is claimed after another five-second wait.
        Run("wait 5", "click ButtonExtraLives", "wait 5", "click ButtonAntidote", "wait 5", "click ButtonDrops");
        Assert.StartsWith("== Stats ==", Run("click ButtonBack"));
        // All rewards survive the return to stats: 30 seconds, one life, one antidote and five
        // drops, with doReset left set.
        Assert.Equal((30f, 1, 1, 5), (Game.timeLeft, Game.Lives, Game.Antidote, Game.Poop));
        Assert.True(Game.doReset);
    }

    [Fact]
    public void ForcedVideoPaysNothingAndTheFifthLoadSetsShowAd()
    {
        // No rewarded video is ready here, so none finishes and the time stays at 15.
        Assert.False(UnityAdsHelper.IsReady("rewardedVideoZone"));
        Assert.False(Game.finishedVideo);
        Assert.Equal(15f, Game.timeLeft);
        Game.ShowAd = false;
        // With the counter at 5, the next level load sets ShowAd.
        Game.LevelLoads = 5;
        Run("click ButtonPlay");
        Assert.True(Game.ShowAd);
    }

    [Fact]
    public void EscapeQuits()
    {
        Run("escape");
        Assert.True(World.QuitCalled);
    }

    [Fact]
    public void DrawOutlineDrawsFourOutlinesThenTheText()
    {
        // The captured labels are read from standard output, so output is redirected only for the
        // draw and then restored.
        StringWriter console = new StringWriter();
        TextWriter output = Console.Out;
        Console.SetOut(console);
        GUIStyle style = new GUIStyle();
        ExtrasManager.DrawOutline(new Rect(10, 20, 100, 30), "Hi", style, new Color(0, 0, 0), Color.white);
        Console.SetOut(output);
        // The outline colour is drawn one pixel left, right, up and down, and then the text is
        // drawn in its own colour at the original spot.
        Assert.Equal(new[] { "(9, 20) RGBA(0, 0, 0, 1) Hi", "(11, 20) RGBA(0, 0, 0, 1) Hi", "(10, 19) RGBA(0, 0, 0, 1) Hi",
            "(10, 21) RGBA(0, 0, 0, 1) Hi", "(10, 20) RGBA(1, 1, 1, 1) Hi" }, console.ToString().Replace("GUI.Label ", "").TrimEnd().Split(Environment.NewLine));
        // DrawOutline leaves the passed style's text colour set to the text colour.
        Assert.Equal(Color.white, style.normal.textColor);
    }
}
