/*
 * Runs the character selection screen. A 1-based index, currentCharacter, cycles through
 * characters with wrap-around. Each step either points the camera at that character or activates
 * only its object. The lock image, select button and unlock button then show whether the
 * PlayerPrefs key for that slot is 1. Slot 1 is always open, and slots 2, 3 and 4 check car1, car2
 * and car3. Unlocks come from a finished rewarded ad, from purchase callbacks in onSuccess, or
 * from test. Each panel toggle hides or shows the lock image in the opposite direction.
 * toLevelSelection stores the chosen slot in GameConstants before it loads the next scene.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using CompleteProject;

public class CharacterSelection : MonoBehaviour
{

    public AudioSource btnSound;
    public GameObject loading;
    /// <summary>
    /// Index i holds slot i+1. next1 and prev1 read index 3 for slot 4, and nextCar and prevCar set
    /// index 3 on every call, so those two need at least four entries.
    /// </summary>
    public GameObject[] characters;
    public GameObject lockImg;
    public GameObject dialog;
    public Text dialogTxt;
    public GameObject selectBtn;
    public GameObject unlockBtn;
    public GameObject confirmationPanel;
    public GameObject levelLockedPanel;
    public GameObject storePanel;
    public GameObject mainCam;
    /// <summary>
    /// The index starts at 0, meaning no slot is shown yet. Start calls next1 to move it to slot 1.
    /// </summary>
    public int currentCharacter = 0;

    void Start()
    {
        // next1 raises the index from 0 to 1, which plays the click sound and points the camera at
        // the first character with the unlocked button state.
        next1();
        // Ads are initialized with the Android game id from GameConstants. ShowRewardedAd only
        // shows an ad when the rewardedVideo placement reports that it is ready.
        Advertisement.Initialize(GameConstants.UnityAndroidAdID);
    }

    /// <summary>
    /// Showing the levels-locked panel hides the lock image, and hiding the panel shows the image
    /// again. toggleStorePanel and toggleConfirmationPanel follow the same pattern.
    /// </summary>
    public void toggleLockPanel(bool val)
    {
        if (val)
        {
            lockImg.SetActive(false);
            levelLockedPanel.SetActive(true);
        }
        else
        {
            lockImg.SetActive(true);
            levelLockedPanel.SetActive(false);
        }
    }

    public void toggleStorePanel(bool val)
    {
        if (val)
        {
            lockImg.SetActive(false);
            storePanel.SetActive(true);
        }
        else
        {
            lockImg.SetActive(true);
            storePanel.SetActive(false);
        }
    }

    /// <summary>
    /// Plays the click, then shows the rewardedVideo placement if it is ready. The outcome arrives
    /// later in HandleShowResult. If the placement is not ready, only the dialog text changes, and
    /// this method does not toggle the dialog object.
    /// </summary>
    public void ShowRewardedAd()
    {
        btnSound.Play();
        if (Advertisement.IsReady("rewardedVideo"))
        {
            // resultCallback routes the finished, skipped or failed outcome of playback to
            // HandleShowResult.
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
        else
        {
            dialogTxt.text = "No Reward At the Moment Or No Internet Available!";
        }
    }

    /// <summary>
    /// Applies the same unlock and UI change as a finished rewarded ad for slot 2, but without
    /// showing an ad.
    /// </summary>
    public void test()
    {
        PlayerPrefs.SetInt(GameConstants.car1, 1);
        PlayerPrefs.Save();
        lockImg.SetActive(false);
        confirmationPanel.SetActive(false);
        unlockBtn.SetActive(false);
        selectBtn.SetActive(true);
    }

    /// <summary>
    /// Only Finished grants a reward. It logs an analytics event valued at the active level, sets
    /// car1 to 1 and switches the UI to the unlocked state. The reward is always car1, the key for
    /// slot 2, which matches unlockCharacter: that method opens the confirmation panel only for
    /// slot 2. Skipped and Failed only change the dialog message.
    /// </summary>
    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                Analytics.LogEvent("GamePlay", "RewardedVideo:UnlockCharacter", GameConstants.activeLevel);
                PlayerPrefs.SetInt(GameConstants.car1, 1);
                // Saving right away writes the unlock to storage instead of waiting for the
                // engine's later save.
                PlayerPrefs.Save();
                lockImg.SetActive(false);
                confirmationPanel.SetActive(false);
                unlockBtn.SetActive(false);
                selectBtn.SetActive(true);
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                dialogTxt.text = "No Reward At the Moment Or No Internet Available!";
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                dialogTxt.text = "No Reward At the Moment Or No Internet Available!";
                break;
        }
    }

    /// <summary>
    /// Slot 2 offers the rewarded-ad confirmation, and slots 3 and 4 open the levels-locked panel
    /// instead. Slot 1 or any other value does nothing.
    /// </summary>
    public void unlockCharacter()
    {
        switch (currentCharacter)
        {
            case 2:
                toggleConfirmationPanel(true);
                break;
            case 3:
                toggleLockPanel(true);
                break;
            case 4:
                toggleLockPanel(true);
                break;

        }
    }

    public void toggleConfirmationPanel(bool val)
    {
        if (val)
        {
            lockImg.SetActive(false);
            confirmationPanel.SetActive(true);
        }
        else
        {
            lockImg.SetActive(true);
            confirmationPanel.SetActive(false);
        }
    }

    /// <summary>
    /// This navigation moves the camera rather than toggling objects: it steps forward with
    /// wrap-around and retargets CameraFollow. With four characters, slot 4 becomes 5, which
    /// exceeds Length, so it wraps to 1.
    /// </summary>
    public void next1()
    {
        btnSound.Play();
            currentCharacter++;
            if (currentCharacter > characters.Length)
            {
                currentCharacter = 1;
            }
            // The cases stop at 4. With more than four characters, higher slots only move the
            // index and leave the camera target and buttons as they were.
            switch (currentCharacter)
            {
                case 1:
                mainCam.GetComponent<CameraFollow>().target = characters[0].gameObject.transform;
                    lockImg.SetActive(false);
                    selectBtn.SetActive(true);
                    unlockBtn.SetActive(false);

                    break;
                case 2:
                mainCam.GetComponent<CameraFollow>().target = characters[1].gameObject.transform;
                    // GetInt returns 0 for a missing key, so the slot stays locked until some
                    // unlock path sets its key to exactly 1.
                    if (PlayerPrefs.GetInt(GameConstants.car1) == 1)
                    {
                        lockImg.SetActive(false);
                        selectBtn.SetActive(true);
                        unlockBtn.SetActive(false);
                    }
                    else
                    {
                        lockImg.SetActive(true);
                        selectBtn.SetActive(false);
                        unlockBtn.SetActive(true);
                    }
                    break;
                case 3:
                mainCam.GetComponent<CameraFollow>().target = characters[2].gameObject.transform;
                    if (PlayerPrefs.GetInt(GameConstants.car2) == 1)
                    {
                        lockImg.SetActive(false);
                        selectBtn.SetActive(true);
                        unlockBtn.SetActive(false);
                    }
                    else
                    {
                        lockImg.SetActive(true);
                        selectBtn.SetActive(false);
                        unlockBtn.SetActive(true);
                    }
                    break;
                case 4:
                mainCam.GetComponent<CameraFollow>().target = characters[3].gameObject.transform;
                    if (PlayerPrefs.GetInt(GameConstants.car3) == 1)
                    {
                        lockImg.SetActive(false);
                        selectBtn.SetActive(true);
                        unlockBtn.SetActive(false);
                    }
                    else
                    {
                        lockImg.SetActive(true);
                        selectBtn.SetActive(false);
                        unlockBtn.SetActive(true);
                    }
                    break;
                default:
                    break;
            }
    }
    /// <summary>
    /// Mirrors next1 in the backward direction. From slot 1 the index drops to 0 and wraps to
    /// characters.Length, for example 4, and the same camera and button rules then apply.
    /// </summary>
    public void prev1()
    {
        btnSound.Play();

            currentCharacter--;
            if (currentCharacter == 0)
            {
                currentCharacter = characters.Length;
            }
            switch (currentCharacter)
            {
                case 1:
                mainCam.GetComponent<CameraFollow>().target = characters[0].gameObject.transform;
                    lockImg.SetActive(false);
                    selectBtn.SetActive(true);
                    unlockBtn.SetActive(false);

                    break;
                case 2:
                mainCam.GetComponent<CameraFollow>().target = characters[1].gameObject.transform;
                    if (PlayerPrefs.GetInt(GameConstants.car1) == 1)
                    {
                        lockImg.SetActive(false);
                        selectBtn.SetActive(true);
                        unlockBtn.SetActive(false);
                    }
                    else
                    {
                        lockImg.SetActive(true);
                        selectBtn.SetActive(false);
                        unlockBtn.SetActive(true);
                    }
                    break;
                case 3:
                mainCam.GetComponent<CameraFollow>().target = characters[2].gameObject.transform;
                    if (PlayerPrefs.GetInt(GameConstants.car2) == 1)
                    {
                        lockImg.SetActive(false);
                        selectBtn.SetActive(true);
                        unlockBtn.SetActive(false);
                    }
                    else
                    {
                        lockImg.SetActive(true);
                        selectBtn.SetActive(false);
                        unlockBtn.SetActive(true);
                    }
                    break;
                case 4:
                mainCam.GetComponent<CameraFollow>().target = characters[3].gameObject.transform;
                    if (PlayerPrefs.GetInt(GameConstants.car3) == 1)
                    {
                        lockImg.SetActive(false);
                        selectBtn.SetActive(true);
                        unlockBtn.SetActive(false);
                    }
                    else
                    {
                        lockImg.SetActive(true);
                        selectBtn.SetActive(false);
                        unlockBtn.SetActive(true);
                    }
                    break;
                default:
                    break;
            

        }
    }
    /// <summary>
    /// Stores the 1-based slot for the next scene to read, plays the click, asks the ads manager to
    /// show an interstitial and then to initialize another, and finally loads the LevelSelection
    /// scene by name.
    /// </summary>
    public void toLevelSelection()
    {
        GameConstants.activeCharacter = currentCharacter;
        btnSound.Play();
        TsAdsManager.ShowAdmobInterstitial();
        TsAdsManager.InitializeAdmobInterstitial();
        Application.LoadLevel("LevelSelection");
    }

    /// <summary>
    /// Returns to the MainMenu scene by name and leaves currentCharacter and
    /// GameConstants.activeCharacter unchanged.
    /// </summary>
    public void toMainMenu()
    {
        btnSound.Play();
        Application.LoadLevel("MainMenu");
    }

    /// <summary>
    /// This navigation toggles objects rather than moving the camera: it steps forward with the
    /// same wrap as next1 and activates only the selected character's object.
    /// </summary>
    public void nextCar()
    {
        btnSound.Play();
        currentCharacter++;
        if (currentCharacter > characters.Length)
        {
            currentCharacter = 1;
        }
        // Index 3 is set on or off here before the switch, so each case only has to handle indices
        // 0 to 2. Case 4 therefore turns off the other three objects and leaves this one visible.
        characters[3].SetActive(currentCharacter == 4);
        switch (currentCharacter)
        {
            case 1:
                Debug.Log("next 1");
                characters[0].SetActive(true);
                characters[1].SetActive(false);
                characters[2].SetActive(false);
                lockImg.SetActive(false);
                selectBtn.SetActive(true);
                unlockBtn.SetActive(false);

                break;
            case 2:
                Debug.Log("next 2");
                characters[0].SetActive(false);
                characters[1].SetActive(true);
                characters[2].SetActive(false);
                // Slot 2 uses the same car1 check as next1, so a finished ad unlocks it in both
                // navigation modes.
                if (PlayerPrefs.GetInt(GameConstants.car1) == 1)
                {
                    lockImg.SetActive(false);
                    selectBtn.SetActive(true);
                    unlockBtn.SetActive(false);
                }
                else
                {
                    lockImg.SetActive(true);
                    selectBtn.SetActive(false);
                    unlockBtn.SetActive(true);
                }
                break;
            case 3:
                Debug.Log("next 3");
                characters[0].SetActive(false);
                characters[1].SetActive(false);
                characters[2].SetActive(true);
                if (PlayerPrefs.GetInt(GameConstants.car2) == 1)
                {
                    lockImg.SetActive(false);
                    selectBtn.SetActive(true);
                    unlockBtn.SetActive(false);
                }
                else
                {
                    lockImg.SetActive(true);
                    selectBtn.SetActive(false);
                    unlockBtn.SetActive(true);
                }
                break;
            case 4:
                Debug.Log("next 3");
                characters[0].SetActive(false);
                characters[1].SetActive(false);
                characters[2].SetActive(false);
                if (PlayerPrefs.GetInt(GameConstants.car3) == 1)
                {
                    lockImg.SetActive(false);
                    selectBtn.SetActive(true);
                    unlockBtn.SetActive(false);
                }
                else
                {
                    lockImg.SetActive(true);
                    selectBtn.SetActive(false);
                    unlockBtn.SetActive(true);
                }
                break;

            // Reached only for slots above 4. It shows the first character with the unlocked UI,
            // while currentCharacter keeps the higher value.
            default:
                Debug.Log("next def");
                characters[0].SetActive(true);
                characters[1].SetActive(false);
                characters[2].SetActive(false);
                lockImg.SetActive(false);
                selectBtn.SetActive(true);
                unlockBtn.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// Mirrors nextCar in the backward direction. Slot 1 wraps to characters.Length, index 3 is
    /// toggled first, and the same show, hide and lock rules follow.
    /// </summary>
    public void prevCar()
    {
        btnSound.Play();
        currentCharacter--;
        if (currentCharacter == 0)
        {
            currentCharacter = characters.Length;
        }
        // Set before the switch for the same reason as in nextCar: case 4 turns off only indices 0
        // to 2.
        characters[3].SetActive(currentCharacter == 4);
        switch (currentCharacter)
        {
            case 1:
                Debug.Log("prev 1");
                characters[0].SetActive(true);
                characters[1].SetActive(false);
                characters[2].SetActive(false);
                lockImg.SetActive(false);
                selectBtn.SetActive(true);
                unlockBtn.SetActive(false);
                break;
            case 2:
                Debug.Log("prev 2");
                characters[0].SetActive(false);
                characters[1].SetActive(true);
                characters[2].SetActive(false);
                if (PlayerPrefs.GetInt(GameConstants.car1) == 1)
                {
                    lockImg.SetActive(false);
                    selectBtn.SetActive(true);
                    unlockBtn.SetActive(false);
                }
                else
                {
                    lockImg.SetActive(true);
                    selectBtn.SetActive(false);
                    unlockBtn.SetActive(true);
                }
                break;
            case 3:
                Debug.Log("prev 3");
                characters[0].SetActive(false);
                characters[1].SetActive(false);
                characters[2].SetActive(true);
                if (PlayerPrefs.GetInt(GameConstants.car2) == 1)
                {
                    lockImg.SetActive(false);
                    selectBtn.SetActive(true);
                    unlockBtn.SetActive(false);
                }
                else
                {
                    lockImg.SetActive(true);
                    selectBtn.SetActive(false);
                    unlockBtn.SetActive(true);
                }
                break;
            case 4:
                Debug.Log("next 4");
                characters[0].SetActive(false);
                characters[1].SetActive(false);
                characters[2].SetActive(false);
                if (PlayerPrefs.GetInt(GameConstants.car3) == 1)
                {
                    lockImg.SetActive(false);
                    selectBtn.SetActive(true);
                    unlockBtn.SetActive(false);
                }
                else
                {
                    lockImg.SetActive(true);
                    selectBtn.SetActive(false);
                    unlockBtn.SetActive(true);
                }
                break;

            default:
                Debug.Log("prev def");
                characters[0].SetActive(true);
                characters[1].SetActive(false);
                characters[2].SetActive(false);
                lockImg.SetActive(false);
                selectBtn.SetActive(true);
                unlockBtn.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// Purchase callback from Sdkbox. The product id selects which PlayerPrefs flags to set, it
    /// saves them at once, and it then updates the panels and buttons for some products. Nothing
    /// checks which slot is on screen, because every character unlock covers all three keys.
    /// </summary>
    public void onSuccess(Sdkbox.Product product)
    {
        Debug.Log("onSuccess: " + product.name);

        switch (product.id)
        {
            // The platform's static test product id grants everything the full bundle grants. It
            // also switches the lock image and buttons to the unlocked state.
            case "android.test.purchased":
                PlayerPrefs.SetInt(GameConstants.removeAds, 1);
                PlayerPrefs.SetInt(GameConstants.car1, 1);
                PlayerPrefs.SetInt(GameConstants.car2, 1);
                PlayerPrefs.SetInt(GameConstants.car3, 1);
                // unlockedLevels is set to a fixed 10 and is not added to the stored value.
                PlayerPrefs.SetInt(GameConstants.unlockedLevels, 10);
                PlayerPrefs.Save();
                TsAdsManager.HideAdmob();
                toggleLockPanel(false);
                toggleStorePanel(false);
                // The two toggle calls above just showed the lock image again, so it is hidden
                // here now that every slot is unlocked.
                lockImg.SetActive(false);
                unlockBtn.SetActive(false);
                selectBtn.SetActive(true);
                break;
            // Changes only the ad flag. Unlike the bundle cases, it does not call HideAdmob.
            case "tas.xdr.removeads":
                PlayerPrefs.SetInt(GameConstants.removeAds, 1);
                PlayerPrefs.Save();
                break;
            // Unlocks slots 2 to 4, and because every slot is now open, it sets the unlocked
            // button state whichever slot is showing.
            case "tas.xdr.unlockselection":
                PlayerPrefs.SetInt(GameConstants.car1, 1);
                PlayerPrefs.SetInt(GameConstants.car2, 1);
                PlayerPrefs.SetInt(GameConstants.car3, 1);
                PlayerPrefs.Save();
                toggleLockPanel(false);
                toggleStorePanel(false);
                lockImg.SetActive(false);
                unlockBtn.SetActive(false);
                selectBtn.SetActive(true);
                break;
            // Changes only the level count and closes both panels, leaving the character buttons
            // as they are.
            case "tas.xdr.unlocklevels":
                PlayerPrefs.SetInt(GameConstants.unlockedLevels, 10);
                PlayerPrefs.Save();
                toggleLockPanel(false);
                toggleStorePanel(false);
                break;
		    // Grants the ad flag, all three character keys and the level count, hides ads, then
		    // closes the levels-locked and store panels.
		    case "tas.xdr.unlockall":
                PlayerPrefs.SetInt(GameConstants.removeAds, 1);
                PlayerPrefs.SetInt(GameConstants.car1, 1);
                PlayerPrefs.SetInt(GameConstants.car2, 1);
                PlayerPrefs.SetInt(GameConstants.car3, 1);
                PlayerPrefs.SetInt(GameConstants.unlockedLevels, 10);
                PlayerPrefs.Save();
                TsAdsManager.HideAdmob();
                toggleLockPanel(false);
                toggleStorePanel(false);
			break;
            // Any product id not listed above is treated as ad removal.
            default:
                PlayerPrefs.SetInt(GameConstants.removeAds, 1);
                PlayerPrefs.Save();
                Debug.Log("default removeAds");
                break;
        }
    }
}
