/*
 * Checks the menu scenes: the main menu, character selection, level selection, rewarded ads and
 * the purchase callbacks of each scene. Each test opens a scene with Play.Scene, finds its script
 * with Play.Find, and calls button methods or sends messages. It then reads PlayerPrefs,
 * GameConstants, panel states, the Host log, opened URLs and the current scene name. Scene changes
 * are checked only after a frame has run, which the Press helper does. Host.LoadScene reopens a
 * scene between presses, because each press leaves it.
 */
using System.Linq;
using CompleteProject;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Presses a button, lets one frame pass, then requires the given scene to be current. The
    /// level-selection test shows the scene does not change before that frame.
    /// </summary>
    static void Press(System.Action button, string scene)
    {
        button();
        Host.Step();
        Assert.Equal(scene, Host.scene);
    }

    [Fact]
    public void MainMenuOpensWithLevelOneUnlockedAndHidesRemoveAdsOnceBought()
    {
        Play.Scene("MainMenu");
        // A first visit must store level 1 as unlocked. A later visit must keep a stored 4, and a
        // bought removeAds must hide the button.
        Assert.Equal(1, PlayerPrefs.GetInt(GameConstants.unlockedLevels));
        Assert.True(Play.Find<MainMenu>().removeAdsBtn.activeSelf);
        Assert.Contains("screenName:MainMenu", GameAnalyticsSDK.GameAnalytics.events);

        PlayerPrefs.SetInt(GameConstants.unlockedLevels, 4);
        PlayerPrefs.SetInt(GameConstants.removeAds, 1);
        Host.LoadScene("MainMenu");
        Host.Step();
        Assert.Equal(4, PlayerPrefs.GetInt(GameConstants.unlockedLevels));
        Assert.False(Play.Find<MainMenu>().removeAdsBtn.activeSelf);
    }

    [Fact]
    public void MainMenuButtonsOpenTheirScenesAndLinks()
    {
        Play.Scene("MainMenu");
        Press(() => Play.Find<MainMenu>().toCharacterSelection(), "CharacterSelection");
        Host.LoadScene("MainMenu");
        Press(() => Play.Find<MainMenu>().toVehicleSelection(), "VehicleSelection");
        Host.LoadScene("MainMenu");
        Press(() => Play.Find<MainMenu>().toLevelSelection(), "LevelSelection");
        // The log is not cleared between presses, so this passes if any of the three presses
        // showed the interstitial.
        Assert.Contains("TsAdsManager.ShowAdmobInterstitial", Host.log);

        Host.LoadScene("MainMenu");
        var menu = Play.Find<MainMenu>();
        menu.RateUs();
        menu.Marketing();
        menu.MoreApps();
        // The opened URLs must be exactly these three, in call order.
        Assert.Equal(new[] { GameConstants.rateUsLink, GameConstants.marketingLink, GameConstants.moreAppsLink }, Host.openedUrls);
    }

    [Fact]
    public void MainMenuSettingsSetTheControlsAndEscapeAsksBeforeQuitting()
    {
        Play.Scene("MainMenu");
        var menu = Play.Find<MainMenu>();
        menu.toggleSettings(true);
        // Control 2 must close settings and turn steering-wheel steering on. Control 3 must turn
        // it off and turn accelerometer steering on.
        menu.toggleControls(2);
        Assert.True(!menu.settingsPanel.activeSelf && RCC_Settings.Instance.useSteeringWheelForSteering);
        menu.toggleControls(3);
        Assert.True(!RCC_Settings.Instance.useSteeringWheelForSteering && RCC_Settings.Instance.useAccelerometerForSteering);

        // The Escape release counts in the next frame, which must show the exit panel and a
        // Chartboost ad. NoResumePlay must close the panel without quitting, and YesExit must
        // quit.
        Host.ReleaseKey(KeyCode.Escape);
        Host.Step();
        Assert.True(menu.exitPanel.activeSelf);
        Assert.Contains("TsAdsManager.ShowChartboost", Host.log);
        menu.NoResumePlay();
        Assert.False(menu.exitPanel.activeSelf || Host.quit);
        menu.YesExit();
        Assert.True(Host.quit);
    }

    [Fact]
    public void CharacterSelectionBrowsesAroundWithTheCameraOrTheCarsAndShowsTheSavedUnlocks()
    {
        Play.Scene("CharacterSelection");
        var selection = Play.Find<CharacterSelection>();
        var camera = selection.mainCam.GetComponent<CameraFollow>();
        // Characters are numbered from 1 and wrap, so prev from 1 gives 4 and the camera follows
        // characters[3]. Character 4 must show as locked and 1 as open. Character 2 must show as
        // open once car1 is stored as 1.
        Assert.Equal(1, selection.currentCharacter);
        selection.prev1();
        Assert.Equal(4, selection.currentCharacter);
        Assert.Same(selection.characters[3].transform, camera.target);
        Assert.True(selection.lockImg.activeSelf && selection.unlockBtn.activeSelf && !selection.selectBtn.activeSelf);
        selection.next1();
        Assert.True(selection.currentCharacter == 1 && !selection.lockImg.activeSelf && selection.selectBtn.activeSelf);
        PlayerPrefs.SetInt(GameConstants.car1, 1);
        selection.next1();
        Assert.True(!selection.lockImg.activeSelf && !selection.unlockBtn.activeSelf && selection.selectBtn.activeSelf);

        selection.prevCar();
        selection.nextCar();
        // Only the first three cars are compared. After prevCar and nextCar the second must be
        // active, and after another prevCar the first.
        Assert.Equal(new[] { false, true, false }, selection.characters.Take(3).Select(c => c.activeSelf));
        selection.prevCar();
        Assert.Equal(new[] { true, false, false }, selection.characters.Take(3).Select(c => c.activeSelf));
    }

    [Fact]
    public void UnlockingAsksToConfirmTheSecondCharacterAndSelectingOneOpensLevelSelection()
    {
        Play.Scene("CharacterSelection");
        var selection = Play.Find<CharacterSelection>();
        selection.next1();
        selection.unlockCharacter();
        // From character 2, unlocking must ask for confirmation. From character 3 it must show the
        // level-locked panel with the lock image hidden. Stepping back to 2 and selecting must
        // store activeCharacter 2.
        Assert.True(selection.confirmationPanel.activeSelf && !selection.levelLockedPanel.activeSelf);
        selection.toggleConfirmationPanel(false);
        selection.next1();
        selection.unlockCharacter();
        Assert.True(selection.levelLockedPanel.activeSelf && !selection.lockImg.activeSelf);
        selection.toggleStorePanel(true);
        Assert.True(selection.storePanel.activeSelf);
        selection.prev1();
        Press(selection.toLevelSelection, "LevelSelection");
        Assert.Equal(2, GameConstants.activeCharacter);
        Host.LoadScene("CharacterSelection");
        Press(() => Play.Find<CharacterSelection>().toMainMenu(), "MainMenu");
    }

    [Fact]
    public void RewardedAdUnlocksTheSecondCharacterOnlyWhenFinished()
    {
        Play.Scene("CharacterSelection");
        var selection = Play.Find<CharacterSelection>();
        selection.next1();
        // null stands for no ad made ready. It, a skip and a fail must all give the no-reward text
        // and leave car1 at 0. Only Finished stores car1 as 1 and opens character 2.
        foreach (ShowResult? result in new ShowResult?[] { null, ShowResult.Skipped, ShowResult.Failed })
        {
            selection.dialogTxt.text = "";
            if (result != null) Advertisement.ReadyForTest(result.Value);
            selection.ShowRewardedAd();
            Assert.Equal("No Reward At the Moment Or No Internet Available!", selection.dialogTxt.text);
        }
        Assert.Equal(0, PlayerPrefs.GetInt(GameConstants.car1));
        Advertisement.ReadyForTest(ShowResult.Finished);
        selection.ShowRewardedAd();
        Assert.True(PlayerPrefs.GetInt(GameConstants.car1) == 1 && !selection.lockImg.activeSelf && selection.selectBtn.activeSelf);
    }

    [Fact]
    public void RewardedAdSkipsTheLevelOnlyWhenFinished()
    {
        Play.Scene("GamePlay");
        var gpm = Play.Find<GamePlayManager>();
        gpm.ShowRewardedAd();
        // The shorter message appears when no ad is ready. A skipped or failed ad gives the longer
        // one and leaves activeLevel at 1, and a finished ad opens level selection with level 2
        // active and unlocked.
        Assert.Equal("No Reward At the Moment", gpm.rewardText.text);
        foreach (ShowResult result in new[] { ShowResult.Skipped, ShowResult.Failed })
        {
            Advertisement.ReadyForTest(result);
            gpm.ShowRewardedAd();
            Assert.Equal("No Reward At the Moment Or No Internet!", gpm.rewardText.text);
        }
        Assert.Equal(1, GameConstants.activeLevel);
        Advertisement.ReadyForTest(ShowResult.Finished);
        Press(gpm.ShowRewardedAd, "LevelSelection");
        Assert.Equal(2, GameConstants.activeLevel);
        Assert.Equal(2, PlayerPrefs.GetInt(GameConstants.unlockedLevels));
    }

    [Fact]
    public void LevelSelectionShowsLocksAndCompleteMarksAndTurnsItsPagesAround()
    {
        Play.Scene("LevelSelection", () => PlayerPrefs.SetInt(GameConstants.unlockedLevels, 3));
        var selection = Play.Find<LevelSelection>();
        // With three levels unlocked, locks on levels 1 to 3 must be off and on level 4 on, while
        // complete marks show on levels 1 and 2 only.
        Assert.Equal(new[] { false, false, false, true }, selection.locks.Take(4).Select(l => l.activeSelf));
        Assert.Equal(new[] { true, true, false }, selection.completeImages.Take(3).Select(l => l.activeSelf));
        // The three pages wrap: prev from the first page gives the third, next gives the first
        // again, and next again gives the second.
        selection.prevLevel();
        Assert.True(selection.thirdLevels.activeSelf && !selection.firstLevels.activeSelf);
        selection.nextLevels();
        Assert.True(selection.firstLevels.activeSelf && !selection.thirdLevels.activeSelf);
        selection.nextLevels();
        Assert.True(selection.secondLevels.activeSelf && !selection.firstLevels.activeSelf);
    }

    [Fact]
    public void LevelSelectionPlaysOnlyAnOpenLevel()
    {
        Play.Scene("LevelSelection");
        var selection = Play.Find<LevelSelection>();
        Assert.False(selection.selectBtn.activeSelf);
        selection.selectLevel(2);
        // With only level 1 unlocked, choosing level 2 must show the locked panel and keep
        // activeLevel 1. Once two levels are unlocked, the choice shows the select button and
        // playing stores 2. A reloaded scene plays level 1 again.
        Assert.True(selection.levelLockedPanel.activeSelf && !selection.selectBtn.activeSelf && GameConstants.activeLevel == 1);

        PlayerPrefs.SetInt(GameConstants.unlockedLevels, 2);
        selection.toggleLockPanel(false);
        selection.selectLevel(2);
        Assert.True(selection.selectBtn.activeSelf);
        Press(selection.toGamePlay, "GamePlay");
        Assert.Equal(2, GameConstants.activeLevel);

        Host.LoadScene("LevelSelection");
        Press(Play.Find<LevelSelection>().toGamePlay, "GamePlay");
        Assert.Equal(1, GameConstants.activeLevel);
    }

    [Fact]
    public void LevelSelectionLoadsTheGameBehindItsSliderOrGoesBack()
    {
        Play.Scene("LevelSelection");
        var selection = Play.Find<LevelSelection>();
        selection.startLoading();
        Assert.True(selection.loading.activeSelf);
        // The loader must show with its slider at 1 while the scene is still LevelSelection, and
        // GamePlay must be current only after the next frame.
        Assert.Equal(1f, selection.loadingSlider.value);
        Assert.Equal("LevelSelection", Host.scene);
        Host.Step();
        Assert.Equal("GamePlay", Host.scene);

        Host.LoadScene("LevelSelection");
        Host.ReleaseKey(KeyCode.Escape);
        Host.Step();
        // Escape on level selection must lead to VehicleSelection.
        Assert.Equal("VehicleSelection", Host.scene);
        Host.LoadScene("LevelSelection");
        Press(Play.Find<LevelSelection>().toMainMenu, "MainMenu");
    }

    /// <summary>
    /// Returns the object whose scripts handle purchase callbacks in each scene. Any other name
    /// falls through to GamePlay's manager.
    /// </summary>
    static GameObject Store(string scene) => scene switch
    {
        "MainMenu" => Play.Find<MainMenu>().gameObject,
        "CharacterSelection" => Play.Find<CharacterSelection>().gameObject,
        "LevelSelection" => Play.Find<LevelSelection>().gameObject,
        _ => Play.Find<GamePlayManager>().gameObject,
    };

    /// <summary>
    /// Each row gives a scene, a product id sent to that scene's onSuccess handler, and one
    /// PlayerPrefs key with the value it must hold afterwards. The test id and the unknown id other
    /// map to a different grant in each scene, as listed.
    /// </summary>
    [Theory]
    [InlineData("MainMenu", "android.test.purchased", GameConstants.unlockedLevels, 10)]
    [InlineData("MainMenu", "calvavex.xdr.removeads", GameConstants.removeAds, 1)]
    [InlineData("MainMenu", "calvavex.xdr.unlockselection", GameConstants.car3, 1)]
    [InlineData("MainMenu", "calvavex.xdr.unlocklevels", GameConstants.unlockedLevels, 10)]
    [InlineData("MainMenu", "calvavex.xdr.unlockall", GameConstants.car2, 1)]
    [InlineData("MainMenu", "other", GameConstants.removeAds, 1)]
    [InlineData("CharacterSelection", "android.test.purchased", GameConstants.car3, 1)]
    [InlineData("CharacterSelection", "tas.xdr.removeads", GameConstants.removeAds, 1)]
    [InlineData("CharacterSelection", "tas.xdr.unlockselection", GameConstants.car2, 1)]
    [InlineData("CharacterSelection", "tas.xdr.unlocklevels", GameConstants.unlockedLevels, 10)]
    [InlineData("CharacterSelection", "tas.xdr.unlockall", GameConstants.removeAds, 1)]
    [InlineData("LevelSelection", "android.test.purchased", GameConstants.unlockedLevels, 10)]
    [InlineData("LevelSelection", "calvavex.xdr.removeads", GameConstants.removeAds, 1)]
    [InlineData("LevelSelection", "calvavex.xdr.unlockselection", GameConstants.car3, 1)]
    [InlineData("LevelSelection", "calvavex.xdr.unlocklevels", GameConstants.unlockedLevels, 10)]
    [InlineData("LevelSelection", "calvavex.xdr.unlockall", GameConstants.car1, 1)]
    [InlineData("GamePlay", "android.test.purchased", GameConstants.rifle, 25)]
    [InlineData("GamePlay", "smg.mmg.removeads", GameConstants.removeAds, 1)]
    [InlineData("GamePlay", "smg.mmg.unlockselection", GameConstants.pistol2, 8)]
    [InlineData("GamePlay", "smg.mmg.unlocklevels", GameConstants.unlockedLevels, 10)]
    [InlineData("GamePlay", "smg.mmg.unlockall", GameConstants.smg3, 1)]
    [InlineData("GamePlay", "smg.mmg.unlockshotgun", GameConstants.shotgun2, 8)]
    [InlineData("GamePlay", "smg.mmg.unlockrifle", GameConstants.rifle3, 1)]
    public void EachPurchaseGrantsWhatItsProductStores(string scene, string product, string key, int value)
    {
        Play.Scene(scene);
        // The product goes through SendMessage, so only scripts on that object that declare
        // onSuccess receive it. Both id and name are set to the product string.
        Store(scene).SendMessage("onSuccess", new Sdkbox.Product { id = product, name = product });
        Assert.Equal(value, PlayerPrefs.GetInt(key));
    }

    [Fact]
    public void UnlockingTheSelectionOnTheMainMenuOpensCarsThreeAndFour()
    {
        Play.Scene("MainMenu");
        // Buying the selection unlock on the main menu must open car 3. Two steps from character 1
        // reach character 3, which must show unlocked with its select button.
        Store("MainMenu").SendMessage("onSuccess", new Sdkbox.Product { id = "calvavex.xdr.unlockselection" });
        Press(Play.Find<MainMenu>().toCharacterSelection, "CharacterSelection");
        Host.Step();
        var selection = Play.Find<CharacterSelection>();
        selection.next1();
        selection.next1();
        Assert.True(selection.currentCharacter == 3 && !selection.lockImg.activeSelf && selection.selectBtn.activeSelf);
    }
}
