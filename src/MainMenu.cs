/*
 * Runs the main menu. Start seeds the unlocked-level count in PlayerPrefs, hides the remove-ads
 * button once that purchase is stored, and sets landscape orientation. Buttons play a sound and
 * then load other scenes or open links taken from GameConstants. The settings panel chooses how
 * RCC steering is driven, and Escape opens an exit panel. Purchase callbacks write granted unlocks
 * to PlayerPrefs.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {
    public AudioSource btnSound;

    public GameObject exitPanel;
    public GameObject settingsPanel;
    public GameObject loading;
    public GameObject removeAdsBtn;

    // Use this for initialization
    void Start () {
        Time.timeScale=1;
        // Seeds the key only when it is missing, so an existing count of 10 isn't reset to 1.
        if (!PlayerPrefs.HasKey(GameConstants.unlockedLevels)) {
            PlayerPrefs.SetInt(GameConstants.unlockedLevels, 1);
        } 

        // A stored removeAds value of 1 marks the purchase as held, so its button is hidden.
        if (PlayerPrefs.GetInt(GameConstants.removeAds, 0)==1){
            removeAdsBtn.SetActive(false);
        }
        Screen.orientation=ScreenOrientation.LandscapeLeft;

        
        Analytics.LogScreen("MainMenu");
    }

    /// <summary>
    /// Value 1 turns off both wheel and accelerometer steering, 2 turns on the wheel and 3 turns on
    /// the accelerometer; any other value behaves like 1. Both flags are set each time, so at most
    /// one is on after the call, and the settings panel is then closed.
    /// </summary>
    public void toggleControls(int val) {
        switch (val) {
            case 1: 
                RCC_Settings.Instance.useSteeringWheelForSteering=false;
                RCC_Settings.Instance.useAccelerometerForSteering=false;
                break;
            case 2: 
                RCC_Settings.Instance.useSteeringWheelForSteering=true;
                RCC_Settings.Instance.useAccelerometerForSteering=false;
                break;
            case 3: 
                RCC_Settings.Instance.useSteeringWheelForSteering=false;
                RCC_Settings.Instance.useAccelerometerForSteering=true;
                break;
            default:
                RCC_Settings.Instance.useSteeringWheelForSteering=false;
                RCC_Settings.Instance.useAccelerometerForSteering=false;
                break;
        }
        toggleSettings(false);
    }

    /// <summary>
    /// Escape calls TsAdsManager.ShowChartboost and then opens the exit panel; quitting happens
    /// only through YesExit.
    /// </summary>
    void Update() {
        if(Input.GetKeyUp(KeyCode.Escape)) {
            TsAdsManager.ShowChartboost();
            toggleExitScreen(true);
        }
    }
    
    public void toCharacterSelection() {
        btnSound.Play();
        Application.LoadLevel("CharacterSelection");
    }

    public void toLevelSelection() {
        btnSound.Play();
        // Shows the interstitial and then initializes the next one before switching scenes.
        TsAdsManager.ShowAdmobInterstitial();
        TsAdsManager.InitializeAdmobInterstitial();
        Application.LoadLevel("LevelSelection");
    }

    public void toVehicleSelection() {
        btnSound.Play();
        Application.LoadLevel("VehicleSelection");
    }

    public void RateUs() {
        btnSound.Play();
        
        Application.OpenURL(GameConstants.rateUsLink);
    }

    public void Marketing() {
        btnSound.Play();
        
        Application.OpenURL(GameConstants.marketingLink);
    } 

    public void MoreApps() {
        btnSound.Play();
        
        Application.OpenURL(GameConstants.moreAppsLink);
    } 

    public void toggleExitScreen(bool val) {
        if (val) {
            exitPanel.SetActive(true);
        } else {
            exitPanel.SetActive(false);
        }
    }

     public void toggleSettings(bool val) {
        if (val) {
            settingsPanel.SetActive(true);
        } else {
            settingsPanel.SetActive(false);
        }
    }

    public void YesExit() {
        
        Application.Quit();

    }

    public void NoResumePlay() {
        toggleExitScreen(false);
    }

    /// <summary>
    /// Purchase callback: each known id writes its unlocks and saves them. Ids that include ad
    /// removal also call TsAdsManager.HideAdmob and hide the remove-ads button. Here the test id
    /// grants everything, and unknown ids only set removeAds.
    /// </summary>
    public void onSuccess(Sdkbox.Product product)
    {
        Debug.Log("onSuccess: "+product.name);
        switch (product.id) {
            case "android.test.purchased":
                    // Sets the same five keys as the unlock-all case.
                    PlayerPrefs.SetInt(GameConstants.removeAds,1);
                    PlayerPrefs.SetInt(GameConstants.car1,1);
                    PlayerPrefs.SetInt(GameConstants.car2,1);
                    PlayerPrefs.SetInt(GameConstants.car3,1);
                    PlayerPrefs.SetInt(GameConstants.unlockedLevels,10);
                    PlayerPrefs.Save();
                    TsAdsManager.HideAdmob();
                    removeAdsBtn.SetActive(false);
                    Analytics.LogEvent("InAppPurchase","testPurchased",1.0f);
                break;

            case "calvavex.xdr.removeads":
                    PlayerPrefs.SetInt(GameConstants.removeAds,1);
                    
                    PlayerPrefs.Save();
                    TsAdsManager.HideAdmob();
                    Debug.Log("removeAd Complete: ");
                    removeAdsBtn.SetActive(false);
                    Analytics.LogEvent("InAppPurchase","removeAds",1.0f);
                break;

            case "calvavex.xdr.unlockselection":
                    PlayerPrefs.SetInt(GameConstants.car1,1);
                    PlayerPrefs.SetInt(GameConstants.car2,1);
                    PlayerPrefs.SetInt(GameConstants.car3,1);
                    PlayerPrefs.Save();
                    Debug.Log("unlock Slection Complete: ");
                    Analytics.LogEvent("InAppPurchase","UnlockSelection",1.0f);
                break;

            case "calvavex.xdr.unlocklevels":
                    PlayerPrefs.SetInt(GameConstants.unlockedLevels,10);
                    PlayerPrefs.Save();
                    Debug.Log("unlock levels Complete: ");
                    Analytics.LogEvent("InAppPurchase","unlockLevels",1.0f);
                break;

            case "calvavex.xdr.unlockall":
                    PlayerPrefs.SetInt(GameConstants.removeAds,1);
                    PlayerPrefs.SetInt(GameConstants.car1,1);
                    PlayerPrefs.SetInt(GameConstants.car2,1);
                    PlayerPrefs.SetInt(GameConstants.car3,1);                    
                    PlayerPrefs.SetInt(GameConstants.unlockedLevels,10);
                    PlayerPrefs.Save();
                    TsAdsManager.HideAdmob();
                    removeAdsBtn.SetActive(false);
                    Debug.Log("unlock ALll Complete: ");
                    Analytics.LogEvent("InAppPurchase","unlockAll",1.0f);
                break;

            default : 
                    PlayerPrefs.SetInt(GameConstants.removeAds,1);
                    PlayerPrefs.Save();
                    Debug.Log("default removeAds");
                break;
        }
        


    }
}
