/*
 * Checks game rules both directly on GameManager and through the host. These cover clamped
 * counters, the one-call reset skip, an empty level name, saving and loading the best score, the
 * Easy difficulty effects, the antidote against poison, drop stock and timing, and a death with a
 * spare life that ends in a timeout.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class RuleTests : Play
{
    [Fact]
    public void GameManagerCountsSkipsOneResetRefusesNamelessLoadsAndSaves()
    {
        // Thirteen berries leave Berries at 3 and Poop at 1.
        Game.AddBerry(13);
        Assert.Equal((1, 3), (Game.Poop, Game.Berries));
        // Negative amounts stop at zero instead of going below it.
        Game.AddPoop(-5);
        Game.AddLife(-1);
        Game.AddAntidote(-1);
        Assert.Equal((0, 0, 0), (Game.Poop, Game.Lives, Game.Antidote));
        Game.AddPoints(12);
        // With doReset false, the first Reset keeps the 12 points and the second clears them, so
        // the skip lasts one call.
        Game.doReset = false;
        Game.Reset();
        Assert.Equal(12, Game.Points);
        Game.Reset();
        Assert.Equal(0, Game.Points);
        // An empty level name still loads the stats screen after a short wait.
        Game.LoadLevel("");
        Assert.StartsWith("== Stats ==", Run("wait 0.1"));
        Game.SaveData();
        Assert.Equal(12, BitConverter.ToInt32(File.ReadAllBytes(SaveFile)));
        // Loading an empty save file leaves the best score of 12 from the previous load in place.
        File.WriteAllBytes(SaveFile, new byte[0]);
        Game.LoadData();
        Assert.Equal(12, Game.HighScore);
    }

    [Fact]
    public void EasyAddsBonusesRemovesLightningDividesPointsAndWidensTheWrap()
    {
        Run("click ButtonDifficulty", "click ButtonPlay");
        // Easy starts with 5 drops, and the clock shows 00:29.
        Assert.Contains("Time: Time: 00:29", screen);
        Assert.Contains("PoopCount: 5", screen);
        Assert.Null(Find("LightningCloud"));
        // On Easy the 10-point berry scores 3.
        Assert.Contains("Score: Score: 3", Run("touch Player Berry"));
        // A GobbleValue that is not a number adds no points, so the score stays at 3.
        Find("Flower").GetComponent<Gobble>().GobbleValue = "x";
        Assert.Contains("Score: Score: 3", Run("touch Player Flower"));
        Run("wait 16");
        // On Easy the tile wraps to about x = 92 instead of 32.
        Assert.Equal(92f, Find("Tile").transform.position.x, 0);
    }

    [Fact]
    public void AntidoteAbsorbsPoisonAndPoisonHalvesTheLift()
    {
        Run("click ButtonPlay");
        Game.AddAntidote(1);
        Run("touch Player Poison");
        Assert.DoesNotContain("POISIONED", screen);
        Assert.DoesNotContain("poisoned", screen);
        Assert.Equal(0, Game.Antidote);
        // The antidote is used up and a sweat effect appears; it is gone again after ten seconds.
        Assert.NotNull(Find("PosionSweat"));
        Run("wait 10");
        Assert.Null(Find("PosionSweat"));
        Find("Player").GetComponent<Player>().PoisonPlayer();
        Rigidbody2D body = Find("Player").GetComponent<Rigidbody2D>();
        body.velocity = new Vector2();
        Run("hold 1");
        // The expected vertical speed after one step of holding is gravity of -9.81 plus 49 times
        // Step times 300 times Step, checked to two decimals.
        Assert.Equal(-9.81f + 49 * Program.Step * 300 * Program.Step, body.velocity.y, 2);
    }

    [Fact]
    public void DropsNeedStockComeOnePerHalfSecondAndHitDogsOrGround()
    {
        Run("click ButtonPlay");
        // Without stock, PlayerPoop spawns nothing.
        Find("Player").GetComponent<Player>().PlayerPoop();
        Assert.Null(Find("Poop(Clone)"));
        Game.AddPoop(3);
        // Two quick clicks release only one drop, leaving 2 of the 3.
        Run("wait 0.1", "click PoopButton", "click PoopButton");
        Assert.Contains("PoopCount: 2", screen);
        Run("touch Poop(Clone) Dog");
        Assert.Null(Find("Dog"));
        Assert.NotNull(Find("poof(Clone)"));
        // Half a second later another drop can fall, and one that hits the ground is removed.
        Run("wait 0.5", "click PoopButton", "touch Poop(Clone) Ground");
        Assert.Contains("PoopCount: 1", screen);
        Assert.Null(Find("Poop(Clone)"));
    }

    [Fact]
    public void DeathWithALifeLeftRestartsAfterTheElectrifiedWaitThenTimesUp()
    {
        Run("click ButtonPlay");
        Game.AddLife(1);
        // With a spare life, the player is still electrified at 4.6 seconds and no poof has
        // appeared yet.
        Run("touch Player LightningCloud", "wait 4.6");
        Assert.Contains("Messages: YOU DIED!", screen);
        Assert.EndsWith("electrified", screen);
        float tileX = Find("Tile").transform.position.x;
        Assert.Null(Find("poof(Clone)"));
        // By 4.8 seconds the player is gone and the tile has stopped moving.
        Run("wait 0.2");
        Assert.Null(Find("Player"));
        Assert.Equal(tileX, Find("Tile").transform.position.x);
        // The level reloads and uses up the spare life.
        Run("wait 3");
        Assert.StartsWith("== MainLevel ==", screen);
        Assert.Equal(0, Game.Lives);
        Assert.NotNull(Find("Player"));
        // With no added time, fifteen more seconds run the clock out.
        Assert.Contains("Messages: TIMES UP!", Run("wait 15"));
    }
}
