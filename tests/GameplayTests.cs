/*
 * Checks the GamePlay scene's rules one behaviour per test: kill targets and level completion,
 * enemy fire and failure, obstacles, ads, panels, controls, weapons and analytics. Each test
 * starts a level with Play.Level, which returns its GamePlayManager, and moves time with Host.Step
 * and Host.Run. It then reads back UI objects, GameConstants statics, PlayerPrefs, the Host log,
 * opened URLs and GameAnalytics events. Shots go through Play.Shot, and trigger, joint-break and
 * quit messages are sent straight with SendMessage, so no physics runs. Several asserts, such as
 * the exact analytics list, only hold if that static state starts empty for each test.
 */
using System.Linq;
using GameAnalyticsSDK;
using UnityEngine;
using Xunit;

public class GameplayTests
{
    [Fact]
    public void DestroyingTheLevelsEnemyCarsCompletesItTwoSecondsLater()
    {
        var gpm = Play.Level(1);
        // The inner loop ends when the destroyed car compares equal to null through the stub's ==
        // operator. A car that never dies would keep the loop running.
        foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy"))
            while (enemy != null)
            {
                Play.Shot("bullet", enemy);
                Host.Step();
            }
        Assert.Equal("2 / 2", gpm.kills.text);
        // Running 1.9 and then 0.2 seconds brackets a two-second delay. The panel must still be
        // hidden at 1.9 s and shown by 2.1 s.
        Host.Run(1.9f);
        Assert.False(gpm.levelCompletePanel.activeSelf);
        Host.Run(0.2f);
        Assert.True(gpm.levelCompletePanel.activeSelf);
        // Winning level 1 must store 2 unlocked levels, make level 2 active and stop time.
        Assert.True(PlayerPrefs.GetInt(GameConstants.unlockedLevels) == 2 && GameConstants.activeLevel == 2 && Time.timeScale == 0);
        Assert.Contains("TsAdsManager.ShowAdmobInterstitial", Host.log);
        // The analytics events must be exactly these three, in order: the screen view, the level
        // start and the level completion.
        Assert.Equal(new[] { "screenName:GamePlay:1", "Start:GamePlay:Level:1", "Complete:GamePlay:Level:1" }, GameAnalytics.events);
    }

    [Fact]
    public void EachLevelCompletesAtItsOwnKillCount()
    {
        // Kills needed per level, indexed by level - 1: level 1 needs 2 and level 9 needs 6.
        int[] targets = { 2, 3, 4, 4, 5, 5, 5, 5, 6 };
        for (int level = 1; level <= 9; level++)
        {
            var gpm = Play.Level(level);
            // The count starts one short of the target, for example 4 of 5 on level 5, and 2.1 s
            // must pass without the panel. Then one more kill and one frame must show 5 / 5, and
            // the panel must be up 2.1 s later.
            GameConstants.enemyDeadCount = targets[level - 1] - 1;
            Host.Run(2.1f);
            Assert.False(gpm.levelCompletePanel.activeSelf);
            GameConstants.enemyDeadCount++;
            Host.Step();
            Assert.Equal(targets[level - 1] + " / " + targets[level - 1], gpm.kills.text);
            Host.Run(2.1f);
            Assert.True(gpm.levelCompletePanel.activeSelf);
        }
    }

    [Fact]
    public void MissilesTakeAThirdOfAnEnemyCarAndExplode()
    {
        Play.Level(1);
        GameObject enemy = GameObject.FindGameObjectWithTag("Enemy");
        Play.Shot("missile", enemy);
        // The second missile's explosion is read before the frame runs. That frame must destroy
        // the missile, leave the car alive and make the explosion active.
        GameObject missile = Play.Shot("missile", enemy);
        GameObject explosion = missile.GetComponent<Bullet>().explosion;
        Host.Step();
        Assert.True(missile == null && enemy != null && explosion.activeSelf);
        Play.Shot("missile", enemy);
        Play.Shot("missile", enemy);
        // After four missiles and three seconds, both the car and the explosion must be gone and
        // exactly one kill counted.
        Host.Run(3f);
        Assert.True(enemy == null && explosion == null);
        Assert.Equal(1, GameConstants.enemyDeadCount);
    }

