using UnityEngine;
using Xunit;

public class JobTests : Scene
{
    [Fact]
    public void J1_OpeningAppliesTheSavedSkinsAndSoundAndFreezesPlay()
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
