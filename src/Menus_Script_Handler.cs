/*
 * Runs the main menu scene. It picks the privacy link and sprite for the configured store,
 * restores the starting screen from static GameConstant flags and PlayerPrefs, and moves between
 * the main menu, mode selection, level lists, vehicle selection and dialogs by toggling
 * GameObjects. Progress lives in PlayerPrefs (career and challenge unlock counts, XP, chosen mode
 * and vehicle, feature flags), and the level screens read those counts to hide lock overlays.
 * Rewarded videos and in-app purchases call back into this object, which raises counts, XP or
 * flags and then re-runs the level checks. Awake must run before playButton or any level check,
 * because it fills the career level array and records the scroll view's start X.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine.Purchasing;
using DG.Tweening;

/// <summary>
/// The same instance is handed to AdsUtility and GSSInAppPurchases as the listener, so reward and
/// purchase results arrive in RewardedVideoComplete, PurchaseSuccessful and PurchaseFailed below.
/// </summary>
public class Menus_Script_Handler : MonoBehaviour, IGSSInAppPurchases,RewardedVideoListenrer  {
	
	[Header("######### Main Menu Screen Stuff #########")]
	public GameObject PlayButton,
						loadingScreenObject, 
						main_menu_screen, 
						level_selection, 
						unlockAllButton, 
						RemoveAdsButton, 
                        restore,
						rewardedAdsButton, 
                        privacyButton,
                        inAppSheet;
	
	[Header("######### About Us Screen Stuff #########")]
	public GameObject aboutUs_Dialoug;
	public GameObject aboutUsButton;
	public string aboutUs_text;
	public Text aboutUs_Text_UI;
	public GameObject[] aboutUsDialoug_InteractiveButtons;
	
	[Header("######### Settings Screen Stuff #########")]
	public GameObject settings_Dialoug;
	public Image lowButton, mediumButton, highButton;
	public Sprite lowButton_ON, mediumButton_ON, highButton_ON, lowButton_OFF, mediumButton_OFF, highButton_OFF;
	public string fb_Link, youTube_Link, gPlus_Link, twitterLink;
	
	[Header("######### Level Selection Screen Stuff #########")]
	[Header("-- No need to assign automatically assigned from Levels Parent --")]
	[SerializeField]
	private GameObject[] level;
    /// <summary>
    /// Assigned in the inspector. Every entry needs a Button component and a first child that acts
    /// as the lock overlay, because levelCheck_Challenge uses both.
    /// </summary>
    public GameObject[] level_challenge;
	public GameObject levelChalange_Parent;
	public GameObject levelParent;
	/// <summary>
	/// Count of unlocked career levels, read from unlockLevelsPref with a default of 1; levelCheck
	/// clamps it to level.Length.
	/// </summary>
	public int playerPrefUnlockValue;
    public int playerPrefUnlockValue_challenge;
    public int playerPrefUnlockValue_challenge_parent;
    [Header("######### Other Important Variables Stuff #########")]
	public bool inLevelSelection;
	/// <summary>
	/// The five store flags are tested in this order in Awake, and the first true one selects index
	/// 0 to 4 into privacyLinks and privacyImages. If none is true, currentPrivacyLink keeps its
	/// inspector value.
	/// </summary>
	public bool vitalStore;
    public bool gssStore;
	public bool titanStore;
	public bool whiplashStore;
	public bool tgfStore;
    /// <summary>
    /// Set just before each rewarded video starts, so RewardedVideoComplete knows whether to grant
    /// exit XP or a level unlock.
    /// </summary>
    public bool isExitReward;
    public Slider volumeSilder_ref, musicSilder_ref;
    public bool showSocialMediaButtons;
    
    public string currentPrivacyLink;
    /// <summary>
    /// Parallel to privacyImages. Both arrays need an entry at the index of whichever store flag is
    /// set.
    /// </summary>
    public string[] privacyLinks;
    public Sprite[] privacyImages;


    [Header("######### CLEAR ALL DATA (EDITOR ONLY) #########")]
    public bool clearData;

    /// <summary>
    /// Static handle set in Awake; if several instances exist, the last one to wake wins.
    /// </summary>
    public static Menus_Script_Handler msh;
    /// <summary>
    /// Local X of levelParent captured in Awake before any shift. playButton offsets the list from
    /// this value, so repeated presses don't accumulate.
    /// </summary>
    public float ScrolViewInitPosX;
    public GameObject vehicleSelection;
    public GameObject garage;
    public GameObject ModeSelectionScreen;
    public GameObject FreeModeScreen;
    public GameObject ChallengeModeScreen;
    public GameObject ModeSelectionScreen_OpenWorld;
    public GameObject rateusdialogue;
    public GameObject liveMenu;
    public GameObject Unlockeverything_button;
    public GameObject city;
    public GameObject ExitRewardDialogue;
    public Text XPText,XPText_garage;
    /// <summary>
    /// Working copy of the saved "XP" value used for display. LateUpdate loads it when the exit
    /// dialog opens, XpCalculateAnim raises it only on screen, and UpdateXpUi reloads it and saves
    /// the real total.
    /// </summary>
    public int xp;
    // Use this for initialization
    void Awake () {
        // Reset to 1 so the WaitForSeconds-based coroutines (loading overlay, XP count-up)
        // advance, since they run on scaled time.
        msh = this;
        Time.timeScale = 1;
        city.SetActive(true);
        // Only the first true store flag applies, e.g. gssStore and titanStore both true gives
        // index 1.
        if(vitalStore)
        {
        currentPrivacyLink = privacyLinks[0];
        privacyButton.GetComponent<Image>().sprite = privacyImages[0];
        }
        else if(gssStore)
        {
            currentPrivacyLink = privacyLinks[1];   
            privacyButton.GetComponent<Image>().sprite = privacyImages[1];
        }
        else if(titanStore)
        {
            currentPrivacyLink = privacyLinks[2];
            privacyButton.GetComponent<Image>().sprite = privacyImages[2];
        }
        else if(whiplashStore)
        {
            currentPrivacyLink = privacyLinks[3];
            privacyButton.GetComponent<Image>().sprite = privacyImages[3];
        }
        else if(tgfStore)
        {
            currentPrivacyLink = privacyLinks[4];
            privacyButton.GetComponent<Image>().sprite = privacyImages[4];
        }
        if(privacyButton.GetComponent<Image>() != null)
        {
            privacyButton.GetComponent<Image>().SetNativeSize();
        }

        // Hides the menu's remove-ads entry and disables the store's remove-ads button when ads
        // were already removed, so the item can't be bought twice.
        if(AdsUtility.areAdsRemoved()) {
            RemoveAdsButton.SetActive(false);
            removeadsButton_Inapp.interactable = false;
        }
		else
			RemoveAdsButton.SetActive(true);
		
            
        
        //Generic level button fetching
        level = new GameObject[levelParent.transform.childCount];
        for(int i = 0; i < level.Length; i++)
        {
            level[i] = levelParent.transform.GetChild(i).gameObject;
        }
        // Must be read before playButton moves levelParent, or the base position would include a
        // previous offset.
        ScrolViewInitPosX = levelParent.GetComponent<RectTransform>().localPosition.x;
        // Disables the double-time and remove-damage purchase buttons if those flags were already
        // saved.
        InAppButtons_Status_Check();
	}

    void OnEnable() {
        // Subscribed in OnEnable and removed in OnDisable, so a disabled or destroyed menu stops
        // receiving sign-in callbacks from the static events.
        GoogleGameCenter.OnSignInSuccessEvent += OnSignInEventSuccess;
        GoogleGameCenter.OnSignInFailEvent += OnSignInEventFail;
    }

    void OnDisable() {
        GoogleGameCenter.OnSignInSuccessEvent -= OnSignInEventSuccess;
        GoogleGameCenter.OnSignInFailEvent -= OnSignInEventFail;
    }
    public void privacyButton_Click()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }

        Application.OpenURL(currentPrivacyLink);

    }
    // Use this for initialization
    void Start ()
    {
        // Plays menu music, starts the banner and loading-overlay coroutine, then picks the first
        // screen. isHomeScreen is checked before isModeScreen, so the home screen wins if both
        // flags are set.
        SoundManager_Script._instance.playMusic_Sound(SoundManager_Script._instance.mmSound);
        StartCoroutine(loadScreenDisplay());
        
        if (GameConstant.isHomeScreen)
        {
            main_menu_screen.SetActive(true);
            liveMenu.SetActive(true);
            city.SetActive(true);

        }
        else if (GameConstant.isModeScreen)
        {
            // ModePref 0 reopens the career list and 1 the free-mode screen. ChallengeModeActive
            // stores -1, so neither branch matches and the challenge pref check is reached.
            if (PlayerPrefs.GetInt(GameConstant.ModePref) == 0)
            {
                level_selection.SetActive(true);
            }
            else if (PlayerPrefs.GetInt(GameConstant.ModePref) == 1)
            {

                FreeModeScreen.SetActive(true);
            }
            else if (PlayerPrefs.GetString(GameConstant.challengeModePref, "no") == "yes")
            {
            ChallengeModeScreen.SetActive(true);
            }
        }
        // A "Yes" here jumps straight to mode selection. The key is still present at this point
        // because showMainMenuAds, which deletes it, runs only after the 2 s loading overlay.
        if (PlayerPrefs.GetString(GameConstant.Going_MainMenuPrefs).Equals("Yes"))
        {
            playButton();
        }
        SoundManager_Script._instance.playMusic_Sound(SoundManager_Script._instance.mmSound);
        // Hands this scene's sliders to the sound manager, then applies the saved volumes, which
        // default to 1 when never saved.
        SoundManager_Script._instance.volumeSilder = volumeSilder_ref;
        SoundManager_Script._instance.musicSilder = musicSilder_ref;
        SoundManager_Script._instance.set_AudioListinerVolume(PlayerPrefs.GetFloat("savedVolume",1));
        SoundManager_Script._instance.set_AudioListinerMusic(PlayerPrefs.GetFloat("savedMusicVolume",1));
	}
    /// <summary>
    /// Clearing the flag means a completed video unlocks one more career level rather than paying
    /// exit XP.
    /// </summary>
    public void showRewardedAd()
    {
        isExitReward = false;
        AdsUtility.showRewardedVideo(this);
        CustomAnalytics.logDesignEvent("RewardedVideoSelectionClicked");

    }
    /// <summary>
    /// Completion of this video goes to RewardExitClame instead of the level unlock.
    /// </summary>
    public void showRewardedAd_Exit()
    {
        isExitReward = true;
        AdsUtility.showRewardedVideo(this);
        
    }

	
	/// <summary>
	/// Called by the ads layer when a video finishes, and dispatches on isExitReward.
	/// </summary>
	public void RewardedVideoComplete()
	{
        if (isExitReward)
        {
            RewardExitClame();
        }
        else
        {
            // Adds one unlocked career level. An unset pref counts as 1, so the first reward makes
            // it 2; a stored 3 becomes 4.
            PlayerPrefs.SetInt(GameConstant.unlockLevelsPref, PlayerPrefs.GetInt(GameConstant.unlockLevelsPref, 1) + 1);
            CustomAnalytics.logDesignEvent("LevelUnlockRewardedAd");
            // Once the count reaches the number of level buttons (e.g. 4 of 4), the unlock-all and
            // rewarded buttons are hidden because there is nothing left to unlock.
            if (PlayerPrefs.GetInt(GameConstant.unlockLevelsPref) >= level.Length)
            {
                unlockAllButton.SetActive(false);
                rewardedAdsButton.SetActive(false);
            }
            levelCheck();
        }
    }
    /// <summary>
    /// Delegates store setup to MyStoreHandler's shared instance.
    /// </summary>
    public void loadStore()
    {
        MyStoreHandler.myStoreInstance.initStore();
    }
	/// <summary>
	/// Manages two prefs: it clears the flag key left at 1 by an earlier call, and if
	/// Going_MainMenuPrefs is "Yes" it deletes that key and sets the flag to 1. The flag is
	/// therefore 1 only after a pass that consumed the "Yes" key, until the next call.
	/// </summary>
	private void showMainMenuAds()
    {
        if(PlayerPrefs.GetInt("ChartBoastPart") == 1)
        {
            PlayerPrefs.SetInt("ChartBoastPart", 0);
        }

        if (PlayerPrefs.GetString(GameConstant.Going_MainMenuPrefs).Equals("Yes"))
        {
            PlayerPrefs.DeleteKey(GameConstant.Going_MainMenuPrefs);
            PlayerPrefs.SetInt("ChartBoastPart", 1);
        }
    }
    /// <summary>
    /// Requests the banner, shows the loading overlay for 2 s of scaled time, hides it, then runs
    /// showMainMenuAds.
    /// </summary>
    IEnumerator loadScreenDisplay() {
		Debug.Log("Banner Call Sent Now Show Ad = Banner");
        AdsUtility.showBanner ();
        loadingScreenObject.SetActive(true);
        yield return new WaitForSeconds(2f);
        loadingScreenObject.SetActive(false);
        showMainMenuAds();
	}
    /// <summary>
    /// Polled every frame for Escape; which branch runs depends on inLevelSelection.
    /// </summary>
    private void LateUpdate()
    {
        if (!inLevelSelection)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                // Opening the dialog reloads xp from the saved total, so the count-up in
                // XpCalculateAnim starts from the real value.
                ExitRewardDialogue.SetActive(true);
                xp = PlayerPrefs.GetInt("XP", 0);
                XPText.text = "   " + xp.ToString();
            }
        }
        else if(Input.GetKeyDown(KeyCode.Escape))
        {
            backButton();
        }
	}

    /// <summary>
    /// Declining the exit reward closes the dialog and shows the exit interstitial.
    /// </summary>
    public void RewardExitDialogueClose()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        ExitRewardDialogue.SetActive(false);
        Debug.Log("Interstitial Call Sent Now Show Ad = AppExit Interstitial");
        AdsUtility.showExitAd();

    }
    /// <summary>
    /// Reached from RewardedVideoComplete when isExitReward is set; it logs the claim and starts
    /// the animated payout.
    /// </summary>
    public void RewardExitClame()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        CustomAnalytics.logDesignEvent("ClaimExitReward");
        StartCoroutine(XpCalculateAnim());
    }
    /// <summary>
    /// Counts up for display only: 10 steps, 0.08 s apart, each adding 200. Starting from 500, the
    /// text shows 2500 after about 0.8 s. After a 0.5 s pause it closes the dialog, opens vehicle
    /// selection and lets UpdateXpUi store the real total.
    /// </summary>
    IEnumerator XpCalculateAnim()
    {
        for (int i = 0; i < 10; i++)
        {
            yield return new WaitForSeconds(0.08f);
            if (SoundManager_Script._instance != null)
            {
                SoundManager_Script._instance.cashAddupSound();
            }
            xp = xp + 200;
            XPText.text = "   " + xp.ToString();
        }
        yield return new WaitForSeconds(0.5f);
        ExitRewardDialogue.SetActive(false);
        VehicleSelection();
        UpdateXpUi();
    }

    /// <summary>
    /// Reloads from PlayerPrefs instead of using the animated xp, so the 2000 reward is added once
    /// to the stored value. The on-screen count-up only matches because it also added 10 × 200.
    /// </summary>
    public void UpdateXpUi()
    {
        xp = PlayerPrefs.GetInt("XP", 0);
        xp = xp + 2000;
        PlayerPrefs.SetInt("XP", xp);
        XPText.text = "   " + xp.ToString();
        // Saved 2500 becomes 4500. The "n0" format adds group separators and no decimals, e.g.
        // "4,500" under an English culture.
        XPText_garage.text = " " + PlayerPrefs.GetInt("XP", 0).ToString("n0");
    }

    /// <summary>
    /// Saving ModePref 0 with the challenge pref "no" makes Start reopen the career list on return
    /// from gameplay.
    /// </summary>
    public void LevelModeActive()
    {
        PlayerPrefs.SetString(GameConstant.challengeModePref, "no");
        PlayerPrefs.SetInt(GameConstant.ModePref, 0);
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        level_selection.SetActive(true);
        CustomAnalytics.logDesignEvent("LevelSelection_Career");
    }
    /// <summary>
    /// Free mode has no level list: it sets the static isFreeMod flag, closes both mode screens and
    /// goes straight to vehicle selection.
    /// </summary>
    public void FreeModeActive()
    {
        PlayerPrefs.SetString(GameConstant.challengeModePref, "no");
        PlayerPrefs.SetInt(GameConstant.ModePref, 1);
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }

        ModeSelectionScreen_OpenWorld.SetActive(false);
        ModeSelectionScreen.SetActive(false);
        GameConstant.isFreeMod = true;       
        VehicleSelection();
        CustomAnalytics.logDesignEvent("LevelSelection_FreeMode");
    }
    /// <summary>
    /// -1 keeps Start's ModePref branches from matching, so the "yes" challenge pref decides the
    /// screen on return.
    /// </summary>
    public void ChallengeModeActive()
    {
        PlayerPrefs.SetInt(GameConstant.ModePref, -1);
        PlayerPrefs.SetString(GameConstant.challengeModePref, "yes");
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        ChallengeModeScreen.SetActive(true);
        CustomAnalytics.logDesignEvent("LevelSelection_ChallegeMode");
    }
    /// <summary>
    /// Only opens the open-world sub-screen; its buttons lead to FreeModeActive or back through
    /// OpenModeBackButton.
    /// </summary>
    public void OpenWorldModeActive()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }

        ModeSelectionScreen_OpenWorld.SetActive(true);
        
    }
    /// <summary>
    /// The four vehicle methods differ only in the VehicleModePref value they save: 0 here, 1 for
    /// plane, 2 for bike, 3 for truck. LoadScene replaces the scene on the next frame, so only the
    /// coroutine's start (banner call, overlay on) takes effect before this object is destroyed.
    /// </summary>
    public void CarMode()
    {
        PlayerPrefs.SetInt(GameConstant.VehicleModePref, 0);
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        StartCoroutine(loadScreenDisplay());
        SceneManager.LoadScene("Level1");
    }
    public void PlaneMode()
    {
        PlayerPrefs.SetInt(GameConstant.VehicleModePref, 1);
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        StartCoroutine(loadScreenDisplay());
        SceneManager.LoadScene("Level1");
    }
    public void BikeMode()
    {
        PlayerPrefs.SetInt(GameConstant.VehicleModePref, 2);
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        StartCoroutine(loadScreenDisplay());
        SceneManager.LoadScene("Level1");
    }
   
    public void TruckMode()
    {
        PlayerPrefs.SetInt(GameConstant.VehicleModePref, 3);
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        StartCoroutine(loadScreenDisplay());
        SceneManager.LoadScene("Level1");
    }

    /// <summary>
    /// Leaves the main menu backdrop for the garage. It is also the end point of the exit-reward
    /// payout and of free mode.
    /// </summary>
    public void VehicleSelection()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        vehicleSelection.SetActive(true);
        main_menu_screen.SetActive(false);
        liveMenu.SetActive(false);
        city.SetActive(false);
        garage.SetActive(true);
        CustomAnalytics.logDesignEvent("VehicleSelection");
    }

    //Menu Buttons 
    public void aboutUsDialoug(bool temp)
    {
        // The about text is copied into the UI on every call, including when temp closes the
        // dialog.
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        aboutUs_Dialoug.SetActive(temp);
        aboutUs_Text_UI.text = aboutUs_text;
        CustomAnalytics.logDesignEvent("AboutUs");
    }
	public void settingsDialoug(bool temp)
    {
		if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        // Shows or hides the settings dialog from temp, and logs the event either way.
        if (temp)
        {
            settings_Dialoug.SetActive(true);
        }
        else if(!temp)
        {
            settings_Dialoug.SetActive(false);
        }
        CustomAnalytics.logDesignEvent("SettingDialog");
	}
    public void rateUSButton()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        // Hides the rating prompt before handing off to the store's rating page.
        CustomAnalytics.logDesignEvent("RateUs");
        rateusdialogue.SetActive(false);
        AdsUtility.openRateApp();

    }
    public void RateUsDialgueActive()
    {
        
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }

        rateusdialogue.SetActive(true);
    }
    public void not_now_rate()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        rateusdialogue.SetActive(false);

    }
    /// <summary>
    /// The negative answer closes the prompt and opens a feedback email to a fixed address instead
    /// of the rating page.
    /// </summary>
    public void dont_like_rate()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        rateusdialogue.SetActive(false);
        AdsUtility.sendFeedbackEmail("support@samplestudio.example");
    }
    /// <summary>
    /// Store panel toggled by the two methods below.
    /// </summary>
    public GameObject Store_Dialoug;
    public void StoreActiveButton()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        Store_Dialoug.SetActive(true);

    }
    public void StoreDeActiveButton()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        Store_Dialoug.SetActive(false);

    }
    public void moreAppsButton()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        CustomAnalytics.logDesignEvent("MoreAppsButton");
        // Opens a fixed store listing page and logs the tap.
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Studio");
    }
    public void visitFacebook()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        // The social links come from inspector fields, so an empty field opens an empty URL.
        Application.OpenURL(fb_Link);
        CustomAnalytics.logDesignEvent("FacebookButton");
    }
    public void visitYoutube()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        Application.OpenURL(youTube_Link);
    }
    public void visitTwitter()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        Application.OpenURL(twitterLink);
    }
    public void visitGooglePlus()
    {
        Application.OpenURL(gPlus_Link);
    }
   
    /// <summary>
    /// Switches from the home screen to mode selection and prepares both level lists before the
    /// player picks a mode.
    /// </summary>
    public void playButton()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        main_menu_screen.SetActive(false);
        liveMenu.SetActive(false);
        city.SetActive(false);
        ModeSelectionScreen.SetActive(true);
        playerPrefUnlockValue = PlayerPrefs.GetInt(GameConstant.unlockLevelsPref, 1);
        // Shifts the list 300 units left for each unlocked level beyond the first, so the newest
        // one is in view. For example, with start X 0 and 4 unlocked, x = 0 - 300 × 3 = -900.
        levelParent.GetComponent<RectTransform>().localPosition = new Vector3(ScrolViewInitPosX - 300 * (playerPrefUnlockValue - 1), 0, 0);
        // Escape now acts as backButton.
        inLevelSelection = true;
        level_selection_initaliztion_Challenge();
        level_selection_initaliztion();
        CustomAnalytics.logDesignEvent("PlayButton_Menu");
	}
    public void changeQuality_Settings(int temp)
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        // Maps the button number to a Unity quality index: 1→1, 2→3, 3→5. Any other value changes
        // nothing but is still logged. Passing false to SetQualityLevel skips the expensive
        // changes.
        switch (temp)
        {
            case 1:
                QualitySettings.SetQualityLevel(1, false);
                QualitySettings.vSyncCount = 0;
                QualitySettings.antiAliasing = 0;
                lowButton.sprite = lowButton_ON;
                mediumButton.sprite = mediumButton_OFF;
                highButton.sprite = highButton_OFF;
                break;
            case 2:
                QualitySettings.SetQualityLevel(3, false);
                QualitySettings.vSyncCount = 0;
                QualitySettings.antiAliasing = 0;
                lowButton.sprite = lowButton_OFF;
                mediumButton.sprite = mediumButton_ON;
                highButton.sprite = highButton_OFF;
                break;
            case 3:
                QualitySettings.SetQualityLevel(5, false);
                QualitySettings.vSyncCount = 0;
                QualitySettings.antiAliasing = 1;
                lowButton.sprite = lowButton_OFF;
                mediumButton.sprite = mediumButton_OFF;
                highButton.sprite = highButton_ON;
                break;
        }
        CustomAnalytics.logDesignEvent("ChangeQuality");
    }

	/***
		Level Selection Screen Stuff
	***/
    public void RestoreButtonClick()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        // Passes this object as the listener, so restored items are handled by the same callbacks
        // as purchases.
        GSSInAppPurchases.restorePurchases(this);
    }
		
	public void level_selection_initaliztion()
    {
		Time.timeScale = 1;
		// The pref is read without a default, so it is 0 when unset. Once the count reaches
		// level.Length, the unlock buttons are hidden and the career-pack purchase is disabled.
		if (PlayerPrefs.GetInt(GameConstant.unlockLevelsPref) >= level.Length)
        {
            unlockAllButton.SetActive(false);
			rewardedAdsButton.SetActive(false);
            careerlevelButton_Inapp.interactable = false;

        }
		// Runs whether or not everything is unlocked, so the lock overlays always match the saved
		// count.
		levelCheck();
    }
    public void level_selection_initaliztion_Challenge()
    {
        Time.timeScale = 1;
        // Read without a default, so it is 0 when unset. The challenge-pack button stays enabled
        // until the stored count reaches the number of challenge buttons.
        if (PlayerPrefs.GetInt(GameConstant.unlockLevel_challengPrefs) >= level_challenge.Length)
        {
            chalengelevelButton_Inapp.interactable = false;
        }
        CustomAnalytics.logDesignEvent("ChallenegeModeSelection");
        levelCheck_Challenge();
    }
    public void levelCheck()
    {

        // The default of 1 keeps the first career level open on a fresh install.
        playerPrefUnlockValue = PlayerPrefs.GetInt(GameConstant.unlockLevelsPref, 1);
        // A count above the array size, e.g. 7 with 5 buttons, is clamped to 5 so the loop below
        // can't index past the end.
        if (playerPrefUnlockValue > level.Length)
        {
            playerPrefUnlockValue = level.Length;
            Debug.Log("if men playerPrefUnlockValue " + playerPrefUnlockValue);
        }
        // Only hides overlays; nothing here re-locks a level, so a lower count doesn't restore
        // overlays that were already hidden.
        for (int i = 0; i < playerPrefUnlockValue; i++)
        {
            level[i].transform.GetChild(0).gameObject.SetActive(false);
        }
        // Five or more unlocked career levels open the challenge entry: its Button becomes
        // interactable and its first two children are hidden.
        if (playerPrefUnlockValue >= 5)
        {
            levelChalange_Parent.GetComponent<Button>().interactable = true;
            levelChalange_Parent.transform.GetChild(0).gameObject.SetActive(false);
            levelChalange_Parent.transform.GetChild(1).gameObject.SetActive(false);
        }
    }
    public void levelCheck_Challenge()
    {
        // Challenge levels default to 1 unlocked, as career levels and the gameplay's challenge
        // progress do.
        playerPrefUnlockValue_challenge = PlayerPrefs.GetInt(GameConstant.unlockLevel_challengPrefs, 1);
        // The challenge purchase stores exactly level_challenge.Length, so that case unlocks every
        // entry without clamping.
        if (playerPrefUnlockValue_challenge > level_challenge.Length)
        {
            playerPrefUnlockValue_challenge = level_challenge.Length;
            Debug.Log("if men playerPrefUnlockValue_challenge " + playerPrefUnlockValue_challenge);
        }
        for (int i = 0; i < playerPrefUnlockValue_challenge; i++)
        {
            // Both the Button and the overlay are switched, since PlayLevel_challenge has no lock
            // check of its own.
            level_challenge[i].GetComponent<Button>().interactable = true;
            level_challenge[i].transform.GetChild(0).gameObject.SetActive(false);
        }
     
        
    }
    /// <summary>
    /// levelNumber is 1-based (level 1 reads level[0]). A visible lock overlay means locked, and
    /// then the tap does nothing at all.
    /// </summary>
    public void PlayLevel(int levelNumber)
    {
        if (!level[levelNumber - 1].transform.GetChild(0).gameObject.activeSelf)
        {
            if (SoundManager_Script._instance != null)
            {
                SoundManager_Script._instance.buttonClickSound();
            }
            loadingScreenObject.SetActive(true);
            // Saves the chosen level for the gameplay scene, then shows an interstitial before
            // loading.
            PlayerPrefs.SetInt(GameConstant.currentLevelpref, levelNumber);
            AdsUtility.showAd();
            SceneManager.LoadScene("Level1");
        }
    }
    public void PlayLevel_challenge(int levelNumber)
    {
        // Unlike PlayLevel, nothing is checked here; whether a locked entry can start depends only
        // on its Button's interactable state.
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        loadingScreenObject.SetActive(true);
        PlayerPrefs.SetInt(GameConstant.challenge_currentLevelPref, levelNumber);
        SceneManager.LoadScene("Level1");
    }
    /**
	 	Back buttons for normal level selection screen and button level selection screen both
	***/
	public void backButton()
    {
		// Returns to the home screen. Clearing inLevelSelection makes Escape open the exit dialog
		// again, and showMainMenuAds runs once more to consume any pending Going_MainMenuPrefs
		// key.
		if (SoundManager_Script._instance != null) {
            SoundManager_Script._instance.buttonClickSound();
        }
		main_menu_screen.SetActive(true);
        liveMenu.SetActive(true);
        city.SetActive(true);
        ModeSelectionScreen.SetActive(false);
		inLevelSelection = false;
        showMainMenuAds();
	}

    public void ModeBackButton()
    {
        if (SoundManager_Script._instance != null) {
            SoundManager_Script._instance.buttonClickSound();
        }
        // Closes the career, free and challenge lists and returns to mode selection.
        // inLevelSelection stays true, so the next Escape goes back to the home screen.
        level_selection.SetActive(false);
        ModeSelectionScreen.SetActive(true);
        FreeModeScreen.SetActive(false);
        ChallengeModeScreen.SetActive(false);
        inLevelSelection = true;
	}
    public void OpenModeBackButton()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        // Same return as ModeBackButton, but also closes the open-world sub-screen.
        ModeSelectionScreen.SetActive(true);
        ModeSelectionScreen_OpenWorld.SetActive(false);
        FreeModeScreen.SetActive(false);
        ChallengeModeScreen.SetActive(false);
        inLevelSelection = true;
    }


    /**
		In app purchases
	**/
    
	
    public void unlockAllLevelsButtonPressed()
    {
        // Purchase buttons map to SKU indexes that PurchaseSuccessful handles: 0 remove ads, 1
        // career levels, 2 challenge levels, 3 everything, 9 remove damage, 10 double time. SKUS
        // therefore needs at least 11 entries.
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        handlerIAPItem(GSSInAppPurchases.instance.SKUS[1].ID);
    }

    public void RemoveAdsButtonPressed()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        handlerIAPItem(GSSInAppPurchases.instance.SKUS[0].ID);
    }
    public void UnlockChalangeLevelsButtonPressed()
    {
        if (SoundManager_Script._instance != null)
        {
        SoundManager_Script._instance.buttonClickSound();
        }      
            handlerIAPItem(GSSInAppPurchases.instance.SKUS[2].ID);

        }

    public void UnlockAllButtonPressed()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        handlerIAPItem(GSSInAppPurchases.instance.SKUS[3].ID);
    }
    public void RemoveDamageClick()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        handlerIAPItem(GSSInAppPurchases.instance.SKUS[9].ID);
    }
    public void DoubleTimeClicked()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        handlerIAPItem(GSSInAppPurchases.instance.SKUS[10].ID);
    }
    public void handlerIAPItem(String id)
    {
        // Every purchase goes through here with this object as the listener for the result
        // callbacks.
        GSSInAppPurchases.PurchaseItem(id, this);
    }
	
