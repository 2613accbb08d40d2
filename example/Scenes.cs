// The engine's part of loading a scene: builds each scene that the game loads as GameObjects, with the scripts'
// fields wired as the scene would hold them. Art and sound are blank placeholders.
using System.Linq;
using CompleteProject;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds scenes for Host.sceneBuilder. Host.LoadScene first clears the old root objects and then
/// calls Build, so each call makes a scene from nothing.
/// </summary>
public static class Scenes
{
    public static void Build(string scene)
    {
        // Every scene gets a Music-tagged AudioSource with BgSoundController, made before the
        // scene's own objects. This includes a name the switch does not match, which gets only
        // this.
        var music = Add<AudioSource>("Music");
        music.tag = "Music";
        music.gameObject.AddComponent<BgSoundController>();
        switch (scene)
        {
            case "MainMenu": MainMenu(); break;
            case "CharacterSelection":
            // VehicleSelection is built with the same layout as character selection.
            case "VehicleSelection": CharacterSelection(); break;
            case "LevelSelection": LevelSelection(); break;
            case "GamePlay": GamePlay(); break;
        }
    }

    /// <summary>
    /// Tags the object, optionally puts it under a parent, and sets its active state last. An
    /// object made inactive keeps its scripts out of Awake, Start and Update until something
    /// activates it.
    /// </summary>
    static GameObject Obj(string name, bool active = true, GameObject parent = null, string tag = "Untagged")
    {
        var g = new GameObject(name) { tag = tag };
        if (parent != null) g.transform.parent = parent.transform;
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// Obj plus one component, returning the component rather than the object.
    /// </summary>
    static T Add<T>(string name, bool active = true, GameObject parent = null) where T : Component, new() =>
        Obj(name, active, parent).AddComponent<T>();

    /// <summary>
    /// Numbers names from 1, so index 0 holds name1. For example, Many("Level", 9, false) gives
    /// Level1 to Level9 in slots 0 to 8.
    /// </summary>
    static GameObject[] Many(string name, int count, bool active, GameObject parent = null) =>
        Enumerable.Range(1, count).Select(i => Obj(name + i, active, parent)).ToArray();

    static void MainMenu()
    {
        var menu = Add<MainMenu>("MainMenu");
        menu.btnSound = Add<AudioSource>("ButtonSound");
        // Panels start hidden and are wired as fields so the menu script can show them.
        menu.exitPanel = Obj("ExitPanel", false);
        menu.settingsPanel = Obj("SettingsPanel", false);
        menu.loading = Obj("Loading", false);
        menu.removeAdsBtn = Obj("RemoveAdsButton");
        var marketing = Add<Marketing>("Marketing");
        // Three buttons, three icons and three links are matched by index. Each button object also
        // gets an Image.
        marketing.buttons = Many("MarketingButton", 3, true).Select(b => b.AddComponent<Button>()).ToArray();
        foreach (Button b in marketing.buttons) b.gameObject.AddComponent<Image>();
        marketing.icons = Enumerable.Range(1, 3).Select(i => new Sprite { name = "Icon" + i }).ToArray();
        marketing.links = new[] { "com.example.first", "com.example.second", "com.example.third" };
    }

    static void CharacterSelection()
    {
        var selection = Add<CharacterSelection>("CharacterSelection");
        selection.btnSound = Add<AudioSource>("ButtonSound");
        selection.loading = Obj("Loading", false);
        selection.characters = Many("Character", 4, true);
        selection.lockImg = Obj("LockImage", false);
        selection.dialog = Obj("Dialog");
        // The text is a child of the dialog, so hiding the dialog hides it too.
        selection.dialogTxt = Add<Text>("DialogText", true, selection.dialog);
        selection.selectBtn = Obj("SelectButton");
        selection.unlockBtn = Obj("UnlockButton", false);
        selection.confirmationPanel = Obj("ConfirmationPanel", false);
        selection.levelLockedPanel = Obj("LevelLockedPanel", false);
        selection.storePanel = Obj("StorePanel", false);
        // The field holds the camera's GameObject, not its CameraFollow component.
        selection.mainCam = Add<CameraFollow>("MainCamera").gameObject;
    }

    static void LevelSelection()
    {
        var selection = Add<LevelSelection>("LevelSelection");
        selection.btnSound = Add<AudioSource>("ButtonSound");
        selection.firstLevels = Obj("Levels1-3");
        selection.secondLevels = Obj("Levels4-6", false);
        selection.thirdLevels = Obj("Levels7-9", false);
        GameObject[] pages = { selection.firstLevels, selection.secondLevels, selection.thirdLevels };
        // Lock i goes on page i / 3, so Lock5 (i = 4) lands under Levels4-6 (4 / 3 = 1). The locks
        // are active, but those on the two inactive pages stay out of the hierarchy until their
        // page is shown.
        selection.locks = Enumerable.Range(0, 9).Select(i => Obj("Lock" + (i + 1), true, pages[i / 3])).ToArray();
        // Completion marks follow the same page layout and start hidden.
        selection.completeImages = Enumerable.Range(0, 9).Select(i => Obj("Complete" + (i + 1), false, pages[i / 3])).ToArray();
        selection.loading = Obj("Loading", false);
        selection.loadingSlider = Add<Slider>("LoadingSlider", true, selection.loading);
        selection.objText = Add<Text>("ObjectiveText");
        selection.levelLockedPanel = Obj("LevelLockedPanel", false);
        selection.storePanel = Obj("StorePanel", false);
        selection.selectBtn = Obj("PlayButton");
    }

    static void GamePlay()
    {
        var gpm = Add<GamePlayManager>("GamePlayManager");
        gpm.mainCam = Add<RCC_Camera>("MainCamera").gameObject;
        gpm.mainCanvas = Obj("Canvas");
        // Most of the gameplay UI hangs under this canvas, so deactivating it hides all of it at
        // once.
        GameObject canvas = gpm.mainCanvas;
        gpm.playerControls = Obj("PlayerControls", true, canvas);
        gpm.pausePanel = Obj("PausePanel", false, canvas);
        gpm.levelFailPanel = Obj("LevelFailPanel", false, canvas);
        gpm.levelCompletePanel = Obj("LevelCompletePanel", false, canvas);
        gpm.confirmPanel = Obj("ConfirmPanel", false, canvas);
        gpm.rateUsPanel = Obj("RateUsPanel", false, canvas);
        gpm.unlockPanel = Obj("UnlockPanel", false, canvas);
        gpm.killbar = Obj("KillBar", true, canvas);
        gpm.kills = Add<Text>("Kills", true, gpm.killbar);
        gpm.rewardText = Add<Text>("RewardText", true, canvas);
        // The next button sits in the level-complete panel and is only in the hierarchy while that
        // panel is active.
        gpm.nextBtn = Obj("NextButton", true, gpm.levelCompletePanel);
        gpm.radialProgressBar = Obj("RadialProgressBar", false, canvas);
        gpm.loadingBar = Obj("LoadingBar", true, gpm.radialProgressBar);
        // The loading bar's fill starts at 0, under a progress bar that starts hidden.
        gpm.loadingBar.AddComponent<Image>().fillAmount = 0;
        gpm.changeControlBtn = Add<Image>("ChangeControlButton", true, canvas).gameObject;
        gpm.btnImg = new Sprite { name = "Buttons" };
        gpm.steeringImg = new Sprite { name = "SteeringWheel" };
        gpm.tiltImg = new Sprite { name = "Tilt" };
        gpm.health = Add<Slider>("Health", true, canvas);
        // Starts full, matching PlayerHealth's 100 / 100f.
        gpm.health.value = 1;
        gpm.gunBtn = Obj("GunButton", true, canvas);
        gpm.missileBtn = Add<Button>("MissileButton", true, canvas);
        gpm.tutorial = Obj("Tutorial", true, canvas);
        gpm.gasBtn = Obj("GasButton", true, canvas);
        gpm.BtnSound = Add<AudioSource>("ButtonSound");
        gpm.copDeathSound = Add<AudioSource>("CopDeathSound");
        gpm.civilianDeathSound = Add<AudioSource>("CivilianDeathSound");
        gpm.typeWriterSound = Add<AudioSource>("TypeWriterSound");
        gpm.listener = gpm.mainCam.AddComponent<AudioListener>();
        // The timer starts inactive, so its Update does not count timeLeft down until something
        // activates it.
        gpm.time = Add<Timer>("MissionTimer", false, canvas);
        gpm.dialogScript = Add<DialogScript>("Dialog");
        gpm.dialogScript.objectiveBox = Obj("ObjectiveBox", false, canvas);
        gpm.dialogScript.objectiveText = Add<Text>("ObjectiveText", true, gpm.dialogScript.objectiveBox);
        Add<RewardedVideo>("RewardedVideo");

        var lm = Add<LevelManager>("LevelManager");
        // The gameplay manager and the level manager hold references to each other.
        gpm.lm = lm;
        lm.gpm = gpm;
        // Nine levels, one per entry of GameConstants.deadCount, all created inactive.
        lm.levels = Many("Level", 9, false);
        lm.startingPoints = Many("StartingPoint", 9, true);
        // Starting points lie 1000 apart on z, so StartingPoint3 (i = 2) is at (0, 0, 2000).
        for (int i = 0; i < 9; i++) lm.startingPoints[i].transform.position = new Vector3(0, 0, 1000 * i);
        lm.skyBox = Enumerable.Range(1, 3).Select(i => new Material { name = "Sky" + i }).ToArray();
        lm.playerCars = Many("PlayerCar", 4, false);
        foreach (GameObject car in lm.playerCars)
        {
            car.tag = "Player";
            car.AddComponent<Rigidbody>();
            car.AddComponent<Collider>();
            car.AddComponent<RCC_CarControllerV3>();
            car.AddComponent<Animator>();
            // Each PlayerHealth gets the manager so that TakeDamage can move gpm.health.
            car.AddComponent<PlayerHealth>().gpm = gpm;
        }
        // Only two enemy cars are made, both under Level1, matching deadCount[0] = 2 for level 1.
        // They stay out of the hierarchy while Level1 is inactive.
        lm.enemyCars = Many("EnemyCar", 2, true, lm.levels[0]);
        for (int i = 0; i < 2; i++)
        {
            GameObject enemy = lm.enemyCars[i];
            enemy.tag = "Enemy";
            // x = 5i - 3 puts the two cars at x = -3 and x = 2, both 40 ahead on z.
            enemy.transform.position = new Vector3(5 * i - 3, 0, 40);
            enemy.AddComponent<Rigidbody>();
            enemy.AddComponent<Collider>();
            enemy.AddComponent<EnemyCar>();
        }

        var driver = Add<LoadPlayer>("Driver");
        // Four driver models, made as children of the Driver object.
        driver.objectsToRender = Many("DriverModel", 4, true, driver.gameObject);
    }
}
