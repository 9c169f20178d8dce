/*
 * Tests of the menus, the run, and the crash-and-continue flow, written in the host's command
 * words: button names, `run N`, `tap X Y`, `draw X Y`, `type TEXT` and `reward`. Each class
 * derives from Scene and reads the world through Game's static fields and PlayerPrefs. The numbers
 * they expect follow from Game.Build's layout: the ball's centre starts at (0, 0.5, 0.5) on a
 * ground whose top is y 0, and the camera sits 6 behind the ball and 4 above it. Steps of 0.02 s
 * run one per frame unless Engine.frame is changed.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Checks that what was chosen before a restart comes back only through what was saved.
/// </summary>
public class JobTests : Scene
{
    /// <summary>
    /// RestartButton rebuilds the scene, and `run 1` lets the new objects' Start run. So skin 1,
    /// the mute and the cross can only come from PlayerPrefs, and play is frozen again on the start
    /// screen.
    /// </summary>
    [Fact]
    public void OpeningAppliesTheSavedSkinsAndSoundAndFreezesPlay()
    {
        Assert.True(B.StartScreen.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Do("BallCustom", "nxt", "OK", "WallCustom", "nxt", "OK", "SoundSwitch", "RestartButton", "run 1");
        Assert.True(B.StartScreen.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("Ball skin 1", B.Ball.material.name);
        Assert.Equal("Wall skin 1", B.R.material.name);
        Assert.True(B.sound1.mute && B.sound2.mute && B.cross.activeSelf);
    }
}

/// <summary>
/// Start-screen navigation, and what each menu saves.
/// </summary>
public class MenuTests : Scene
{
    /// <summary>
    /// The first play stops on the tutorial with time frozen. After a restart, play starts at once,
    /// and the lives label shows the Gems value written straight into the in-memory storage.
    /// </summary>
    [Fact]
    public void FirstPlayShowsTheTutorialAndLaterPlaysStartAtOnceWithTheSavedLives()
    {
        Do("play");
        Assert.True(B.TutorialScrn.activeSelf && B.tenter.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Do("TutEnter");
        Assert.True(B.PlayScreen.activeSelf && !B.tenter.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Do("RestartButton", "run 1");
        PlayerPrefs.SetInt("Gems", 3);
        Do("play");
        Assert.False(B.TutorialScrn.activeSelf);
        Assert.True(B.PlayScreen.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("3", B.Gem.text);
    }

    [Fact]
    public void TutorialOpensWithItsBackButtonAndGoesBack()
    {
        Do("Tutorial");
        Assert.True(B.TutorialScrn.activeSelf && B.tback.activeSelf && !B.StartScreen.activeSelf);
        Do("TutBack");
        Assert.True(B.StartScreen.activeSelf && !B.TutorialScrn.activeSelf && !B.tback.activeSelf);
    }

    /// <summary>
    /// The GetInt defaults are the opposite of the expected value, so the assertions fail if the
    /// key was never written.
    /// </summary>
    [Fact]
    public void SoundSwitchMutesBothSoundsAndIsSaved()
    {
        Do("Settings");
        Assert.True(B.SettingsScreen.activeSelf && !B.StartScreen.activeSelf);
        Do("SoundSwitch");
        Assert.True(B.sound1.mute && B.sound2.mute && B.cross.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("SoundSetting", 0));
        Do("SoundSwitch", "Back");
        Assert.False(B.sound1.mute || B.sound2.mute || B.cross.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("SoundSetting", 1));
        Assert.True(B.StartScreen.activeSelf && !B.SettingsScreen.activeSelf);
    }

    /// <summary>
    /// With no coins saved, moving to skin 2 only previews it: IndexBall stays 1, and OK puts skin
    /// 1 back.
    /// </summary>
    [Fact]
    public void ALockedSkinIsOnlyPreviewedAndOkPutsBackTheSavedOne()
    {
        Do("BallCustom", "nxt");
        Assert.True(B.TransformScreen.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("IndexBall", 0));
        Do("nxt");
        Assert.Equal("Ball skin 2", B.Ball.material.name);
        Assert.Equal("Unlock at 170 Coins", B.t2.text);
        Assert.True(B.denied.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("IndexBall", 0));
        Do("OK");
        Assert.Equal("Ball skin 1", B.Ball.material.name);
        Assert.True(B.StartScreen.activeSelf && !B.denied.activeSelf);
    }

    /// <summary>
    /// A bare `type` fills the field with an empty string. The "Anonymous" default on the last read
    /// shows that the empty name was really saved.
    /// </summary>
    [Fact]
    public void ProfileShowsTheSavedFiguresAndSavesTheNameAsTyped()
    {
        Do("UserProfile");
        Assert.Equal("User: Anonymous", B.user.text);
        Assert.Equal("Coins: 0", B.coincnt.text);
        Assert.Equal("Lives: 0", B.gemtxt.text);
        Do("changename", "type Bob", "savename");
        Assert.Equal("User: Bob", B.user.text);
        Assert.Equal("Bob", PlayerPrefs.GetString("Name", ""));
        Do("changename", "type", "savename", "UserExit");
        Assert.Equal("", PlayerPrefs.GetString("Name", "Anonymous"));
        Assert.True(B.StartScreen.activeSelf && !B.Userscrn.activeSelf);
    }

    [Fact]
    public void PurchaseScreenOpensAndCloses()
    {
        Do("PurchaseEnter");
        Assert.True(B.purchscrn.activeSelf && !B.StartScreen.activeSelf);
        Do("PurchaseExit");
        Assert.True(B.StartScreen.activeSelf && !B.purchscrn.activeSelf);
    }
}

/// <summary>
/// Steering, ink, bounds, camera, ground, pickups, timer and spikes during a run.
/// </summary>
public class PlayTests : Scene
{
    /// <summary>
    /// Screen X 6 falls on the ball's x because the camera sits 6 behind it, and screen Y is the
    /// lane z. At -2 and 3 the ray meets the ground beside the ball; at 0.5 it meets the ball,
    /// whose top (y 1) is nearer to the camera's height than the ground's (y 0). With frame 0.01
    /// the tap frame adds 0.01 to the unstepped time and runs no physics step; the next frame
    /// reaches 0.02 and runs one.
    /// </summary>
    [Fact]
    public void TheBallRollsATapBesideSteersAndATapOnItJumps()
    {
        Do("play", "TutEnter", "run 10");
        // The ball touched the ground, which is no obstacle: the run goes on.
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(1.6f, Velocity.x, 3);
        Do("tap 6 -2");
        Assert.Equal(-2, Velocity.z);
        Do("tap 6 3");
        Assert.Equal(0, Velocity.z);
        Do("tap 6 0.5");
        Assert.Equal(0, Velocity.x);
        Assert.True(Velocity.y > 7);
        // At a high frame rate a tap can fall on a frame with no physics step; it still steers.
        Engine.frame = Engine.step / 2;
        Do("tap 6 -2", "run 1");
        Assert.Equal(-2, Velocity.z);
    }

    /// <summary>
    /// Of the three points drawn, only z 2.5 leaves a dot. After 60 frames the ball has reached
    /// that lane and the dot is gone.
    /// </summary>
    [Fact]
    public void InkInsideTheFieldIsFollowedByTheBall()
    {
        Do("play", "TutEnter", "Pencil", "draw 10 2.5", "draw 10 4.7", "draw 10 -3.7");
        Assert.Equal(1, Count("Ink dot"));
        Do("run 60");
        Assert.Equal(2.5f, Ball.position.z);
        Assert.Equal(0, Count("Ink dot"));
    }

    /// <summary>
    /// Pencil is clicked a second time before Eraser. The dot at x 20, beyond the erase point,
    /// goes; the one at x 10 stays.
    /// </summary>
    [Fact]
    public void TheEraserHaltsPlayAndRemovesTheInkAtOrBeyondTheErasePoint()
    {
        Do("play", "TutEnter", "Pencil", "draw 10 -1.5", "draw 20 -1.5", "Pencil", "Eraser", "run 1");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(2, Count("Ink dot"));
        Do("draw 15 -2");
        Assert.Equal(1, Count("Ink dot"));
        Assert.True(Engine.objects.Find(o => o.name == "Ink dot").transform.position.x < InfiniteRun.erposx);
        Do("Eraser");
        Assert.Equal(1, Time.timeScale);
    }

    /// <summary>
    /// Both edges push the ball one unit back toward the middle: 4.7 becomes 3.7 and -3.7 becomes
    /// -2.7.
    /// </summary>
    [Fact]
    public void ABallPastAnEdgeIsPutOneUnitBackAtHeightOne()
    {
        Do("play", "TutEnter");
        Ball.position = new Vector3(0, 0.5f, 4.7f);
        Do("run 1");
        Assert.Equal(3.7f, Ball.position.z, 2);
        Assert.Equal(1, Ball.position.y, 1);
        Ball.position = new Vector3(0, 0.5f, -3.7f);
        Do("run 1");
        Assert.Equal(-2.7f, Ball.position.z, 2);
    }

    /// <summary>
    /// Camera y 4.5 is the ball's 0.5 plus the offset's 4. The offset has z 0, so the camera keeps
    /// the ball's z of 0.5.
    /// </summary>
    [Fact]
    public void TheCameraKeepsTheBallsXPlusItsOffset()
    {
        Do("play", "TutEnter", "run 30");
        var camera = Game.cam.transform.position;
        Assert.Equal(Ball.position.x - 6, camera.x, 3);
        Assert.Equal(4.5f, camera.y);
        Assert.Equal(0.5f, camera.z);
    }

    /// <summary>
    /// The new block stands at 110, 100 ahead of the first one at 10. With the ball at 65.1 the
    /// first block is 55.1 behind, just past 55, so it goes.
    /// </summary>
    [Fact]
    public void ANewBlockAppears100AheadAndBlocks55BehindGo()
    {
        Do("play", "TutEnter", "run 100");
        Assert.Equal(2, Count("Ground"));
        Assert.NotNull(Engine.objects.Find(o => o.name == "Ground" && o.transform.position.x == 110));
        Assert.True(Count("Obstacle") > 0);
        Ball.position = new Vector3(65.1f, 0.5f, 0.5f);
        Do("run 1");
        Assert.Null(Engine.objects.Find(o => o.name == "Ground" && o.transform.position.x == 10));
    }

    /// <summary>
    /// The coin label is the same object that Collide holds, so a collected copy's count shows
    /// there.
    /// </summary>
    [Fact]
    public void ATouchedCoinCountsAndCoinsFarBehindGo()
    {
        Do("play", "TutEnter");
        Put(Game.firstBlock.coin, Ball.position);
        Put(Game.firstBlock.coin, new Vector3(-50, 1, 3.5f));
        Put(Game.firstBlock.coin, new Vector3(-49, 1, 3.5f));
        Do("run 1");
        Assert.Equal("1", Game.collide.CoinCount.text);
        Assert.Contains("Coin sound plays", console.ToString());
        Assert.Equal(1, Count("Particle effect"));
        Assert.Equal(1, Count("Coin"));
    }

    /// <summary>
    /// The second gem is still collected and removed, but the label stays at 10.
    /// </summary>
    [Fact]
    public void ATouchedGemAddsALifeUpToTen()
    {
        Do("play", "TutEnter");
        Put(Game.firstBlock.gemstone, Ball.position);
        Do("run 1");
        Assert.Equal("1", B.Gem.text);
        B.Gem.text = "10";
        Put(Game.firstBlock.gemstone, Ball.position);
        Do("run 1");
        Assert.Equal("10", B.Gem.text);
        Assert.Equal(0, Count("Gem"));
    }

    /// <summary>
    /// 65 s shows as 1 minute and 5 seconds, with no zero padding. After the restart, the best time
    /// carries over while the timer reads zero.
    /// </summary>
    [Fact]
    public void TheTimerShowsMinutesAndSecondsAndKeepsTheBest()
    {
        Do("play", "TutEnter");
        Time.time = 65;
        Do("run 1");
        Assert.Equal("1 : 5", Text("Time"));
        Do("RestartButton", "run 1");
        Assert.Equal("0 : 0", Text("Time"));
        Assert.Equal("Highest Time : 1 : 5", Text("Highest time"));
    }

    /// <summary>
    /// 55 frames of 0.02 s bring the clock to about 1.1 s, an odd second, with each spike 0.5
    /// further out. 50 more frames bring it to about 2.1 s, and the spikes are back where Build put
    /// them.
    /// </summary>
    [Fact]
    public void TheSpikesSpreadOnOddSecondsAndCloseOnEvenOnes()
    {
        Do("play", "TutEnter", "run 55");
        Assert.Equal(-0.75f, Game.spike1.position.z);
        Assert.Equal(2.25f, Game.spike2.position.z);
        Do("run 50");
        Assert.Equal(-0.25f, Game.spike1.position.z);
        Assert.Equal(1.75f, Game.spike2.position.z);
    }
}

/// <summary>
/// What a crash stops, and how lives and the rewarded video carry the run on.
/// </summary>
public class CrashTests : Scene
{
    [Fact]
    public void AnObstacleEndsTheRunAndOffersTheVideoWithNoLivesLeft()
    {
        Crash();
        Assert.Equal(0, Time.timeScale);
        Assert.False(Game.collide.move.enabled);
        Assert.True(B.RestartScreen.activeSelf && Game.collide.VidAdShow.activeSelf && !Game.collide.live.activeSelf);
        Assert.Equal("Coin HighScore : 0", Game.collide.HighCoin.text);
        Assert.Contains("Interstitial ad shows", console.ToString());
    }

    /// <summary>
    /// The video adds two lives; continuing uses one and leaves 1. The ball goes on 10 units ahead
    /// of where it crashed.
    /// </summary>
    [Fact]
    public void ALifeContinuesTheRun()
    {
        Crash();
        float x = Ball.position.x;
        Do("reward", "liveprovider");
        Assert.Equal(x + 10, Ball.position.x);
        Assert.Equal(1, Time.timeScale);
        Assert.True(Game.collide.move.enabled && !B.RestartScreen.activeSelf);
        Assert.Equal("1", B.Gem.text);
    }

    [Fact]
    public void TheVideoGivesTwoLives()
    {
        Crash();
        Do("reward");
        Assert.Contains("Rewarded video shows", console.ToString());
        Assert.Equal("2", B.Gem.text);
        Assert.True(Game.collide.live.activeSelf && !Game.collide.VidAdShow.activeSelf);
    }

    /// <summary>
    /// No frame runs after the restart, so the new scene's scripts have not started. timeScale is
    /// still the 1 set while the run went on, and the start screen shows because Build creates it
    /// active.
    /// </summary>
    [Fact]
    public void RestartSavesTheLivesShownAndLoadsTheScene()
    {
        Crash();
        Do("reward", "RestartButton");
        Assert.Equal(2, PlayerPrefs.GetInt("Gems", 0));
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(0, Ball.position.x);
        Assert.True(B.StartScreen.activeSelf && !B.RestartScreen.activeSelf);
    }
}