//Google Play Services...
	
    public void ShowAchievment() {
        // When not signed in, this starts sign-in. The success event calls OnSignInEventSuccess,
        // which re-enters this method while signed in and shows achievements, so the click sound
        // plays twice.
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        CustomAnalytics.logDesignEvent("achievement button clicked");
        if (GoogleGameCenter.isSignedIn())
        {
            GoogleGameCenter.showAcievements();
        }
        else
            GoogleGameCenter.beginSignIn();
    }

    public void OnSignInEventSuccess() {
        ShowAchievment();

    }

    public void OnSignInEventFail() {
        // A failed sign-in is only logged; the achievements screen is not shown.
        Debug.Log("Unable to SignIn Google Game Center:");
    }



    #region IAPManager implemented methods

    /// <summary>
    /// Only logs, and only for SKUs 0 to 3. Other ids and all UI state are left unchanged.
    /// </summary>
    public void PurchaseFailed(String Id)
    {
        if (GSSInAppPurchases.instance.SKUS[0].ID.Equals(Id))
        {
            Debug.Log("######################## Remove Ads InApp Canceled ###########################");
        }
        if (GSSInAppPurchases.instance.SKUS[1].ID.Equals(Id))
        {
            Debug.Log("######################## Unlock All(Levels) InApp Canceled ###########################");
        }
        if (GSSInAppPurchases.instance.SKUS[2].ID.Equals(Id))
        {
            Debug.Log("######################## Unlock All(challange Levels) InApp Canceled ###########################");
        }
        if (GSSInAppPurchases.instance.SKUS[3].ID.Equals(Id))
        {
            Debug.Log("######################## Unlock All(Everything) InApp Canceled ###########################");
        }
    }

    public void PurchaseSuccessful(string Id)
    {
        
        // The checks are independent ifs rather than else-ifs. An id matching one SKU triggers
        // only that block, assuming the SKU ids differ.
        if (Id.Equals(GSSInAppPurchases.instance.SKUS[0].ID))
        {
            // The "Ads Unlocked" flag is saved alongside AdsUtility.removeAds, and the menu and
            // store buttons are disabled at once.
            PlayerPrefs.SetInt ("Ads Unlocked", 1);
            AdsUtility.removeAds ();
            RemoveAdsButton.SetActive(false);
            removeadsButton_Inapp.interactable = false;

        }
        if (Id.Equals(GSSInAppPurchases.instance.SKUS[1].ID))
        {
            // Setting the count to level.Length and re-running the initializer hides every career
            // lock overlay and the career unlock buttons.
            PlayerPrefs.SetInt(GameConstant.unlockLevelsPref, level.Length);
            level_selection_initaliztion();

        }
        if (Id.Equals(GSSInAppPurchases.instance.SKUS[2].ID))
        {
            PlayerPrefs.SetInt(GameConstant.unlockLevel_challengPrefs, level_challenge.Length);
            level_selection_initaliztion_Challenge();
        }
        if (Id.Equals(GSSInAppPurchases.instance.SKUS[3].ID))
        {
            // The everything pack repeats the career, challenge and remove-ads unlocks and also
            // sets the double-time and remove-damage flags.
            Unlockeverything_button.SetActive(false);
            PlayerPrefs.SetInt(GameConstant.unlockLevelsPref, level.Length);
            level_selection_initaliztion();
            PlayerPrefs.SetInt(GameConstant.unlockLevel_challengPrefs, level_challenge.Length);
            level_selection_initaliztion_Challenge();
            //Remove Ads
            PlayerPrefs.SetInt ("Ads Unlocked", 1);
            AdsUtility.removeAds ();
            RemoveAdsButton.SetActive(false);
            //unlockCars
            gameObject.GetComponent<VehicleSelection>().UnlockAllTruckMech();
            gameObject.GetComponent<VehicleSelection>().UnlockAllBikeMech();
            gameObject.GetComponent<VehicleSelection>().UnlockAllPlaneMech();
            gameObject.GetComponent<VehicleSelection>().UnlockAllCarMech();
            PlayerPrefs.SetInt("DoubleTime", 1);
            PlayerPrefs.SetInt("RemoveDamage", 1);

        }
        if (Id.Equals(GSSInAppPurchases.instance.SKUS[9].ID))
        {
            // Saves only the flag; the matching store button is disabled on the next
            // InAppButtons_Status_Check, which runs in Awake.
            PlayerPrefs.SetInt("RemoveDamage", 1);
            CustomAnalytics.logDesignEvent("remove damage in Store ");
        }
        if (Id.Equals(GSSInAppPurchases.instance.SKUS[10].ID))
        {
            PlayerPrefs.SetInt("DoubleTime", 1);
            CustomAnalytics.logDesignEvent("double time in Store ");
        }
    }
    /// <summary>
    /// Store-panel purchase buttons. They are disabled one by one as their items are owned: remove
    /// ads in Awake and PurchaseSuccessful, the level packs in the level initializers, double time
    /// and remove damage below.
    /// </summary>
    public Button removeadsButton_Inapp, careerlevelButton_Inapp, chalengelevelButton_Inapp, everythingButton_Inapp,removedamageButton_Inapp,doubletimeButton_Inapp;
    public void InAppButtons_Status_Check()
    {
        // Unset flags read as 0, so these buttons stay enabled until a purchase stores 1.
        if (PlayerPrefs.GetInt("DoubleTime") == 1)
        {
            doubletimeButton_Inapp.interactable = false;
        }
        if (PlayerPrefs.GetInt("RemoveDamage") == 1)
        {
            removedamageButton_Inapp.interactable = false;
        }


    }
    #endregion IAPManager implemented methods

}