    [Fact]
    public void LevelStartResetsTheLevelAndPlacesTheChosenCar()
    {
        // The action given to Play.Level plants stale state: character 2, a failed flag, three
        // kills and the tutorial already seen. The asserts then check that starting level 2 clears
        // or uses each of them.
        var gpm = Play.Level(2, () =>
        {
            GameConstants.activeCharacter = 2;
            GameConstants.isLevelFail = true;
            GameConstants.enemyDeadCount = 3;
            PlayerPrefs.SetInt(GameConstants.tutorial, 1);
        });
        var lm = Play.Find<LevelManager>();
        // 0 / 3 shows the kills reset to zero against level 2's target of 3, the same number as in
        // the target table above.
        Assert.True(!GameConstants.isLevelFail && gpm.kills.text == "0 / 3");
        Assert.Equal(0.3f, GameObject.FindGameObjectWithTag("Music").GetComponent<AudioSource>().volume);
        Assert.False(gpm.tutorial.activeSelf);
        // The level and car lists are zero-based, so level 2 and character 2 are both index 1. The
        // chosen car must stand at z = 1000 and be the car the RCC camera follows.
        Assert.True(lm.levels[1].activeSelf && !lm.levels[0].activeSelf);
        Assert.True(gpm.player == lm.playerCars[1] && gpm.player.transform.position.z == 1000f);
        Assert.Same(gpm.player, gpm.mainCam.GetComponent<RCC_Camera>().playerCar);
        Assert.True(gpm.dialogScript.objectiveBox.activeSelf && gpm.dialogScript.objectiveText.text.StartsWith("Win the Race"));
        var driver = Play.Find<LoadPlayer>();
        // Of the four renderable objects, only index 1 (character 2) must be active.
        Assert.Equal(new[] { false, true, false, false }, driver.objectsToRender.Select(o => o.activeSelf));
        Host.Run(1f);
        Assert.Contains("RewardedVideo.RequestRewardBasedVideo", Host.log);

        // Level 9, the last entry of the target table, must hide the next button.
        Assert.False(Play.Level(9).nextBtn.activeSelf);
    }

    [Fact]
    public void LoadPlayerCanDressTheCarInTheChosenMaterial()
    {
        // activeCharacter 3 picks index 2 of the four materials. MaterialLayerNumber 1 puts that
        // material in the second slot of the renderer's two-slot array.
        Play.Level(1, () => GameConstants.activeCharacter = 3);
        var body = new GameObject("Body");
        body.AddComponent<MeshRenderer>().materials = new Material[2];
        var loader = body.AddComponent<LoadPlayer>();
        loader.isMaterial = true;
        loader.MaterialLayerNumber = 1;
        loader.materialToRender = Enumerable.Range(1, 4).Select(i => new Material()).ToArray();
        Host.Step();
        Assert.Same(loader.materialToRender[2], body.GetComponent<MeshRenderer>().materials[1]);
    }

    [Fact]
    public void EnemyFireHurtsThePlayerUntilTheLevelFails()
    {
        var gpm = Play.Level(1);
        // Four enemy missiles must leave health at 0.2, to three decimals. After that, 19 bullets
        // must still leave the level running, and the twentieth must bring health to exactly 0.
        for (int i = 0; i < 4; i++) Play.Shot("missile1", gpm.player);
        Assert.Equal(0.2f, gpm.health.value, 3);
        for (int i = 0; i < 19; i++) Play.Shot("bullet1", gpm.player);
        Host.Step();
        Assert.False(gpm.levelFailPanel.activeSelf);
        Play.Shot("bullet1", gpm.player);
        Host.Step();
        // The fail must also stop time and send the Fail event last.
        Assert.True(gpm.health.value == 0 && gpm.levelFailPanel.activeSelf && Time.timeScale == 0);
        Assert.Equal("Fail:GamePlay:Level:1", GameAnalytics.events.Last());
    }

