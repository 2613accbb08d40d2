/*
 * Runs one gameplay scene. Start resets the shared static state in GameConstants. Update then
 * watches that state every frame and raises the fail panel, or the complete panel once the kill
 * count reaches the level's target. Button handlers drive pausing, steering modes, weapons, scene
 * changes, the rate prompt and purchases. GameOver and LevelComplete share the adCheck flag, so
 * whichever runs first ends the level and the other does nothing. Ending or pausing sets timeScale
 * to 0, which is why every scene-changing handler sets it back to 1. Progress, unlocks and
 * settings persist through PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GamePlayManager : MonoBehaviour
{

    public GameObject player;
	public GameObject mainCam;
    public GameObject mainCanvas;

    public GameObject playerControls;


    public GameObject pausePanel;
    public GameObject levelFailPanel;
    public GameObject levelCompletePanel;
	public GameObject confirmPanel;
	public GameObject rateUsPanel;
	public GameObject unlockPanel;

    public LevelManager lm;
    public Timer time;
	public GameObject killbar;
	
    /// <summary>
    /// One-shot guard so Update schedules the completion call only once per scene; level 4 uses
    /// twoTimeCheck instead.
    /// </summary>
    private bool oneTimeCheck = false;
    private bool twoTimeCheck = false;
    /// <summary>
    /// Set by whichever of GameOver or LevelComplete runs first, and it blocks the other and any
    /// repeat. A level therefore ends with a single panel and a single interstitial.
    /// </summary>
    private bool adCheck = false;
    private bool sirenCheck = false;

    public bool updateCheck = false;
    /// <summary>
    /// Makes Update call GameOver only once after GameConstants.isLevelFail becomes true.
    /// </summary>
    public bool reverseCheck = false;
    private bool steeringCheck = false;
    private bool handBrakeCheck = false;
    private bool radialBarCheck = false;
    private bool radialBarCheck2 = false;

    //ADS
    public DialogScript dialogScript;
    public Text rewardText;
    public GameObject nextBtn;


    public GameObject[] arrow;

    public Text kills;




    public GameObject radialProgressBar;
    public GameObject loadingBar;

    public GameObject changeControlBtn;
    public Sprite btnImg;
    public Sprite steeringImg;
    public Sprite tiltImg;
    /// <summary>
    /// Holds the steering mode (1, 2 or 3) cycled by toggleControls. transformBtn also writes it,
    /// so the two features share this value.
    /// </summary>
    public int activeGun = 1;
    public int objectiveCount = 1;
    public Slider health;

    public GameObject gunBtn;
    public Button missileBtn;
    /// <summary>
    /// True from a rocket press until restoreRocket clears it two seconds later, so extra presses
    /// in that window are ignored.
    /// </summary>
    public bool isSet = false;
    public Sprite shoot;

    public GameObject tutorial;
    public GameObject gasBtn;

    //sounds
    public AudioSource BtnSound;
    public AudioSource copDeathSound;
    public AudioSource civilianDeathSound;
    public AudioSource typeWriterSound;
    public AudioListener listener;



    //Ad 

    RewardedVideo rewardBasedVideoAd;


    void Start()
    {
        // GameConstants values are static and survive scene loads. A restart or a new level must
        // clear the previous run's flags and counters here before Update reads them.
        GameConstants.isLevelComplete = false;
        GameConstants.isLevelFail = false;

        GameConstants.firstObjectiveCleared = false;
        GameConstants.secondObjectiveCleared = false;
        GameConstants.thirdObjectiveCleared = false;
        GameConstants.isAlert = false;

        GameConstants.enemyDeadCount = 0;
        GameConstants.hitCount = 0;
        GameConstants.bulletCount = 0;
        GameConstants.lastEnemyCheck = false;

        GameConstants.policeCarMax = 0;
        GameConstants.swatCarMax = 0;

        GameConstants.starCount = 0;

        // On level 9 the complete panel shows without its next button.
        if (GameConstants.activeLevel == 9)
        {
            nextBtn.SetActive(false);
        }


        

        Screen.orientation = ScreenOrientation.LandscapeLeft;
        rewardBasedVideoAd = FindObjectOfType<RewardedVideo>();

        // The rewarded video is requested through the object found above, one second after start,
        // by Invoke.
        Invoke("RequestRewardedVideo", 1f);

       
        // timeScale is global and carries over from a scene left frozen by a panel, so it is
        // restored here.
        Time.timeScale = 1;

        Advertisement.Initialize(GameConstants.UnityAndroidAdID);

        Analytics.LogScreen("GamePlay:" + GameConstants.activeLevel);
        Analytics.LogLevelStart(GameConstants.activeLevel);

        // A stored 1 means setTutorial already ran, so the tutorial stays hidden.
        if (PlayerPrefs.GetInt(GameConstants.tutorial, 0) == 1)
        {
            tutorial.SetActive(false);
        }
        

    }

    public void setTutorial()
    {
        PlayerPrefs.SetInt(GameConstants.tutorial, 1);
        PlayerPrefs.Save();

        tutorial.SetActive(false);
    }

    /// <summary>
    /// Cycles the steering mode 1 → 2 → 3 → 1 on each press, and each step's sprite pictures the
    /// mode the next press selects. For example, from 1 a press turns off wheel and tilt and shows
    /// the steering image, and the next press turns the wheel on. Case 2 leaves the accelerometer
    /// flag false, as case 1 left it. Any other activeGun value, such as one written by
    /// transformBtn, makes a press do nothing.
    /// </summary>
    public void toggleControls()
    {
        switch (activeGun)
        {
            
            case 1:

                RCC_Settings.Instance.useSteeringWheelForSteering = false;
                RCC_Settings.Instance.useAccelerometerForSteering = false;
                changeControlBtn.GetComponent<Image>().sprite = steeringImg;
                activeGun = 2;

              
                break;

            case 2:

                RCC_Settings.Instance.useSteeringWheelForSteering = true;
                changeControlBtn.GetComponent<Image>().sprite = tiltImg;
                activeGun = 3;

               
                break;

            case 3:

                RCC_Settings.Instance.useSteeringWheelForSteering = false;
                RCC_Settings.Instance.useAccelerometerForSteering = true;
                changeControlBtn.GetComponent<Image>().sprite = btnImg;
                activeGun = 1;

               
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Copies the held state of the fire button into the shared GameConstants.isShooting flag.
    /// </summary>
    public void toggleRobotShoot(bool val)
    {
        if (val)
        {
            GameConstants.isShooting = true;
        }
        else
        {
            GameConstants.isShooting = false;
        }
    }

    /// <summary>
    /// Fires at most one rocket per two seconds. For a press at t=0, isRocket is true until
    /// restoreRocket2 runs at t=1, and the button stays disabled until restoreRocket runs at t=2
    /// and clears isSet. Releasing (false) clears isRocket early but leaves the cooldown running.
    /// Invoke uses scaled time, so both delays wait while the game is paused.
    /// </summary>
    public void toggleRobotRocket(bool val)
    {
        if (val)
        {
            if (!isSet)
            {
                GameConstants.isRocket = true;
                missileBtn.interactable = false;
                Invoke("restoreRocket2", 1f);
                Invoke("restoreRocket", 2f);
                isSet = true;
            }
            
        }
        else
        {
            GameConstants.isRocket = false;
        }
    }

    public void restoreRocket2()
    {
        GameConstants.isRocket = false;
    }

    public void restoreRocket()
    {
        missileBtn.interactable = true;
        isSet = false;
    }

    /// <summary>
    /// Fades to opaque over 1.5 s and calls transformPlayer at 1.2 s, when the screen is nearly
    /// dark. fadeIn then clears the view at 2 s.
    /// </summary>
    public void transformBtn(int val)
    {
        fadeIn(1.5f);
        activeGun = val;
        Invoke("transformPlayer", 1.2f);
    }

   

    /// <summary>
    /// grenadeCheck blocks further throws until resetThrow clears it and turns off the throw
    /// animation. Each throw schedules test half a second later.
    /// </summary>
    public void throwGrenade()
    {
        if (!GameConstants.grenadeCheck)
        {
            player.GetComponent<Animator>().SetBool("isThrow", true);
            GameConstants.grenadeCheck = true;
            Invoke("test", .5f);
        }
    }

    public void resetThrow()
    {
        player.GetComponent<Animator>().SetBool("isThrow", false);
        GameConstants.grenadeCheck = false;
    }

    public void toVehicleSelection()
    {
        TsAdsManager.ShowAdmobInterstitial();
        TsAdsManager.InitializeAdmobInterstitial();
        SceneManager.LoadScene("CharacterSelection");
    }



    /// <summary>
    /// Logs play time and flushes PlayerPrefs on quit, so values set without an explicit Save are
    /// written too.
    /// </summary>
    void OnApplicationQuit()
    {
        logGameTime();
       PlayerPrefs.Save();
    }

    /// <summary>
    /// Time.time counts seconds since the app started, not since this level. Only the highest
    /// bucket the minutes exceed is logged. For example, 250 s gives 4.17 minutes, which fails the
    /// &gt; 5 test and logs GreaterThanFour. At exactly 0 nothing is logged.
    /// </summary>
    public void logGameTime()
    {
        float minutes = Time.time / 60;
      

        if (minutes > 5)
        {
            Analytics.LogEvent("GamePlay", "MinutesPlayed:GreaterThanFive", minutes);
        }
        else if (minutes > 4)
        {
            Analytics.LogEvent("GamePlay", "MinutesPlayed:GreaterThanFour", minutes);
        }
        else if (minutes > 3)
        {
            Analytics.LogEvent("GamePlay", "MinutesPlayed:GreaterThanThree", minutes);
        }
        else if (minutes > 2)
        {
            Analytics.LogEvent("GamePlay", "MinutesPlayed:GreaterThanTwo", minutes);
        }
        else if (minutes > 1)
        {
            Analytics.LogEvent("GamePlay", "MinutesPlayed:GreaterThanOne", minutes);
        }
        else if (minutes > 0)
        {
            Analytics.LogEvent("GamePlay", "MinutesPlayed:GreaterThanZero", minutes);
        }

    }

    

    //REWARDED VIDEO AD

    void RequestRewardedVideo()
    {
        rewardBasedVideoAd.RequestRewardBasedVideo();

    }

    public void showAdmobRewardedVideo()
    {
        rewardBasedVideoAd.showAdmobRewardedVideo();

    }

    /// <summary>
    /// Expects an object tagged Music with an AudioSource in the scene; its volume is lowered to
    /// 0.3 for gameplay.
    /// </summary>
    void Awake()
    {

        GameObject.FindGameObjectWithTag("Music").GetComponent<AudioSource>().volume = .3f;
    }

    void Update()
    {

        if (GameConstants.isLevelFail)
        {
            if (!reverseCheck)
            {
                GameOver();
                reverseCheck = true;
            }
        }

       

        // activeLevel is 1-based while deadCount is indexed from 0, so level 1 reads deadCount[0].
        // The label is rebuilt every frame.
        kills.text = GameConstants.enemyDeadCount.ToString() + " / " + GameConstants.deadCount[GameConstants.activeLevel-1];

        // Each level completes when the kill count equals its fixed target: 2, 3, 4, 4, 5, 5, 5, 5
        // and 6 for levels 1 to 9. The test is equality, not "at least". testing calls
        // LevelComplete two seconds later.
        if(GameConstants.activeLevel == 1 && GameConstants.enemyDeadCount == 2)
        {
            if (!oneTimeCheck)
            {

                Invoke("testing",2);
                oneTimeCheck = true;

            }

        }
        if (GameConstants.activeLevel == 2 && GameConstants.enemyDeadCount == 3)
        {
            if (!oneTimeCheck)
            {

                Invoke("testing", 2);
                oneTimeCheck = true;

            }

        }
        if (GameConstants.activeLevel == 3 && GameConstants.enemyDeadCount == 4)
        {
            if (!oneTimeCheck)
            {

                Invoke("testing", 2);
                oneTimeCheck = true;

            }

        }
        // Level 4 has its own guard. When level 3 completes, nextLevel raises activeLevel to 4
        // while the count is still 4, so this branch schedules testing too. LevelComplete then
        // finds adCheck set and returns.
        if (GameConstants.activeLevel == 4 && GameConstants.enemyDeadCount == 4)
        {
            if (!twoTimeCheck)
            {

                Invoke("testing", 2);
                twoTimeCheck = true;

            }

        }
        if (GameConstants.activeLevel == 5 && GameConstants.enemyDeadCount == 5)
        {
            if (!oneTimeCheck)
            {

                Invoke("testing", 2);
                oneTimeCheck = true;

            }

        }
        if (GameConstants.activeLevel == 6 && GameConstants.enemyDeadCount == 5)
        {
            if (!oneTimeCheck)
            {

                Invoke("testing", 2);
                oneTimeCheck = true;

            }

        }
        if (GameConstants.activeLevel == 7 && GameConstants.enemyDeadCount == 5)
        {
            if (!oneTimeCheck)
            {

                Invoke("testing", 2);
                oneTimeCheck = true;

            }

        }
        if (GameConstants.activeLevel == 8 && GameConstants.enemyDeadCount == 5)
        {
            if (!oneTimeCheck)
            {

                Invoke("testing", 2);
                oneTimeCheck = true;

            }

        }
        if (GameConstants.activeLevel == 9 && GameConstants.enemyDeadCount == 6)
        {
            if (!oneTimeCheck)
            {

                Invoke("testing", 2);
                oneTimeCheck = true;

            }

        }

    }

    public void testing()
    {
        LevelComplete();
    }

    /// <summary>
    /// Shows the rewarded placement only when it reports ready; otherwise only the reward text
    /// changes.
    /// </summary>
    public void ShowRewardedAd()
    {
        BtnSound.Play();
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
        else
        {
            rewardText.text = "No Reward At the Moment";
        }
    }

    /// <summary>
    /// Only a fully watched video gives the reward. nextLevel counts the level as cleared,
    /// unlocking the next one if this was the furthest reached, and then level selection loads. A
    /// skip or failure leaves progress unchanged.
    /// </summary>
    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                Analytics.LogEvent("RewardedVideo", "UnitySkipLevel",GameConstants.activeLevel);

                nextLevel();
                gotoLevelSelection();
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                rewardText.text = "No Reward At the Moment Or No Internet!";
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                rewardText.text = "No Reward At the Moment Or No Internet!";
                break;
        }
    }

    /// <summary>
    /// pauseCheck is set at once here, but resumeGame clears it only after a delay.
    /// </summary>
    public void pauseGame()
    {
        GameConstants.pauseCheck = true;
        BtnSound.Play();
        Time.timeScale = 0;
        updateCheck = false;
        pausePanel.SetActive(true);
    }

    /// <summary>
    /// testing1 clears pauseCheck 0.4 s of game time after resuming. The Invoke still fires because
    /// timeScale returns to 1 in this same call.
    /// </summary>
    public void resumeGame()
    {
        Invoke("testing1", .4f);
        BtnSound.Play();
        Time.timeScale = 1;
        updateCheck = true;
        pausePanel.SetActive(false);

    }

    public void testing1()
    {
        GameConstants.pauseCheck = false;
    }

    /// <summary>
    /// timeScale is restored before loading because this is reached from frozen panels and the
    /// value would carry into the next scene.
    /// </summary>
    public void toMainMenuWithAd()
    {
        BtnSound.Play();
        TsAdsManager.ShowAdmobInterstitial();
        TsAdsManager.InitializeAdmobInterstitial();
        Time.timeScale = 1;
        Application.LoadLevel("MainMenu");
    }

    public void restartGameWithAd()
    {
        BtnSound.Play();
        Time.timeScale = 1;
        TsAdsManager.ShowAdmobInterstitial();
        TsAdsManager.InitializeAdmobInterstitial();
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);

    }

    public void toMainMenu()
    {
        BtnSound.Play();
        Time.timeScale = 1;
        Application.LoadLevel("MainMenu");

    }

    /// <summary>
    /// After a completed level, nextLevel has already raised activeLevel, so it is lowered by one
    /// to replay the same level. After a fail it is left unchanged.
    /// </summary>
    public void restartGame()
    {
        BtnSound.Play();
        Time.timeScale = 1;

        if (GameConstants.isLevelComplete)
        {
            GameConstants.activeLevel--;
        }

        SceneManager.LoadScene(SceneManager.GetActiveScene().name);

    }

	 /// <summary>
	 /// Advances activeLevel, and raises the stored unlocked-level count only when this level is at
	 /// or beyond it. For example, with 3 stored, finishing level 3 sets activeLevel to 4 and
	 /// stores 4. Replaying level 2 with 5 stored only moves activeLevel to 3.
	 /// </summary>
	 public void nextLevel()
    {
		
		// Runs before the increment below, so it fires when finishing level 4: it opens the unlock
		// panel and stores car1 as 1.
		if (GameConstants.activeLevel == 4) {
			toggleUnlockPanel(true);
			PlayerPrefs.SetInt(GameConstants.car1, 1);
			PlayerPrefs.Save();
		}
		
		if (GameConstants.activeLevel >=  PlayerPrefs.GetInt(GameConstants.unlockedLevels,0)) {
			++GameConstants.activeLevel;
			int temp = GameConstants.activeLevel;
			Debug.Log("temp: " +temp);
			PlayerPrefs.SetInt (GameConstants.unlockedLevels,temp);
			PlayerPrefs.Save ();
		} else {

			++GameConstants.activeLevel;
		}
        
    }

    public void gotoLevelSelection()
    {
        BtnSound.Play();
        Application.LoadLevel("LevelSelection");
    }

	 
	/// <summary>
	/// rateUsCount is static and carries across levels, so the prompt comes up on every third call
	/// with true. Counts 0 and 1 are incremented. At 2 the panel shows unless rateUs is stored as
	/// 1, and the count resets to 0. Passing false only hides the panel.
	/// </summary>
	public void toggleRatePanel(bool val){

        if (val)
        {
            if(GameConstants.rateUsCount == 2)
            {
                if (PlayerPrefs.GetInt(GameConstants.rateUs) != 1)
                {
                    rateUsPanel.SetActive(true);
                }

                GameConstants.rateUsCount = 0;
            }
            else
            {
                GameConstants.rateUsCount++;
            }
           
        }
        else
        {
            rateUsPanel.SetActive(false);
        }

    }

	public void toggleConfirmPanel(bool val){
		if (val) {
			confirmPanel.SetActive(true);
		} else {
			confirmPanel.SetActive(false);
		}
	}
	
	public void toggleUnlockPanel(bool val){
		if (val) {
			unlockPanel.SetActive(true);
		} else {
			unlockPanel.SetActive(false);
		}
	}

	
    /// <summary>
    /// Closing restores the timeScale that LevelComplete set to 0; opening leaves it frozen.
    /// </summary>
    public void toggleComplatePanel(bool val)
    {

        if (val)
        {
            levelCompletePanel.SetActive(true);
        }
        else
        {
			Time.timeScale = 1;
			levelCompletePanel.SetActive(false);
			
        }

    }

    /// <summary>
    /// Runs once per scene through adCheck: it logs the fail, shows the fail panel and freezes
    /// time. toggleAdCheck is static, so the interstitial alternates between two ad calls across
    /// fails. A value of 1 uses the first call and stores 2; any other value uses the second and
    /// stores 1.
    /// </summary>
    public void GameOver()
    {
        if (!adCheck)
        {
            Analytics.LogLevelFail(GameConstants.activeLevel);
            levelFailPanel.SetActive(true);

            Time.timeScale = 0;
            Debug.Log("Game Over " + adCheck);
            if (GameConstants.toggleAdCheck == 1)
            {
                TsAdsManager.ShowChartboost();
                GameConstants.toggleAdCheck = 2;
            }
            else
            {
                TsAdsManager.ShowAdmobInterstitial();
                TsAdsManager.InitializeAdmobInterstitial();
                GameConstants.toggleAdCheck = 1;
            }

            adCheck = true;
        }
    }

    /// <summary>
    /// isLevelComplete is set before nextLevel so that restartGame can undo the increment. The rate
    /// prompt counter advances on each completion. Time is frozen last, so the panel's buttons must
    /// restore timeScale before changing scenes.
    /// </summary>
    public void LevelComplete()
    {
        if (!adCheck)
        {
            Analytics.LogLevelComplete(GameConstants.activeLevel);
            levelCompletePanel.SetActive(true);
            GameConstants.isLevelComplete = true;
            nextLevel();
            toggleRatePanel(true);
            Debug.Log("Level Complete");
            Time.timeScale = 0;


            TsAdsManager.ShowAdmobInterstitial();
            TsAdsManager.InitializeAdmobInterstitial();


            adCheck = true;
        }

    }

    /// <summary>
    /// Storing rateUs as 1 stops toggleRatePanel from showing the prompt again.
    /// </summary>
    public void RateUs()
    {
        BtnSound.Play();
        Application.OpenURL(GameConstants.rateUsLink);

        PlayerPrefs.SetInt(GameConstants.rateUs,1);
		PlayerPrefs.Save ();
        toggleRatePanel(false);
    }

    /// <summary>
    /// Fades the camera overlay to opaque over the given time. fadeOut then clears it over 0.8 s,
    /// always at 2 s, whatever time is passed.
    /// </summary>
    public void fadeIn(float time)
    {
        iTween.CameraFadeAdd();
        iTween.CameraFadeTo(iTween.Hash("amount", 1f, "time", time));

        Invoke("fadeOut",2f);
    }

    public void fadeOut()
    {
        iTween.CameraFadeAdd();
        iTween.CameraFadeTo(iTween.Hash("amount", 0f, "time", 0.8));
    }




    
    /// <summary>
    /// Each product id stores its unlock values in PlayerPrefs and saves at once. unlocklevels sets
    /// the unlocked-level count to 10, and unlockall combines ad removal, every weapon entry and
    /// all levels. Any unlisted id falls to the default branch, which only stores removeAds as 1.
    /// </summary>
    public void onSuccess(Sdkbox.Product product)
    {
        Debug.Log("onSuccess: " + product.name);
        switch (product.id)
        {
            // This id sets only the rifle entries and schedules WTF three seconds later.
            case "android.test.purchased":

                PlayerPrefs.SetInt(GameConstants.rifle3, 1);
                PlayerPrefs.SetInt(GameConstants.rifle, 25);
                PlayerPrefs.SetInt(GameConstants.rifle2, 25);

                PlayerPrefs.Save();
                Invoke("WTF", 3);
                Debug.Log("start");
               
                Debug.Log("removeAd Complete: ");
                Analytics.LogEvent("InAppPurchase", "testPurchased", 1);
                break;
            case "smg.mmg.removeads":
                PlayerPrefs.SetInt(GameConstants.removeAds, 1);

                PlayerPrefs.Save();
                Debug.Log("removeAd Complete: ");
                Analytics.LogEvent("InAppPurchase", "removeAds", 1);
                break;

            case "smg.mmg.unlockselection":
               
                PlayerPrefs.SetInt(GameConstants.pistol3, 1);
                PlayerPrefs.SetInt(GameConstants.smg3, 1);
                PlayerPrefs.SetInt(GameConstants.shotgun3, 1);
                PlayerPrefs.SetInt(GameConstants.rifle3, 1);
                PlayerPrefs.SetInt(GameConstants.pistol, 8);
                PlayerPrefs.SetInt(GameConstants.smg, 25);
                PlayerPrefs.SetInt(GameConstants.shotgun, 8);
                PlayerPrefs.SetInt(GameConstants.rifle, 25);
                PlayerPrefs.SetInt(GameConstants.pistol2, 8);
                PlayerPrefs.SetInt(GameConstants.smg2, 25);
                PlayerPrefs.SetInt(GameConstants.shotgun2, 8);
                PlayerPrefs.SetInt(GameConstants.rifle2, 25);

            

            
                PlayerPrefs.Save();
                Debug.Log("unlock Slection Complete: ");
				Analytics.LogEvent("InAppPurchase", "UnlcokSelection", 1);
                break;

            case "smg.mmg.unlocklevels":
                PlayerPrefs.SetInt(GameConstants.unlockedLevels, 10);
                PlayerPrefs.Save();
                Debug.Log("unlock levels Complete: ");
                Analytics.LogEvent("InAppPurchase", "unlockLevels", 1);
                break;

            case "smg.mmg.unlockall":
                PlayerPrefs.SetInt(GameConstants.removeAds, 1);

                PlayerPrefs.SetInt(GameConstants.pistol3, 1);
                PlayerPrefs.SetInt(GameConstants.smg3, 1);
                PlayerPrefs.SetInt(GameConstants.shotgun3, 1);
                PlayerPrefs.SetInt(GameConstants.rifle3, 1);
                PlayerPrefs.SetInt(GameConstants.pistol, 8);
                PlayerPrefs.SetInt(GameConstants.smg, 25);
                PlayerPrefs.SetInt(GameConstants.shotgun, 8);
                PlayerPrefs.SetInt(GameConstants.rifle, 25);
                PlayerPrefs.SetInt(GameConstants.pistol2, 8);
                PlayerPrefs.SetInt(GameConstants.smg2, 25);
                PlayerPrefs.SetInt(GameConstants.shotgun2, 8);
                PlayerPrefs.SetInt(GameConstants.rifle2, 25);

                PlayerPrefs.SetInt(GameConstants.unlockedLevels, 10);
                PlayerPrefs.Save();
                Debug.Log("unlock ALll Complete: ");
                Analytics.LogEvent("InAppPurchase", "unlockAll", 1);
                break;

            case "smg.mmg.unlockshotgun":
                PlayerPrefs.SetInt(GameConstants.shotgun3, 1);
                PlayerPrefs.SetInt(GameConstants.shotgun, 8);
                PlayerPrefs.SetInt(GameConstants.shotgun2, 8);
                PlayerPrefs.Save();
                Analytics.LogEvent("InAppPurchase", "UnlockShotgun", 1);
                break;

            case "smg.mmg.unlockrifle":
                PlayerPrefs.SetInt(GameConstants.rifle3, 1);
                PlayerPrefs.SetInt(GameConstants.rifle, 25);
                PlayerPrefs.SetInt(GameConstants.rifle2, 25);
                PlayerPrefs.Save();
                Analytics.LogEvent("InAppPurchase", "UnlockRifle", 1);
                break;
            
            default:
                PlayerPrefs.SetInt(GameConstants.removeAds, 1);

                PlayerPrefs.Save();
                Debug.Log("default removeAds");
                break;
        }
    }



}
