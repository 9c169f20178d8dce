/*
 * Tests game rules by feeding text commands through Do, then checking PlayerPrefs, UI text, static
 * flags and scene objects. Each test starts from the scene that the Scene base constructor boots.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests : Scene
{
    [Fact]
    public void SkinsUnlockWithEnoughTotalAndTheIndexWraps()
    {
        // A total of 170 unlocks skins 1 and 2 but not the skin priced at 340, so two presses move
        // the index from 0 to 2.
        PlayerPrefs.SetInt("Total", 170);
        Do("WallCustom", "nxt", "nxt");
        Assert.Equal(2, PlayerPrefs.GetInt("IndexWall", 0));
        Assert.Equal("Wall skin 2", B.L.material.name);
        // Pressing next onto the locked skin shows the denial and leaves the stored index at 2.
        Do("nxt");
        Assert.Equal("Unlock at 340 Coins", B.t1.text);
        Assert.True(B.deniedw.activeSelf);
        Assert.Equal(2, PlayerPrefs.GetInt("IndexWall", 0));
        // The following press wraps to skin 0 and hides the denial.
        Do("nxt");
        Assert.Equal(0, PlayerPrefs.GetInt("IndexWall", 2));
        Assert.Equal("Wall skin 0", B.Wall.material.name);
        Assert.False(B.deniedw.activeSelf);
    }

    [Fact]
    public void PencilAndEraserAreNeverBothOnAndTapsDoNotSteerWhileOneIs()
    {
        // While Pencil is on, the Eraser press leaves eraser off.
        Do("play", "TutEnter", "Pencil", "Eraser");
        Assert.True(ButtonFunc.pencil && !ButtonFunc.eraser);
        Do("tap 6 -2");
        Assert.Equal(0, Velocity.z);
        // The first Pencil press turns pencil off, Eraser then turns on, and the second Pencil
        // press is refused.
        Do("Pencil", "Eraser", "Pencil");
        Assert.True(ButtonFunc.eraser && !ButtonFunc.pencil);
    }

    [Fact]
    public void CrashAddsTheCoinsToTotalTheHighScoreOnlyRisesAndLivesLeftOfferALife()
    {
        Do("play", "TutEnter");
        // Three coins put on the ball are collected, and run 120 reaches the crash, so Total
        // becomes 3.
        for (int i = 0; i < 3; i++)
            Put(Game.firstBlock.coin, Ball.position);
        Do("run 120");
        Assert.Equal(3, PlayerPrefs.GetInt("Total", 0));
        Do("reward", "liveprovider", "reward");
        // A second crash in the same run adds only the coins taken since the first.
        Put(Game.firstBlock.obstacle, Ball.position);
        Do("run 1");
        Assert.Equal(3, PlayerPrefs.GetInt("Total", 0));
        Assert.Equal("1", B.Gem.text);
        // The new run collects 1 coin, so Total becomes 4 while the high score stays 3.
        Do("RestartButton", "run 1", "play");
        Put(Game.firstBlock.coin, Ball.position);
        Do("run 120");
        Assert.Equal(4, PlayerPrefs.GetInt("Total", 0));
        Assert.Equal("Coin HighScore : 3", Game.collide.HighCoin.text);
        Assert.True(Game.collide.live.activeSelf && !Game.collide.VidAdShow.activeSelf);
    }

    [Fact]
    public void TheInterstitialShowsOnLoadsOneAndFour()
    {
        var shown = Enumerable.Range(1, 4).Select(load =>
        {
            if (load > 1)
                Do("RestartButton", "run 1");
            // Remembering the output length limits the check to text written during this load's
            // crash.
            int before = console.ToString().Length;
            Crash();
            return console.ToString().Substring(before).Contains("Interstitial ad shows");
        });
        Assert.Equal(new[] { true, false, false, true }, shown.ToArray());
    }

    [Fact]
    public void ANewBlockHoldsAtMostOneGemAndKeepsItsRowsInTheLanes()
    {
        // Gives z lanes of -2.5, -1.3, -0.1, 1.1, 2.3 and 3.5.
        var lanes = Enumerable.Range(0, 6).Select(i => -2.5f + i * 1.2f).ToArray();
        for (int block = 0; block < 20; block++)
        {
            int gems = Count("Gem");
            // Moving the ball to the farthest Ground and running one frame makes a new block.
            Ball.position = new Vector3(Engine.objects.Where(o => o.name == "Ground").Max(o => o.transform.position.x), 0.5f, 0.5f);
            Do("run 1");
            Assert.InRange(Count("Gem") - gems, 0, 1);
        }
        var rows = Engine.objects.Where(o => o.name == "Coin" || o.name == "Obstacle").ToList();
        Assert.NotEmpty(rows);
        // Positions must match a lane value exactly.
        Assert.All(rows, o => Assert.Contains(o.transform.position.z, lanes));
    }
}
