using UnityEngine;
using Xunit;

public class GameplayTests
{
    [Fact]
    public void DestroyingTheLevelsEnemyCarsCompletesItTwoSecondsLater()
    {
        Play.Scene("GamePlay");
        var gpm = Play.Find<GamePlayManager>();
        foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy"))
            while (enemy != null)
            {
                Play.Shot("bullet", enemy);
                Host.Step();
            }
        Assert.Equal("2 / 2", gpm.kills.text);
        Host.Run(1.9f);
        Assert.False(gpm.levelCompletePanel.activeSelf);
        Host.Run(0.2f);
        Assert.True(gpm.levelCompletePanel.activeSelf);
        Assert.Equal(2, PlayerPrefs.GetInt(GameConstants.unlockedLevels));
        Assert.Equal(2, GameConstants.activeLevel);
    }
}