    [Fact]
    public void GameOverAlternatesChartboostAndAdMob()
    {
        Play.Level(1).GameOver();
        Assert.Contains("TsAdsManager.ShowChartboost", Host.log);
        // The log is cleared so the second GameOver is judged only by its own ads. After the
        // restart it must show AdMob, not Chartboost, and leave toggleAdCheck at 1.
        Host.log.Clear();
        Play.Find<GamePlayManager>().restartGame();
        Host.Step();
        Play.Find<GamePlayManager>().GameOver();
        Assert.DoesNotContain("TsAdsManager.ShowChartboost", Host.log);
        Assert.Contains("TsAdsManager.ShowAdmobInterstitial", Host.log);
        Assert.Equal(1, GameConstants.toggleAdCheck);
    }

    [Fact]
    public void ABrokenChainFailsTheLevel()
    {
        var gpm = Play.Level(1);
        var chain = new GameObject("Chain");
        chain.AddComponent<ChainBreak>();
        // The joint-break message is sent straight to the script with a force of 1000, and no
        // joint is involved.
        chain.SendMessage("OnJointBreak", 1000f);
        Host.Step();
        Assert.True(gpm.levelFailPanel.activeSelf);
    }

    /// <summary>
    /// Builds an obstacle with the given tag under a parent carrying an Animator, with a plain
    /// material and a flash material. It lets one frame run, then sends OnTriggerEnter with the
    /// player's collider as if the car drove into it.
    /// </summary>
    static Obstacles Obstacle(GamePlayManager gpm, string tag)
    {
        var parent = new GameObject("Gate");
        parent.AddComponent<Animator>();
        var obstacle = new GameObject(tag) { tag = tag };
        obstacle.transform.parent = parent.transform;
        obstacle.AddComponent<MeshRenderer>().material = new Material { name = "Plain" };
        var script = obstacle.AddComponent<Obstacles>();
        script.gpm = gpm;
        script.isAnimator = true;
        script.materialToRender = new Material { name = "Flash" };
        Host.Step();
        obstacle.SendMessage("OnTriggerEnter", gpm.player.GetComponent<Collider>());
        return script;
    }

