/*
 * Drives the level selection screen. On start it reads the unlocked-level count from PlayerPrefs
 * to hide lock icons and show completion marks, then lets the player page between three groups of
 * level buttons. Choosing an unlocked level stores it in GameConstants.activeLevel and reveals the
 * select button, which leads to the gameplay scene, loaded either directly or through an async
 * loading screen with a progress slider. Purchase callbacks write the granted unlocks to
 * PlayerPrefs and refresh the lock icons.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LevelSelection : MonoBehaviour {
    public AudioSource btnSound;

    /// <summary>
    /// Entry i belongs to level i+1, and checkLevelsAreLocked hides it once that level is unlocked.
    /// </summary>
    public GameObject[] locks;
    public GameObject[] completeImages;
    public GameObject firstLevels;
    public GameObject secondLevels;
    public GameObject thirdLevels;

    public GameObject loading;
    public Slider loadingSlider;
    public Text objText;
    public string[] objectives;

    /// <summary>
    /// Set by any level button press; while it is false, toGamePlay falls back to level 1.
    /// </summary>
    private bool btnPressed;
    private AsyncOperation async;
    /// <summary>
    /// Which of the three level groups is visible, from 1 to 3.
    /// </summary>
    private int activeLevelScreen=1;

    public GameObject levelLockedPanel;
    public GameObject storePanel;
    public GameObject selectBtn;
    // Use this for initialization
    void Start () {
        // Lock icons and completion marks are refreshed from PlayerPrefs first. Time.timeScale is
        // global, so setting it to 1 undoes any pause carried over from another scene.
        checkLevelsAreLocked();
        checkCompleteLevel();
        Time.timeScale=1;
        Screen.orientation=ScreenOrientation.Landscape;
        Analytics.LogScreen("LevelSelection");

        selectBtn.SetActive(false);
        
    }

    public void startLoading() {
        StartCoroutine(loadingScreen());
    }

    /// <summary>
    /// With scene activation held off, the load's progress stops at 0.9 and isDone stays false. The
    /// loop therefore waits for that value, fills the slider and then allows activation, after
    /// which the load finishes and the loop ends, yielding one frame per pass.
    /// </summary>
    public IEnumerator loadingScreen() {
        loading.SetActive(true);

        async = Application.LoadLevelAsync ("GamePlay"); 
        async.allowSceneActivation=false;
        
        while (!async.isDone) {
            loadingSlider.value=async.progress;
            if (async.progress == 0.9f) {
                loadingSlider.value=1;
                Debug.Log ("progress: complete");
                async.allowSceneActivation=true;
            } 
            yield return null;
        }
    }

    

    /// <summary>
    /// Treats every unlocked level except the newest as completed. Example: a count of 4 shows
    /// images 0, 1 and 2 (levels 1 to 3); with the default of 1, nothing is shown.
    /// </summary>
    public void checkCompleteLevel() {
        for (int i=0; i<completeImages.Length; i++) {
            if (i < PlayerPrefs.GetInt(GameConstants.unlockedLevels, 1)-1 ) {
                completeImages[i].SetActive(true);
            } else {
                completeImages[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Hides the lock icon of each level up to the stored count; for example, a count of 3 hides
    /// locks 0 to 2. Icons are only ever hidden here, never shown again.
    /// </summary>
    public void checkLevelsAreLocked() {
        for (int i=0; i<locks.Length; i++) {
            
            if (i < PlayerPrefs.GetInt(GameConstants.unlockedLevels, 1)) {
                locks[i].SetActive(false);
            }
        }
    }


    void Update() {
        if(Input.GetKeyUp("escape")) {
             toVehicleSelection();
        }
    }


    /// <summary>
    /// Shows the next group and hides the other two, wrapping from the third group back to the
    /// first.
    /// </summary>
    public void nextLevels() {
        btnSound.Play();

        activeLevelScreen++;
            if (activeLevelScreen > 3) { 
                activeLevelScreen=1;
            }

        switch (activeLevelScreen) {
            case 1: 
            Debug.Log("next 1");
            firstLevels.SetActive(true);
            secondLevels.SetActive(false);
            thirdLevels.SetActive(false);
                break;
            case 2: 
            Debug.Log("next 1");
            firstLevels.SetActive(false);
            secondLevels.SetActive(true);
            thirdLevels.SetActive(false);
                break;
            case 3: 
            Debug.Log("next 1");
            firstLevels.SetActive(false);
            secondLevels.SetActive(false);
            thirdLevels.SetActive(true);
                break;
        }
        
    }

    /// <summary>
    /// Shows the previous group, wrapping from the first group to the third.
    /// </summary>
    public void prevLevel() {
        btnSound.Play();

        activeLevelScreen--;

            if (activeLevelScreen== 0) { 
                activeLevelScreen=3;
            }

        switch (activeLevelScreen) {
            case 1: 
            Debug.Log("next 1");
            firstLevels.SetActive(true);
            secondLevels.SetActive(false);
            thirdLevels.SetActive(false);
                break;
            case 2: 
            Debug.Log("next 1");
            firstLevels.SetActive(false);
            secondLevels.SetActive(true);
            thirdLevels.SetActive(false);
                break;
            case 3: 
            Debug.Log("next 1");
            firstLevels.SetActive(false);
            secondLevels.SetActive(false);
            thirdLevels.SetActive(true);
                break;
        }
    }
    
    public void toGamePlay() {
        btnSound.Play();
        loading.SetActive(true);
        if (!btnPressed) {
            GameConstants.activeLevel=1;
        }
        Application.LoadLevel("GamePlay");
    }

    public void toVehicleSelection() {
        btnSound.Play();
        Application.LoadLevel("VehicleSelection");
    }

    public void toMainMenu() {
        btnSound.Play();
        loading.SetActive(true);
        Application.LoadLevel("MainMenu");
    }

    /// <summary>
    /// btnPressed is set before the lock check. After a locked level is pressed, toGamePlay
    /// therefore keeps whatever activeLevel already held instead of falling back to level 1.
    /// </summary>
    public void selectLevel(int num) {
        btnSound.Play();
        btnPressed=true;
        if (checkIfLocked(num)) {
            GameConstants.activeLevel=num;
            selectBtn.SetActive(true);
        } else {
            selectBtn.SetActive(false);
        }
        
    }

    /// <summary>
    /// Returns true when leveltoCheck is at or below the stored unlocked count; otherwise it opens
    /// the locked-level panel and returns false. Example: with 3 unlocked, level 3 gives true and
    /// level 4 gives false.
    /// </summary>
    public bool checkIfLocked(int leveltoCheck) {
        if (leveltoCheck > PlayerPrefs.GetInt(GameConstants.unlockedLevels, 1)) {
            toggleLockPanel(true);
            return false;
        }else {
            return true;
        }
    }

    public void toggleLockPanel(bool val) {
        if (val) {
            levelLockedPanel.SetActive(true);
        } else {
            levelLockedPanel.SetActive(false);
        }
    }

    public void toggleStorePanel(bool val) {
        if (val) {
            storePanel.SetActive(true);
        } else {
            storePanel.SetActive(false);
        }
    }

    /// <summary>
    /// Purchase callback: each known product id writes its unlocks to PlayerPrefs, saves them,
    /// closes the lock and store panels and logs an analytics event. Ids that grant levels set the
    /// count to 10 and refresh the lock icons, while an id not listed only sets removeAds.
    /// </summary>
    public void onSuccess(Sdkbox.Product product)
    {
        

        Debug.Log("onSuccess: "+product.name);
        switch (product.id) {
            case "android.test.purchased":
                    PlayerPrefs.SetInt(GameConstants.unlockedLevels,10);
                    PlayerPrefs.Save();
                    toggleLockPanel(false);
                    toggleStorePanel(false);
                    checkLevelsAreLocked();
                    Analytics.LogEvent("InAppPurchase","testPurchased",1.0f);
                break;

            case "calvavex.xdr.removeads":
                    PlayerPrefs.SetInt(GameConstants.removeAds,1);
                    PlayerPrefs.Save();
                    toggleLockPanel(false);
                    toggleStorePanel(false);
                    Debug.Log("removeAd Complete: ");
                    Analytics.LogEvent("InAppPurchase","removeAds",1.0f);
                break;

            case "calvavex.xdr.unlockselection":
                    PlayerPrefs.SetInt(GameConstants.car1,1);
                    PlayerPrefs.SetInt(GameConstants.car2,1);
                    PlayerPrefs.SetInt(GameConstants.car3,1);
                    PlayerPrefs.Save();
                    toggleLockPanel(false);
                    toggleStorePanel(false);
                    Debug.Log("unlock Selection Complete: ");
                    Analytics.LogEvent("InAppPurchase","UnlcokSelection",1.0f);
                break;

            case "calvavex.xdr.unlocklevels":
                    PlayerPrefs.SetInt(GameConstants.unlockedLevels,10);
                    PlayerPrefs.Save();
                    toggleLockPanel(false);
                    toggleStorePanel(false);
                    checkLevelsAreLocked();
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
                    toggleLockPanel(false);
                    toggleStorePanel(false);
                    checkLevelsAreLocked();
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