    [Fact]
    public void HittingAnObstacleStopsTheCarFlashesAndFailsAfterThreeSeconds()
    {
        var gpm = Play.Level(1);
        var obstacle = Obstacle(gpm, "obstacle");
        var renderer = obstacle.GetComponent<MeshRenderer>();
        // Right after the hit, the car's Rigidbody must be kinematic, the gate's Animator speed 0
        // and the material Flash.
        Assert.True(gpm.player.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal(0, obstacle.GetComponentInParent<Animator>().speed);
        Assert.Equal("Flash", renderer.material.name);
        // The flash must be over by 0.52 s. The fail panel must then stay hidden at 2.92 s (0.52 +
        // 2.4) and appear by 3.02 s.
        Host.Run(0.52f);
        Assert.Equal("Plain", renderer.material.name);
        Host.Run(2.4f);
        Assert.False(gpm.levelFailPanel.activeSelf);
        Host.Run(0.1f);
        Assert.True(gpm.levelFailPanel.activeSelf);
    }

    [Fact]
    public void TheEndTriggerCompletesTheLevelAfterThreeSeconds()
    {
        var gpm = Play.Level(1);
        Obstacle(gpm, "End");
        // The main canvas must be hidden from the hit until completion. A run of 3.02 s must then
        // show both the canvas and the complete panel.
        Assert.False(gpm.mainCanvas.activeSelf);
        Host.Run(3.02f);
        Assert.True(gpm.mainCanvas.activeSelf && gpm.levelCompletePanel.activeSelf);
    }

    [Fact]
    public void PauseResumeThePanelsAndTheTutorialDismissedForGood()
    {
        var gpm = Play.Level(1);
        gpm.pauseGame();
        Assert.True(gpm.pausePanel.activeSelf && GameConstants.pauseCheck && Time.timeScale == 0);
        gpm.resumeGame();
        // Resuming restores timeScale 1 at once, but pauseCheck must only be false after a delay,
        // here checked at 0.42 s.
        Assert.True(!gpm.pausePanel.activeSelf && Time.timeScale == 1);
        Host.Run(0.42f);
        Assert.False(GameConstants.pauseCheck);

        gpm.toggleConfirmPanel(true);
        gpm.toggleUnlockPanel(true);
        Assert.True(gpm.confirmPanel.activeSelf && gpm.unlockPanel.activeSelf);
        gpm.LevelComplete();
        // Closing the complete panel must also set timeScale back to 1, since LevelComplete stops
        // time.
        gpm.toggleComplatePanel(false);
        Assert.True(!gpm.levelCompletePanel.activeSelf && Time.timeScale == 1);

        gpm.setTutorial();
        Assert.False(gpm.tutorial.activeSelf);
        // Reloading GamePlay must keep the tutorial hidden, so the dismissal outlives the scene.
        Host.LoadScene("GamePlay");
        Host.Step();
        Assert.False(Play.Find<GamePlayManager>().tutorial.activeSelf);
    }

    [Fact]
    public void AfterAWinRestartReplaysTheWonLevelAndTheAdButtonPlaysTheNext()
    {
        Play.Level(1).LevelComplete();
        Play.Find<GamePlayManager>().restartGame();
        Host.Step();
        // LevelComplete on level 1 makes level 2 active, yet a restart afterwards must replay
        // level 1. Restarting with the ad must instead show level 2 (index 1) within 0.1 s.
        Assert.Equal(1, GameConstants.activeLevel);
        Assert.Equal("GamePlay", Host.scene);
        Play.Find<GamePlayManager>().LevelComplete();
        Play.Find<GamePlayManager>().restartGameWithAd();
        Host.Run(0.1f);
        Assert.True(Play.Find<LevelManager>().levels[1].activeSelf);
    }

    [Fact]
    public void LevelButtonsOpenTheirScenes()
    {
        // Each pair is a GamePlayManager button and the scene it must open one frame later. A
        // fresh level 1 is started for each pair.
        foreach (var (button, scene) in new (System.Action<GamePlayManager>, string)[]
        {
            (g => g.toMainMenu(), "MainMenu"), (g => g.toMainMenuWithAd(), "MainMenu"),
            (g => g.gotoLevelSelection(), "LevelSelection"), (g => g.toVehicleSelection(), "CharacterSelection"),
        })
        {
            button(Play.Level(1));
            Host.Step();
            Assert.Equal(scene, Host.scene);
        }
    }

    [Fact]
    public void NextLevelUnlocksOnlyPastTheFurthestLevelAndLevelFourUnlocksACar()
    {
        // With five levels stored as unlocked, going on from level 2 makes level 3 active and
        // keeps the 5. Going on from level 5 raises the stored count to 6. Going on from level 4
        // shows the unlock panel and stores car1 as 1.
        var gpm = Play.Level(2, () => PlayerPrefs.SetInt(GameConstants.unlockedLevels, 5));
        gpm.nextLevel();
        Assert.Equal(3, GameConstants.activeLevel);
        Assert.Equal(5, PlayerPrefs.GetInt(GameConstants.unlockedLevels));
        GameConstants.activeLevel = 5;
        gpm.nextLevel();
        Assert.Equal(6, PlayerPrefs.GetInt(GameConstants.unlockedLevels));
        Assert.False(gpm.unlockPanel.activeSelf);
        GameConstants.activeLevel = 4;
        gpm.nextLevel();
        Assert.True(gpm.unlockPanel.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt(GameConstants.car1));
    }

    [Fact]
    public void TheRatePanelShowsEveryThirdTimeUntilRated()
    {
        var gpm = Play.Level(1);
        gpm.toggleRatePanel(true);
        gpm.toggleRatePanel(true);
        Assert.False(gpm.rateUsPanel.activeSelf);
        // The rate panel must show on the third call only. After RateUs opens the rating link
        // once, three more calls must keep it hidden.
        gpm.toggleRatePanel(true);
        Assert.True(gpm.rateUsPanel.activeSelf);
        gpm.RateUs();
        Assert.True(!gpm.rateUsPanel.activeSelf && Host.openedUrls.Single() == GameConstants.rateUsLink);
        for (int i = 0; i < 3; i++) gpm.toggleRatePanel(true);
        Assert.False(gpm.rateUsPanel.activeSelf);
    }

    [Fact]
    public void ToggleControlsCyclesButtonsSteeringWheelAndTilt()
    {
        var gpm = Play.Level(1);
        var image = gpm.changeControlBtn.GetComponent<UnityEngine.UI.Image>();
        // Three presses cycle the sprite from steering to tilt to buttons. The tilt press must
        // turn on steering-wheel steering, and the third press must turn on accelerometer steering
        // and set gun 1.
        gpm.toggleControls();
        Assert.Same(gpm.steeringImg, image.sprite);
        gpm.toggleControls();
        Assert.True(image.sprite == gpm.tiltImg && RCC_Settings.Instance.useSteeringWheelForSteering);
        gpm.toggleControls();
        Assert.True(image.sprite == gpm.btnImg && gpm.activeGun == 1 && RCC_Settings.Instance.useAccelerometerForSteering);
    }

    [Fact]
    public void TheRocketFiresForASecondAndItsButtonComesBackAfterTwo()
    {
        var gpm = Play.Level(1);
        gpm.toggleRobotShoot(true);
        Assert.True(GameConstants.isShooting);
        gpm.toggleRobotRocket(true);
        Assert.True(GameConstants.isRocket && !gpm.missileBtn.interactable);
        // The rocket must be off by 1.02 s. A press before the button returns must do nothing, and
        // after a further second the button is interactable and a press fires again.
        Host.Run(1.02f);
        Assert.False(GameConstants.isRocket);
        gpm.toggleRobotRocket(true);
        Assert.False(GameConstants.isRocket);
        Host.Run(1f);
        Assert.True(gpm.missileBtn.interactable);
        gpm.toggleRobotRocket(true);
        Assert.True(GameConstants.isRocket);
    }

    [Fact]
    public void AGrenadeIsThrownOnceUntilResetAndTransformFadesAndSetsTheGun()
    {
        var gpm = Play.Level(1);
        var animator = gpm.player.GetComponent<Animator>();
        gpm.throwGrenade();
        // The first throw sets isThrow and must log an Invoke error naming GamePlayManager.test. A
        // second throw before resetThrow must log nothing at all.
        Assert.True(animator.GetBool("isThrow"));
        Assert.Contains(Host.log, l => l.StartsWith("Error: Trying to Invoke method: GamePlayManager.test"));
        Host.log.Clear();
        gpm.throwGrenade();
        Assert.Empty(Host.log);
        gpm.resetThrow();
        Assert.False(animator.GetBool("isThrow") || GameConstants.grenadeCheck);

        gpm.transformBtn(2);
        // transformBtn(2) must set gun 2 and the camera fade to 1, and the fade must be back to 0
        // by 2.02 s.
        Assert.True(gpm.activeGun == 2 && iTween.cameraFade == 1f);
        Host.Run(2.02f);
        Assert.Equal(0f, iTween.cameraFade);
    }

    [Fact]
    public void QuittingReportsTheMinutesPlayed()
    {
        var gpm = Play.Level(1);
        // Host.Step is given 0, 61 and then 240 seconds before each quit. The last analytics event
        // must name the Zero, One and Five bucket in turn.
        foreach (var (seconds, bucket) in new[] { (0f, "Zero"), (61f, "One"), (240f, "Five") })
        {
            Host.Step(seconds);
            gpm.gameObject.SendMessage("OnApplicationQuit");
            Assert.StartsWith("GamePlay:MinutesPlayed:GreaterThan" + bucket, GameAnalytics.events.Last());
        }
    }
}
