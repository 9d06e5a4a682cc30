/*
 * Runs one gameplay scene from start to finish. Awake reads the saved mode from PlayerPrefs,
 * activates the chosen career or challenge level (or the free-mode data), applies saved vehicle
 * textures and purchase flags, then shows a loading screen followed by either the objective dialog
 * or the level's cut scene. UI buttons call the public methods here to switch controls, cameras,
 * maps and lighting, while LateUpdate polls test flags and the back key and drains plane fuel,
 * which leads to a rewarded-video offer or to failure. Completion and failure share one guard
 * flag. Each slows time to near zero, shows an interstitial and updates the unlock and XP prefs,
 * and purchase callbacks write unlock prefs and reload the main menu.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Stores;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;
using UnityStandardAssets.Effects;
using UnityStandardAssets.ImageEffects;
using UnityStandardAssets.Utility;
using UnityStandardAssets.Vehicles.Aeroplane;
using Random = UnityEngine.Random;

/// <summary>
/// Registers itself as the listener for both rewarded-video and purchase calls: RewardedAd passes
/// this to AdsUtility.showRewardedVideo, and handlerIAPItem passes this to the purchase call, so
/// the ad and purchase utilities report back to this instance.
/// </summary>
public class Gameplay_Script_Handler : MonoBehaviour, IGSSInAppPurchases, RewardedVideoListenrer
{
    /// <summary>
    /// Filled by the initializeObjective_Text overloads and hidden by Ok_dailoug_pressed.
    /// </summary>
    [Header("### Objective Screen ###")] public GameObject objective_dailoug;

    public Text objectives;
    /// <summary>
    /// Set by the primary-objective overload only; when it is true, Ok_dailoug_pressed hides the
    /// gameplay buttons for 2 seconds after the dialog closes.
    /// </summary>
    public bool showingPrimaryObjectives;

    /// <summary>
    /// The three button groups are always hidden and shown together by hide_all_game_play_buttons
    /// and show_all_game_play_buttons.
    /// </summary>
    [Header("### Assign Gameplay Button ###")]
    //      **** Gameplay Button **** 
    public GameObject gp_1, gp_2, gp_3;

    [Header("### Loading Screen ###")] public GameObject loadingScreenObject;

    [Header("### Level Paused Dialoug ###")]
    //        *** Level Paused Dialoug **** 
    public GameObject pause_dailoug;

    [Header("### Level Failed Dialoug ###")]
    //        *** Level Fail Dialoug ***
    public GameObject level_fail;

    [Header("### Level Complete Dialoug ###")]
    //       *** Level Complete Dialoug ***
    public GameObject level_complete;

    [Header("### InApp_Fail Dialoug  ###")]
    //       *** InApp_Fail Dialoug ***
    public GameObject inappDialogue_fail;

    [Header("### InApp_Complete Dialoug  ###")]
    //       *** InApp_Complete Dialoug ***
    public GameObject inappDialogue_complete;

    /// <summary>
    /// In career mode Awake rebuilds this array from the children of totalLevels_Parent in
    /// hierarchy order. Level numbers index it directly, so level 1 is child 1 and child 0 is never
    /// chosen by a level number.
    /// </summary>
    [Header("### Total Levels in Scene ###")]
    [Header("-- No need to assign levels here automatically assigned on runtime --")]
    //      *** Levels in the Scene ***
    [SerializeField] public GameObject[] totalLevels;

    public GameObject totalLevels_Parent;
    /// <summary>
    /// Indexed directly by the challenge level number, just like totalLevels.
    /// </summary>
    public GameObject[] challengeLevels;

    /// <summary>
    /// Whichever of level_fail_dailoug and level_complete_dailoug runs first sets this flag, and
    /// after that neither one runs its body again in this scene.
    /// </summary>
    [Header("### Other Gameplay Variables ###")]
    //       *** Other Gameplay Variables ***
    public bool level_complete_or_fail_event;

    /// <summary>
    /// displayAdsOnce limits showAds to one interstitial per scene load. LateUpdate polls the two
    /// test flags, clears them and then opens the matching dialog, so setting either one from
    /// outside fires that dialog once.
    /// </summary>
    public bool displayAdsOnce, level_complete_test, level_fail_test;
    /// <summary>
    /// isPlane becomes true when the plane countdown ends and turns on fuel drain in LateUpdate.
    /// isFuelFiller latches the fuel-empty step so its coroutine starts only once per empty tank.
    /// </summary>
    public bool isBoxPicked, isPlane, isRewardedVideo, isPlanFuelReward, istimeFiller, isFuelFiller;
    /// <summary>
    /// mayDaySound and isFuelEnd latch so the mayday and out-of-fuel sounds each play only once,
    /// even after a refuel.
    /// </summary>
    public bool isNight, isRain, isFuelEnd, mayDaySound, isPlaneCrashed, isPlaneTimer;
    /// <summary>
    /// once_car and once_plane record that the single rewarded respawn has been used. After that, a
    /// second empty tank goes to the purchase fail dialog instead of another video offer.
    /// </summary>
    public bool isDoubleReward, isRemoveDamage, isDoubleTime, once_car, once_plane;
    public GameObject rate_us_dialoug;
    /// <summary>
    /// selectedLevel_Prefs and challengeselectedLevel_Prefs are 1-based level numbers read from
    /// PlayerPrefs. The unlocked counts feed InAppButtons_Check.
    /// </summary>
    public int selectedLevel_Prefs, unlockedLevel_Prefs, challengeselectedLevel_Prefs, unlockedLevel_Prefs_challenge;

    public GameObject parkingFiller;
    /// <summary>
    /// Awake assigns the static instance, so the most recently awakened handler is the one other
    /// scripts reach through gsh.
    /// </summary>
    public static Gameplay_Script_Handler gsh;

    public Sprite parkingMap;
    public GameObject RccCanvas;
    public GameObject planeControls, rccControls, forkLifterControls, bikeControls;

    public GameObject steeringButton, tiltButton, arrowButton;

    public GameObject planeMap, groundMap;
    public GameObject timeBar;

    // Forklifter things
    public Toggle ForklifterActiveButton;

    // Game Starting
    public GameObject countDown, countDownText, countDown_car;
    public GameObject planeHealthButton, planeHealthsheet;
    /// <summary>
    /// Its isKinematic is cleared by PlaneHealthTutorial, which lets the plane move once the health
    /// sheet is dismissed.
    /// </summary>
    public Rigidbody plane;

    //FreeMode
    public GameObject FreeModeData;

    //Challenge Mode
    public GameObject ChallengeModeData;

    //Plane Camera Things
    public GameObject boostImage, boostButton;
    /// <summary>
    /// The first grandchild of this camera holds the AudioListener and the radial blur that pause,
    /// fail, XP and boost switch on and off.
    /// </summary>
    public AutoCam planecam;
    public Toggle planeCamButton;

    public GameObject planealtitudeBar, planespeedBar;
    public AeroplaneController planecontroler;

    public int checkPointCounter; 

    //checkpoint text//
    public Text Xptext;

    //Environment things
    public GameObject waterMaterial;

    public Material daySkybox;

    /// <summary>
    /// buildingsMat swaps between dayBuildings and nightBuildings in DayScene and NightScene.
    /// </summary>
    public Material nightSkybox, buildingsMat;
    public GameObject directionallight_day, directionallight_night, pointslights;
    public Color daycolor, nightcolor;

    //Build things
    public Texture dayBuildings, nightBuildings;

    /// <summary>
    /// Indexed by GameConstant.Plane_Texture_no in Awake. The car, bike and truck arrays below are
    /// likewise picked by their GameConstant numbers.
    /// </summary>
    public Texture[] planeTexture;

    public Material planeMaterial;
    /// <summary>
    /// Two entries: entry 0 is used when vehicle_no is 0 and entry 1 when vehicle_no is 2.
    /// </summary>
    public Texture[] car1Texture;
    public Material car1Material;
    /// <summary>
    /// Two entries: entry 0 is used when vehicle_no is 1 and entry 1 when vehicle_no is 3.
    /// </summary>
    public Texture[] car2Texture;
    public Material car2Material;
    public Texture[] bikeTexture;
    public Material bikeMaterial;
    public Texture[] truckTexture;
    public Material truckMaterial;
    /// <summary>
    /// The fill of its first child Image is set to 0.7 on a car respawn, and the whole bar is
    /// hidden once RemoveDamage has been bought.
    /// </summary>
    public GameObject healthBar;

    //Video Rewards dialogue
    public GameObject RewardedVideoDialogue;

    /// <summary>
    /// The plane's reward offer. timerFiller_plane_sprite reaching 1 while the tank is empty fails
    /// the level in LateUpdate.
    /// </summary>
    public GameObject RewardedVideoDialogue_Plane;

    //Reward VideosPlane
    public Image timerFiller_sprite, timerFiller_plane_sprite;

    //Simulator and Fun mode switch button
    public GameObject FunButton, SemulatorButton;

    //Environments Objects
    public GameObject environment, DriverCatgory;

    //Plane Gas
    public Image GasFiller;

    /// <summary>
    /// FuelPlane stays off in free mode. In career mode it appears 30 seconds after takeoff.
    /// </summary>
    public GameObject FuelPlane;

    //AchiecevementsManager script
    public string achievment;

    //FuelHelp GameObject;
    public GameObject fuelWarning, fuelHelp;
    /// <summary>
    /// Time limit in seconds per timed career level, offset by one: level 6 reads timeAllow[5].
    /// </summary>
    public int[] timeAllow;
    public AudioSource rainsound;
    public Text gotrings, totalrings;
    public int xp;
    public bl_MiniMap bl_MiniMaphandler;
    public Button watchVideo_reward;

    [Header("### InApps Buttons  ###")]
    public Button unlockeverythingButton;

    /// <summary>
    /// Made non-interactable by InAppButtons_Check when the matching purchase pref is already set.
    /// </summary>
    public Button unlocklevelsButton, removeDamageButton, doubletimeButton;

    /// <summary>
    /// Subscribes to the sign-in results. OnDisable removes the same handlers, so a disabled or
    /// destroyed handler is no longer called.
    /// </summary>
    private void OnEnable()
    {
        GoogleGameCenter.OnSignInSuccessEvent += OnSignInEventSuccess;
        GoogleGameCenter.OnSignInFailEvent += OnSignInEventFail;
    }

    private void OnDisable()
    {
        GoogleGameCenter.OnSignInSuccessEvent -= OnSignInEventSuccess;
        GoogleGameCenter.OnSignInFailEvent -= OnSignInEventFail;
    }

    /// <summary>
    /// Passes this as the listener, so completion arrives in RewardedVideoComplete.
    /// </summary>
    public void RewardedAd()
    {
        AdsUtility.showRewardedVideo(this);
    }

    /// <summary>
    /// The branch is picked by the level flags. counting marks a career plane level with
    /// isPlaneLevel, and WatchVideoClicked_DoubleReward clears both flags and sets isDoubleReward,
    /// so that path awards XP only. The vehicle and plane branches clear both flags before
    /// respawning, so a later completion on the same level cannot respawn again.
    /// </summary>
    public void RewardedVideoComplete()
    {
        // Restores normal speed, because the fail path may already have set a near-zero scale and
        // the 0.7-second countdown waits run in scaled time.
        Time.timeScale = 1;
        if (totalLevels[selectedLevel_Prefs].GetComponent<LevelViewModel_Handler>().isVehicleLevel)
        {
            once_car = true;
            isRewardedVideo = true;
            istimeFiller = false;
            totalLevels[selectedLevel_Prefs].GetComponent<LevelViewModel_Handler>().isPlaneLevel = false;
            totalLevels[selectedLevel_Prefs].GetComponent<LevelViewModel_Handler>().isVehicleLevel = false;
            isDoubleReward = false;
            StartCoroutine(RespawnAfterReward_Car());
        }
        else if (totalLevels[selectedLevel_Prefs].GetComponent<LevelViewModel_Handler>().isPlaneLevel)
        {
            isPlaneTimer = false;
            once_plane = true;
            totalLevels[selectedLevel_Prefs].GetComponent<LevelViewModel_Handler>().isPlaneLevel = false;
            totalLevels[selectedLevel_Prefs].GetComponent<LevelViewModel_Handler>().isVehicleLevel = false;
            isDoubleReward = false;
            StartCoroutine(RespawnAfterReward_Plane());
        }
        else if (isDoubleReward)
        {
            XpCalculate();
        }
    }

    /// <summary>
    /// Used on the reward dialog. It stops every coroutine on each HitCountTriger in the scene
    /// before the car ad starts; plane levels go straight to the ad.
    /// </summary>
    public void WatchVideoClicked()
    {
        isDoubleReward = false;
        if (totalLevels[selectedLevel_Prefs].GetComponent<LevelViewModel_Handler>().isVehicleLevel)
        {
            HitCountTriger[] ss = FindObjectsOfType<HitCountTriger>();
            foreach (HitCountTriger s in ss)
            {
                s.StopAllCoroutines();
            }
            Debug.Log("watch video car ......");
            gsh.RewardedAd();
        }
        else if (totalLevels[selectedLevel_Prefs].GetComponent<LevelViewModel_Handler>().isPlaneLevel)
        {
            Debug.Log("watch video plane ......");
            gsh.RewardedAd();
        }
    }

    /// <summary>
    /// Clearing both level flags sends the later RewardedVideoComplete to the XP branch instead of
    /// a respawn.
    /// </summary>
    public void WatchVideoClicked_DoubleReward()
    {
        totalLevels[selectedLevel_Prefs].GetComponent<LevelViewModel_Handler>().isPlaneLevel = false;
        totalLevels[selectedLevel_Prefs].GetComponent<LevelViewModel_Handler>().isVehicleLevel = false;
        isDoubleReward = true;
        Debug.Log("watch video double reward ......");
        RewardedAd();
    }

    /// <summary>
    /// Declining the offer fails the level. timeScale is set to 1 first so the 1-second wait inside
    /// the fail path runs at normal speed before time is slowed.
    /// </summary>
    public void CrossButton()
    {
        Time.timeScale = 1;
        level_fail_dailoug();
        if (totalLevels[selectedLevel_Prefs].GetComponent<LevelViewModel_Handler>().isVehicleLevel)
        {
            RewardedVideoDialogue.SetActive(false);
            isRewardedVideo = true;
            istimeFiller = false;
        }
        else if (totalLevels[selectedLevel_Prefs].GetComponent<LevelViewModel_Handler>().isPlaneLevel)
        {
            RewardedVideoDialogue_Plane.SetActive(false);
            timerFiller_plane_sprite.fillAmount = 0;
            // With the timer filler emptied and isPlaneTimer set, the plane cannot be offered a
            // reward again this attempt.
            isPlaneTimer = true;
        }
        totalLevels[selectedLevel_Prefs].GetComponent<LevelViewModel_Handler>().isPlaneLevel = false;
        totalLevels[selectedLevel_Prefs].GetComponent<LevelViewModel_Handler>().isVehicleLevel = false;
        isDoubleReward = false;
    }

    /// <summary>
    /// The first empty tank (once_plane false) hides the plane controls, freezes the plane through
    /// isKinematic and offers the video. After a reward has been used, it waits 1.5 seconds, then
    /// freezes the plane and shows the purchase fail dialog. The zero wait only gives the first
    /// branch a yield.
    /// </summary>
    IEnumerator PlaneFuelEndCounter()
    {
        if (!once_plane)
        {
            PlaneControlsDeActive();
            RewardedVideoDialogue_Plane.SetActive(true);
            planecontroler.gameObject.GetComponent<Rigidbody>().isKinematic = true;
            yield return new WaitForSeconds(0);
        }
        else
        {
            yield return new WaitForSeconds(1.5f);
            planecontroler.gameObject.GetComponent<Rigidbody>().isKinematic = true;
            inappDialogue_fail.SetActive(true);
        }
    }

    /// <summary>
    /// Shows three countdown children for 0.7 seconds each, 2.1 seconds in all. It then resets the
    /// car, sets health to 0.7 of full, adds 60 seconds to the timer and gives back the driving
    /// controls.
    /// </summary>
    IEnumerator RespawnAfterReward_Car()
    {
        RewardedVideoDialogue.SetActive(false);
        countDown_car.SetActive(true);
        if (SoundManager_Script._instance != null)
            SoundManager_Script._instance.CountDownEffect();
        countDown_car.transform.GetChild(0).gameObject.SetActive(true);
        yield return new WaitForSeconds(0.7f);
        countDown_car.transform.GetChild(0).gameObject.SetActive(false);
        countDown_car.transform.GetChild(1).gameObject.SetActive(true);
        yield return new WaitForSeconds(0.7f);
        countDown_car.transform.GetChild(1).gameObject.SetActive(false);
        countDown_car.transform.GetChild(2).gameObject.SetActive(true);
        yield return new WaitForSeconds(0.7f);
        countDown_car.transform.GetChild(2).gameObject.SetActive(false);
        countDown_car.SetActive(false);
        // ResetCarButton also plays the button click sound, so that sound plays here as well.
        ResetCarButton();
        healthBar.transform.GetChild(0).GetComponent<Image>().fillAmount = 0.7f;
        timeBar.transform.GetChild(0).GetComponent<TimeScript>().TimerVal += 60;
        // Stopping the animation leaves the health bar in a steady state after the respawn.
        healthBar.GetComponent<Animation>().enabled = false;
        RccControlsActive();
        timeBar.SetActive(true);
    }

    /// <summary>
    /// Refuels to half a tank. Clearing isFuelFiller re-arms the empty-tank check in LateUpdate. At
    /// the drain rate of 0.004 per second, 0.5 lasts 125 seconds. isFuelEnd and mayDaySound stay
    /// set, so the warnings do not play again.
    /// </summary>
    IEnumerator RespawnAfterReward_Plane()
    {
        GasFiller.fillAmount = 0.5f;
        isFuelFiller = false;
        timerFiller_plane_sprite.fillAmount = 0;
        RewardedVideoDialogue_Plane.SetActive(false);
        if (SoundManager_Script._instance != null)
            SoundManager_Script._instance.CountDownEffect();
        countDown_car.SetActive(true);
        countDown_car.transform.GetChild(0).gameObject.SetActive(true);
        yield return new WaitForSeconds(0.7f);
        countDown_car.transform.GetChild(0).gameObject.SetActive(false);
        countDown_car.transform.GetChild(1).gameObject.SetActive(true);
        yield return new WaitForSeconds(0.7f);
        countDown_car.transform.GetChild(1).gameObject.SetActive(false);
        countDown_car.transform.GetChild(2).gameObject.SetActive(true);
        yield return new WaitForSeconds(0.7f);
        countDown_car.transform.GetChild(2).gameObject.SetActive(false);
        countDown_car.SetActive(false);
        // The plane was frozen by PlaneFuelEndCounter and is released only after the countdown
        // ends.
        planecontroler.gameObject.GetComponent<Rigidbody>().isKinematic = false;
        timeBar.transform.GetChild(0).GetComponent<TimeScript>().TimerVal += 120;
        // Goes through Activating_Controls, which waits until isPlane is true. isPlane is still
        // true here, so the controls return at once.
        PlaneControlsActive();
        countDown_car.SetActive(false);
    }

    /// <summary>
    /// Mode 0 is career and mode 1 is free. The challenge string pref is checked only when ModePref
    /// is neither. A career or challenge level is activated only when its number is within the
    /// array length. The loading coroutine then decides between objectives and cut scene.
    /// </summary>
    void Awake()
    {
        environment.SetActive(true);
        gsh = this;

        if (PlayerPrefs.GetInt(GameConstant.ModePref, 0) == 0)
        {
            totalLevels_Parent.SetActive(true);
            selectedLevel_Prefs = PlayerPrefs.GetInt(GameConstant.currentLevelpref, 1);
            totalLevels = new GameObject[totalLevels_Parent.transform.childCount];
            for (int i = 0; i < totalLevels_Parent.transform.childCount; i++)
            {
                totalLevels[i] = totalLevels_Parent.transform.GetChild(i).gameObject;
            }
            unlockedLevel_Prefs = PlayerPrefs.GetInt(GameConstant.unlockLevelsPref, 1);
            if (selectedLevel_Prefs <= totalLevels.Length)
            {
                loadNextLevel(selectedLevel_Prefs);
            }
            StartCoroutine(loadScreenDisplay());
            CustomAnalytics.logLevelStarted("CareerMode", "Level", "" + selectedLevel_Prefs);
        }
        else if (PlayerPrefs.GetInt(GameConstant.ModePref, 0) == 1)
        {
            FreeModeData.SetActive(true);
            CustomAnalytics.logDesignEvent("Free Mode Started ");
            StartCoroutine(loadScreenFreeMode());
        }
        else if (PlayerPrefs.GetString(GameConstant.challengeModePref, "no") == "yes")
        {
            ChallengeModeData.SetActive(true);
            challengeselectedLevel_Prefs =
                PlayerPrefs.GetInt(GameConstant.challenge_currentLevelPref, 1);
            Debug.Log(challengeselectedLevel_Prefs);
            unlockedLevel_Prefs_challenge =
                PlayerPrefs.GetInt(GameConstant.unlockLevel_challengPrefs, 1);
            if (challengeselectedLevel_Prefs <= challengeLevels.Length)
            {
                loadNextLevel_challenge(challengeselectedLevel_Prefs);
            }
            StartCoroutine(loadScreenChallengeMode());
            CustomAnalytics.logLevelStarted("ChallengeMode", "Level", "" + challengeselectedLevel_Prefs);
        }

        // Random.Range with int arguments excludes the maximum, so number is 0 or 1 and each
        // gameplay track is equally likely.
        int number = Random.Range(0, 2);
        if (SoundManager_Script._instance != null)
        {
            if (number == 0)
                SoundManager_Script._instance.playMusic_Sound(SoundManager_Script._instance.gpSound);
            else if (number == 1)
                SoundManager_Script._instance.playMusic_Sound(SoundManager_Script._instance.gpSound_2);
            SoundManager_Script._instance.transform.GetChild(0).GetComponent<AudioSource>().volume = 0.5f;
        }
        // Read again in every mode, so free and challenge mode also carry the career level number.
        // The methods that index totalLevels use it.
        selectedLevel_Prefs = PlayerPrefs.GetInt(GameConstant.currentLevelpref, 1);
        Debug.Log("Hide Banner and Log Screen Event Call Sent");
        Time.timeScale = 1;
        // Marks the pref flag as set for the gameplay scene; next_button_pressed sets it back to 0
        // before returning to the menu.
        PlayerPrefs.SetInt("ChartBoastPart", 1);
       
       // Maps vehicle_no to a car material: 0 to car1Texture[0], 2 to car1Texture[1], 1 to
       // car2Texture[0], 3 to car2Texture[1]. Any other value leaves both car materials as they
       // were.
       if(GameConstant.vehicle_no==0){
           SetTextureCar1 (car1Texture [0]);
     
       }else if(GameConstant.vehicle_no==2){
       SetTextureCar1 (car1Texture [1]);
       }else if(GameConstant.vehicle_no==1){
       SetTextureCar2 (car2Texture [0]);
       }else if(GameConstant.vehicle_no==3){
        SetTextureCar2 (car2Texture [1]);
       }
            // These set mainTexture on shared Material objects, so every renderer using that
            // material changes together.
            SetTexturePlane(planeTexture[GameConstant.Plane_Texture_no]);
            SetTextureBike(bikeTexture[GameConstant.Bike_Texture_no]);
            SetTextureTruck (truckTexture [GameConstant.Truck_Texture_no]);
       
        // A missing pref reads as 0, so an unpurchased item gives false.
        isRemoveDamage = PlayerPrefs.GetInt("RemoveDamage") == 1;
        isDoubleTime = PlayerPrefs.GetInt("DoubleTime") == 1;
        // Relies on the unlocked counts loaded above. In free mode they keep their serialized
        // values.
        InAppButtons_Check();
    }

    /// <summary>
    /// The index equals the level number, so level 1 activates totalLevels[1].
    /// </summary>
    void loadNextLevel(int levelNumber)
    {
        totalLevels[levelNumber].SetActive(true);
    }

    void loadNextLevel_challenge(int levelNumber)
    {
        challengeLevels[levelNumber].SetActive(true);
    }

    /// <summary>
    /// After a 2-second loading screen, either shows the objectives or starts the level's cut-scene
    /// coroutine. This handler starts that coroutine, so it runs on this MonoBehaviour rather than
    /// on the level.
    /// </summary>
    IEnumerator loadScreenChallengeMode()
    {
        loadingScreenObject.SetActive(true);
        yield return new WaitForSeconds(2f);
        loadingScreenObject.SetActive(false);
        if (challengeLevels[challengeselectedLevel_Prefs].GetComponent<ChalangeModehandler>().containsCutScene == false)
        {
            showPrimaryObjectives();
        }
        else
        {
            StartCoroutine(challengeLevels[challengeselectedLevel_Prefs].GetComponent<ChalangeModehandler>()
                .cutSceneInitilized());
        }
    }

    /// <summary>
    /// Free mode has no cut scene, so the objectives follow the 2-second loading screen directly.
    /// </summary>
    IEnumerator loadScreenFreeMode()
    {
        loadingScreenObject.SetActive(true);
        yield return new WaitForSeconds(2f);
        loadingScreenObject.SetActive(false);
        showPrimaryObjectives();
    }

    /// <summary>
    /// Career mode uses a 1-second loading screen, then the same objective-or-cut-scene choice as
    /// challenge mode.
    /// </summary>
    IEnumerator loadScreenDisplay()
    {
        loadingScreenObject.SetActive(true);
        yield return new WaitForSeconds(1f);
        loadingScreenObject.SetActive(false);
        if (totalLevels[selectedLevel_Prefs].GetComponent<LevelViewModel_Handler>().containsCutScene == false)
        {
            showPrimaryObjectives();
        }
        else
        {
            StartCoroutine(totalLevels[selectedLevel_Prefs].GetComponent<LevelViewModel_Handler>().cutSceneInitilized());
        }
    }
    public void SetTextureCar1(Texture car1Texture)
    {
     
        car1Material.mainTexture = car1Texture;
    }
    public void SetTextureCar2(Texture car2Texture)
    {

        car2Material.mainTexture = car2Texture;
    }

    void SetTexturePlane(Texture planeTexture)
    {
        planeMaterial.mainTexture = planeTexture;
    }

    void SetTextureBike(Texture bikeTexture)
    {
        bikeMaterial.mainTexture = bikeTexture;
    }

    void SetTextureTruck(Texture truckTexture)
    {
        truckMaterial.mainTexture = truckTexture;
    }
    /// <summary>
    /// DayScene and NightScene swap the skybox, ambient colour, directional light, building texture
    /// and point lights together, and isNight records which set is active.
    /// </summary>
    public void DayScene()
    {
        RenderSettings.skybox = daySkybox;
        RenderSettings.ambientLight = daycolor;
        directionallight_day.SetActive(true);
        directionallight_night.SetActive(false);
        buildingsMat.mainTexture = dayBuildings;
        pointslights.SetActive(false);
        isNight = false;
    }
    public void NightScene()
    {
        RenderSettings.skybox = nightSkybox;
        directionallight_day.SetActive(false);
        directionallight_night.SetActive(true);
        RenderSettings.ambientLight = nightcolor;
        buildingsMat.mainTexture = nightBuildings;
        pointslights.SetActive(true);
        isNight = true;
    }

    /// <summary>
    /// Picks the text by mode, using the same checks in the same order as Awake: career reads the
    /// level's objectiveText, free mode shows fixed text, and challenge reads its level's text.
    /// </summary>
    void initializeObjective_Text()
    {
        // default level
        if (PlayerPrefs.GetInt(GameConstant.ModePref, 0) == 0)
        {
            objectives.text = totalLevels[selectedLevel_Prefs].GetComponent<LevelViewModel_Handler>().objectiveText;
        }
        else if (PlayerPrefs.GetInt(GameConstant.ModePref, 0) == 1)
        {
            objectives.text = "Enjoy Free Ride!";
        }
        //challenge mode
        else if (PlayerPrefs.GetString(GameConstant.challengeModePref, "no") == "yes")
        {
            objectives.text = challengeLevels[challengeselectedLevel_Prefs].GetComponent<ChalangeModehandler>()
                .objectiveText;
        }
        objective_dailoug.SetActive(true);
        showingPrimaryObjectives = true;
    }

    /// <summary>
    /// Shows a secondary objective from the current career level's secObjective array by index. It
    /// does not touch showingPrimaryObjectives.
    /// </summary>
    void initializeObjective_Text(int temp)
    {
        objectives.text = totalLevels[selectedLevel_Prefs].GetComponent<LevelViewModel_Handler>().secObjective[temp];
        objective_dailoug.SetActive(true);
    }

    public LevelViewModel_Handler returnCurrentLevelViewModel()
    {
        return totalLevels[selectedLevel_Prefs].GetComponent<LevelViewModel_Handler>();
    }

    public void showPrimaryObjectives()
    {
        initializeObjective_Text();
    }

    public void showSecondaryObjectives(int temp)
    {
        initializeObjective_Text(temp);
    }

    /// <summary>
    /// On Android the back button arrives as KeyCode.Escape, so it also pauses.
    /// </summary>
    void LateUpdate()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            pause_game_play();
        }
        if (level_complete_test)
        {
            level_complete_test = false;
            level_complete_dailoug();
        }
        if (level_fail_test)
        {
            level_fail_test = false;
            level_fail_dailoug();
        }
        if (istimeFiller)
        {
            isRewardedVideo = false;
            istimeFiller = false;
        }
        if (isPlane)
        {
            // Drain is 0.004 of a full tank per second of scaled time. From full, the mayday sound
            // plays after 125 seconds (0.5), the fuel warning after 175 seconds (0.3), and the
            // tank is empty after 250 seconds. Near-zero timeScale almost stops the drain.
            GasFiller.fillAmount -= 0.004f * Time.deltaTime;
            if (GasFiller.fillAmount <= 0.5f && !mayDaySound)
                MayDaySound();

            if (GasFiller.fillAmount <= 0.3f && !isFuelEnd)
                RanOutFuel();

            // isFuelFiller keeps the coroutine from starting every frame while the tank stays
            // empty. The tank may read 0 or below because it is checked once a frame.
            if (GasFiller.fillAmount <= 0.0f && !isFuelFiller)
            {
                isFuelFiller = true;
                StartCoroutine(PlaneFuelEndCounter());
                // A full plane reward timer means the offer ran out, so the level fails.
                if (timerFiller_plane_sprite.fillAmount == 1)
                {
                    isPlaneTimer = false;
                    isFuelFiller = false;
                    isPlanFuelReward = false;
                    level_fail_dailoug();
                }
            }
        }
    }


    void MayDaySound()
    {
        if (SoundManager_Script._instance != null)
            SoundManager_Script._instance.MayDaySound();


        mayDaySound = true;
    }

    /// <summary>
    /// Sets isFuelEnd so LateUpdate calls this only once per scene.
    /// </summary>
    public void RanOutFuel()
    {
        if (SoundManager_Script._instance != null)
            SoundManager_Script._instance.RanOutFuelSound();
        isFuelEnd = true;
        fuelWarning.SetActive(true);
    }

    /// <summary>
    /// The two mode buttons always swap, so only the one for switching away from the current
    /// driving style is visible; the level does the switch itself.
    /// </summary>
    public void SwitchDriveSImulator()
    {
        SemulatorButton.SetActive(false);
        FunButton.SetActive(true);
        totalLevels[selectedLevel_Prefs].GetComponent<LevelViewModel_Handler>().SwitchSImulator();
    }

    public void SwitchDriveFun()
    {
        FunButton.SetActive(false);
        SemulatorButton.SetActive(true);
        totalLevels[selectedLevel_Prefs].GetComponent<LevelViewModel_Handler>().SwitchFun();
    }

    /// <summary>
    /// The RatedByUser pref stops level_complete_dailoug from showing the rate dialog again.
    /// </summary>
    public void rateUSButton()
    {
        if (SoundManager_Script._instance != null)
            SoundManager_Script._instance.buttonClickSound();
        AdsUtility.openRateApp();
        PlayerPrefs.SetInt("RatedByUser", 1);
    }

    public void hide_all_game_play_buttons()
    {
        gp_1.SetActive(false);
        gp_2.SetActive(false);
        gp_3.SetActive(false);
    }

    public void show_all_game_play_buttons()
    {
        gp_1.SetActive(true);
        gp_2.SetActive(true);
        gp_3.SetActive(true);
    }

    /// <summary>
    /// Closing the objective dialog starts the level's clock or countdown. Career levels 1, 2, 3,
    /// 6, 9, 10 and 13 get a time bar from timeAllow, doubled if DoubleTime was bought: level 6
    /// with double time gets timeAllow[5] * 2.
    /// </summary>
    public void Ok_dailoug_pressed()
    {
        if (SoundManager_Script._instance != null)
            SoundManager_Script._instance.buttonClickSound();
        objective_dailoug.SetActive(false);

        //Time bar for default mode
        if (PlayerPrefs.GetInt(GameConstant.ModePref, 0) == 0)
        {
            if (selectedLevel_Prefs == 1 || selectedLevel_Prefs == 2 || selectedLevel_Prefs == 3 ||
                selectedLevel_Prefs == 6 || selectedLevel_Prefs == 9 || selectedLevel_Prefs == 10 ||
                selectedLevel_Prefs == 13)
            {
                timeBar.SetActive(true);
                if (isDoubleTime)
                    timeBar.transform.GetChild(0).GetComponent<TimeScript>().TimerVal =
                        timeAllow[selectedLevel_Prefs - 1] * 2;
                else
                    timeBar.transform.GetChild(0).GetComponent<TimeScript>().TimerVal =
                        timeAllow[selectedLevel_Prefs - 1];
            }
        }
        // && binds tighter than ||, so the vehicleNo 4 test applies to level 10 only. Levels 4, 5,
        // 8 and 15 always get the countdown. Career level 10 with vehicleNo 4 gets both the time
        // bar above and this countdown.
        if (PlayerPrefs.GetInt(GameConstant.ModePref, 0) == 0 && (selectedLevel_Prefs == 4 ||
                                                                  selectedLevel_Prefs == 5 ||
                                                                  selectedLevel_Prefs == 15 ||
                                                                  selectedLevel_Prefs == 8 ||
                                                                  selectedLevel_Prefs == 10 &&
                                                                  GameConstant.vehicleNo == 4))
        {
            countDown.SetActive(true);
            AdsUtility.hideBanner();
        }
        //Time bar for Challenge-mode
        else if (PlayerPrefs.GetString(GameConstant.challengeModePref, "no") == "yes" &&
                 challengeselectedLevel_Prefs == 3)
        {
            countDown.SetActive(true);
            AdsUtility.hideBanner();
        }
        else if (PlayerPrefs.GetString(GameConstant.challengeModePref, "no") == "yes" &&
                 (challengeselectedLevel_Prefs == 1) || (challengeselectedLevel_Prefs == 2 ||
                                                         challengeselectedLevel_Prefs == 4))
        {
            timeBar.SetActive(true);
            if (isDoubleTime)
                timeBar.transform.GetChild(0).GetComponent<TimeScript>().TimerVal = 200 * 2;
            else
                timeBar.transform.GetChild(0).GetComponent<TimeScript>().TimerVal = 200;
        }

        //Countdown/////
        else if (PlayerPrefs.GetInt(GameConstant.ModePref, 0) == 1 &&
                 PlayerPrefs.GetInt(GameConstant.VehicleModePref, 0) == 1)
        {
            countDown.SetActive(true);
        }
        //////////

        if (showingPrimaryObjectives)
            StartCoroutine(disable_game_play_buttons_on_start(2));
    }

    /// <summary>
    /// Hides the buttons for disable_time seconds of scaled time, then shows them again.
    /// </summary>
    IEnumerator disable_game_play_buttons_on_start(float disable_time)
    {
        hide_all_game_play_buttons();
        yield return new WaitForSeconds(disable_time);
        show_all_game_play_buttons();
    }

    /// <summary>
    /// Mutes both audio listeners and hides the buttons. The planeMap is hidden only for vehicleNo
    /// 4, which resume_game_play mirrors.
    /// </summary>
    public void pause_game_play()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
            SoundManager_Script._instance.gp_Sound_Stop();
        }
        hide_all_game_play_buttons();
        planecam.gameObject.transform.GetChild(0).GetChild(0).GetComponent<AudioListener>().enabled = false;
        if (SoundManager_Script._instance != null)
            SoundManager_Script._instance.gameObject.GetComponent<AudioListener>().enabled = false;
        // The pause dialog shows at once, while the slow-down and interstitial request follow 0.5
        // s later, if it is still open.
        StartCoroutine(delayedTimeScaler_Pause());
        pause_dailoug.SetActive(true);
        if (GameConstant.vehicleNo == 4)
            planeMap.SetActive(false);
       

    }

    IEnumerator delayedTimeScaler_Pause()
    {
        yield return new WaitForSeconds(0.5f);
        // Same near-zero scale as the fail/complete path, so scaled waits barely advance while
        // paused. A resume within the half second has closed the dialog and keeps the game running.
        if (!pause_dailoug.activeSelf)
            yield break;
        Time.timeScale = 0.00001f;
        Debug.Log("Interstitial Call Sent Now Show Ad = Pause Interstitial");
        AdsUtility.showAd();
    }

    /// <summary>
    /// Sets timeScale back to 1 and turns back on both listeners that pause_game_play switched off.
    /// </summary>
    public void resume_game_play()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
            SoundManager_Script._instance.gp_Sound_Resume();
        }
        show_all_game_play_buttons();
        Time.timeScale = 1f;
        planecam.gameObject.transform.GetChild(0).GetChild(0).GetComponent<AudioListener>().enabled = true;
        if (SoundManager_Script._instance != null)
            SoundManager_Script._instance.gameObject.GetComponent<AudioListener>().enabled = true;

        pause_dailoug.SetActive(false);
        if (GameConstant.vehicleNo == 4)
            planeMap.SetActive(true);
     
    }

    /// <summary>
    /// Time.timeScale is global and survives a scene load, so it is reset before reloading the
    /// gameplay scene.
    /// </summary>
    public void restart_game_play()
    {
        AdsUtility.hideBigBanner();
        if (SoundManager_Script._instance != null)
            SoundManager_Script._instance.buttonClickSound();
        Time.timeScale = 1;
		SceneManager.LoadScene ("Level1");

    }

    /// <summary>
    /// The two static flags tell the main menu to open on its home screen instead of the mode
    /// screen.
    /// </summary>
    public void home()
    {
        AdsUtility.hideBigBanner();
        if (SoundManager_Script._instance != null)
            SoundManager_Script._instance.buttonClickSound();
        GameConstant.isHomeScreen = true;
        GameConstant.isModeScreen = false;
        Time.timeScale = 1;
        SceneManager.LoadScene("Main_Menu");
    }

    /// <summary>
    /// Both rate-dialog answers close it and show the level-complete dialog. On this path the
    /// level-complete dialog did not schedule the slowdown or the interstitial.
    /// </summary>
    public void not_now_rate()
    {
        if (SoundManager_Script._instance != null)
            SoundManager_Script._instance.buttonClickSound();
        rate_us_dialoug.SetActive(false);
        level_complete.SetActive(true);
    }

    public void dont_like_rate()
    {
        if (SoundManager_Script._instance != null)
            SoundManager_Script._instance.buttonClickSound();
        rate_us_dialoug.SetActive(false);
        // Opens a feedback email through AdsUtility.
        AdsUtility.sendFeedbackEmail("support@studio.example");
        level_complete.SetActive(true);
    }

    /// <summary>
    /// One-shot fail handler. It stops the music, hides the controls, disables the current level
    /// object and mutes the listeners. It schedules the near-zero timeScale and the interstitial 1
    /// second later, so the fail sound and vibration start at normal speed.
    /// </summary>
    public void level_fail_dailoug()
    {
        if (level_complete_or_fail_event == false)
        {
            AdsUtility.showBigBanner(BigBannerPosition.Right);
            level_complete_or_fail_event = true;
            if (SoundManager_Script._instance != null)
            {
                SoundManager_Script._instance.gp_Sound_Stop();
                SoundManager_Script._instance.levelFail_Or_CompleteSound(SoundManager_Script._instance.levelFail);
            }
            hide_all_game_play_buttons();
            Handheld.Vibrate();
            level_fail.SetActive(true);
            planeMap.SetActive(false);
            totalLevels[selectedLevel_Prefs].SetActive(false);
            if (SoundManager_Script._instance != null)
                SoundManager_Script._instance.gameObject.GetComponent<AudioListener>().enabled = false;
            StartCoroutine(delayedTimeScaler_CompleteFail());
            planecam.gameObject.transform.GetChild(0).GetChild(0).GetComponent<AudioListener>().enabled = false;
            CustomAnalytics.logLevelFailed("CareerMode", "Level", selectedLevel_Prefs + "");
            timeBar.SetActive(false);
            planeMap.SetActive(false);
            groundMap.SetActive(false);
        }
    }
    /// <summary>
    /// Unlocks whatever id level_complete_dailoug last stored in achievment before it asked for
    /// sign-in.
    /// </summary>
    public void OnSignInEventSuccess()
    {
        GoogleGameCenter.unlockAchievement(achievment);
    }

    public void OnSignInEventFail()
    {
        print("Unable to SignIn Google Game Center:");
    }

    /// <summary>
    /// One-shot completion handler. Career levels 1, 4, 5 and 10 grant an achievement, unlocking it
    /// now or starting sign-in so OnSignInEventSuccess unlocks it later. The hiding of the time bar
    /// and maps at the end runs even when the guard has already fired.
    /// </summary>
    public void level_complete_dailoug()
    {
        if (level_complete_or_fail_event == false)
        {
            AdsUtility.showBigBanner(BigBannerPosition.Right);
            print("PlayerPrefs.GetInt (GameConstant.currentLevelpref, 1) +" + PlayerPrefs.GetInt(GameConstant.currentLevelpref,1));
            level_complete_or_fail_event = true;
            if (SoundManager_Script._instance != null)
            {
                SoundManager_Script._instance.gp_Sound_Stop();
                SoundManager_Script._instance.levelFail_Or_CompleteSound(SoundManager_Script._instance.levelComplete);
            }
            
            //achievements manager method calling
            CustomAnalytics.logLevelCompleted("CareerMode", "Level", selectedLevel_Prefs + "");
            if (selectedLevel_Prefs == 1)
            {
                achievment = GoogleGameCenter.achievement_level_1_complete;
                if (GoogleGameCenter.isSignedIn ()) {
                    GoogleGameCenter.unlockAchievement (achievment);
                } else {
                    GoogleGameCenter.beginSignIn ();
                }
            }
            else if (selectedLevel_Prefs == 4)
            {
                achievment = GoogleGameCenter.achievement_unlock_challenge_mode;
                if (GoogleGameCenter.isSignedIn ()) {
                    GoogleGameCenter.unlockAchievement (achievment);
                } else {
                    GoogleGameCenter.beginSignIn ();
                }
            }
            else if (selectedLevel_Prefs == 5)
            { 
                achievment = GoogleGameCenter.achievement_successful_landing;
                if (GoogleGameCenter.isSignedIn ()) {
                    GoogleGameCenter.unlockAchievement (achievment);
                } else {
                    GoogleGameCenter.beginSignIn ();
                }
            }
            else if (selectedLevel_Prefs == 10)
            {
                achievment = GoogleGameCenter.achievement_10_levels_complete;
                if (GoogleGameCenter.isSignedIn ()) {
                    GoogleGameCenter.unlockAchievement (achievment);
                } else {
                    GoogleGameCenter.beginSignIn ();
                }
            }

            if (PlayerPrefs.GetString(GameConstant.challengeModePref, "no") == "yes")
            {
                CustomAnalytics.logLevelCompleted("ChallengeMode", "Level", PlayerPrefs.GetInt(GameConstant.challenge_currentLevelPref, 1) + string.Empty);
                // Progress advances only when the finished level is the highest unlocked one, so
                // replaying an older level unlocks nothing. In challenge mode, finishing level 4
                // with 4 unlocked gives 5, which is then capped at 4.
                if (PlayerPrefs.GetInt(GameConstant.challenge_currentLevelPref, 1) ==
                    PlayerPrefs.GetInt(GameConstant.unlockLevel_challengPrefs, 1))
                {
                    PlayerPrefs.SetInt(GameConstant.unlockLevel_challengPrefs,
                        PlayerPrefs.GetInt(GameConstant.unlockLevel_challengPrefs, 1) + 1);
                    CustomAnalytics.logLevelCompleted("ChallengeMode", "Level", PlayerPrefs.GetInt(GameConstant.unlockLevel_challengPrefs, 1) + string.Empty);
                    unlockedLevel_Prefs_challenge =
                        PlayerPrefs.GetInt(GameConstant.unlockLevel_challengPrefs, 1);
                    if (unlockedLevel_Prefs_challenge >= 4)
                    {
                        PlayerPrefs.SetInt(GameConstant.unlockLevel_challengPrefs, 4);
                        unlockedLevel_Prefs_challenge = 4;
                    }
                }
            }
            else
            {
                // Career unlocks advance the same way, with no cap here: finishing level 3 with 3
                // unlocked gives 4.
                if (PlayerPrefs.GetInt(GameConstant.currentLevelpref, 1) ==
                    PlayerPrefs.GetInt(GameConstant.unlockLevelsPref, 1))
                {
                    PlayerPrefs.SetInt(GameConstant.unlockLevelsPref,
                        PlayerPrefs.GetInt(GameConstant.unlockLevelsPref, 1) + 1);
                    unlockedLevel_Prefs =
                        PlayerPrefs.GetInt(GameConstant.unlockLevelsPref, 1);
                }
            }
            Handheld.Vibrate();
            hide_all_game_play_buttons();
            planeMap.SetActive(false);
            // The rate dialog appears on every third career level (3, 6, 9, …) until the player
            // has rated. In that case the slowdown and interstitial are not scheduled.
            if (PlayerPrefs.GetInt(GameConstant.currentLevelpref, 1) % 3 == 0 &&
                PlayerPrefs.GetInt("RatedByUser", 0) == 0)
            {
                rate_us_dialoug.SetActive(true);
            }
            else
            {
                StartCoroutine(delayedTimeScaler_CompleteFail());
            }
            level_complete.SetActive(true);
            // XP counting takes 0.9 seconds (nine 0.1-second steps), so it finishes before the
            // 1-second delayed slowdown started just above.
            XpCalculate();
            totalLevels[selectedLevel_Prefs].SetActive(false);

        }
        timeBar.SetActive(false);
        planeMap.SetActive(false);
        groundMap.SetActive(false);
    }

    /// <summary>
    /// Reloads the saved XP and animates it upward. Each call adds 9 × 20 = 180 XP, so a
    /// double-reward video adds another 180.
    /// </summary>
    public void XpCalculate()
    {
        xp = PlayerPrefs.GetInt("XP", 0);
        StartCoroutine(XpCalculateAnim());
    }

    /// <summary>
    /// The pref is saved after every step, so leaving mid-count keeps the XP counted so far. The
    /// final 3-second wait runs in scaled time before the listeners are muted.
    /// </summary>
    IEnumerator XpCalculateAnim()
    {
        for (int i = 0; i < 9; i++)
        {
            yield return new WaitForSeconds(.1f);
            if (SoundManager_Script._instance != null)
                SoundManager_Script._instance.cashAddupSound();
            xp += 20;
            Xptext.text = "   " + xp.ToString();
            PlayerPrefs.SetInt("XP", xp);
        }
        yield return new WaitForSeconds(3f);
        planecam.gameObject.transform.GetChild(0).GetChild(0).GetComponent<AudioListener>().enabled = false;
        if (SoundManager_Script._instance != null)
            SoundManager_Script._instance.gameObject.GetComponent<AudioListener>().enabled = false;
    }

    /// <summary>
    /// The last parking spot ends the level and earlier ones advance to the next spot. The
    /// coroutine is started by name, so it can also be stopped by that name.
    /// </summary>
    public void VehicleParked(bool last)
    {
        if (last == true)
        {
            StartCoroutine("LevelComplete_Dialogue");
        }
        else
        {
            totalLevels[selectedLevel_Prefs].GetComponent<LevelViewModel_Handler>().NextParking();
        }
    }

    /// <summary>
    /// Career levels 1 to 3 stop the car, kill its engine, and after 1 second switch to the
    /// level-complete camera for 3 seconds. All other levels open the dialog at once.
    /// </summary>
    IEnumerator LevelComplete_Dialogue()
    {
        if (selectedLevel_Prefs == 1 || selectedLevel_Prefs == 2 || selectedLevel_Prefs == 3)
        {
            RccControlsDeActive();
            totalLevels[selectedLevel_Prefs].GetComponent<LevelViewModel_Handler>().VehicleNo[GameConstant.vehicleNo]
                .GetComponent<RCC_CarControllerV3>().KillOrStartEngine();
            yield return new WaitForSeconds(1f);
            totalLevels[selectedLevel_Prefs].GetComponent<LevelViewModel_Handler>().LevelCompleteCamActive();
            yield return new WaitForSeconds(3f);
        }
        level_complete_dailoug();
    }

    /// <summary>
    /// Waits 1 second at normal speed, then sets a near-zero scale, not 0, so scaled waits still
    /// creep forward, then requests the interstitial once.
    /// </summary>
    IEnumerator delayedTimeScaler_CompleteFail()
    {
        yield return new WaitForSeconds(1);
        Time.timeScale = 0.00001f;
        showAds();
    }

    /// <summary>
    /// Career levels 1, 3 and 7 show the purchase dialog in place of the menu; its close button,
    /// InApp_Dialogue_Complete_Cross, then does the menu load. Other levels go straight to the mode
    /// screen.
    /// </summary>
    public void next_button_pressed()
    {
        AdsUtility.hideBigBanner();
        Time.timeScale = 1;
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
            SoundManager_Script._instance.Stop_levelFail_Or_CompleteSound();
        }
 
        if (selectedLevel_Prefs == 1 || selectedLevel_Prefs == 3 || selectedLevel_Prefs == 7)
            {
                inappDialogue_complete.SetActive(true);
                level_complete.SetActive(false);
            
            }
            else
            {
                GameConstant.isModeScreen = true;
                GameConstant.isHomeScreen = false;
                PlayerPrefs.SetString(GameConstant.Going_MainMenuPrefs, "Yes");
                PlayerPrefs.SetInt("ChartBoastPart", 0);
                SceneManager.LoadScene("Main_Menu");
            }
        
    }

    public void PlaneControlsActive()
    {
        StartCoroutine(Activating_Controls());
    }

    /// <summary>
    /// WaitUntil defers the plane controls until the takeoff countdown has set isPlane, so calling
    /// PlaneControlsActive early is harmless.
    /// </summary>
    IEnumerator Activating_Controls()
    {
        yield return new WaitUntil(() => isPlane);

        planeControls.SetActive(true);
        StartCoroutine(textBoxShow());
    }

    public void PlaneControlsDeActive()
    {
        planeControls.SetActive(false);
    }

    public void RccControlsActive()
    {
        rccControls.SetActive(true);
        // The driver category panel shows for vehicles 0 and 1 in career mode, or for any vehicle
        // in challenge mode, because && binds tighter than ||.
        if ((GameConstant.vehicleNo == 0 || GameConstant.vehicleNo == 1) &&
            PlayerPrefs.GetInt(GameConstant.ModePref, 0) == 0 ||
            PlayerPrefs.GetString(GameConstant.challengeModePref, "no") == "yes")
        {
            DriverCatgory.SetActive(true);
        }
    }

    public void RccControlsDeActive()
    {
        rccControls.SetActive(false);
    }

    public void BikeControlActive()
    {
        bikeControls.SetActive(true);
    }

    public void BikeControlDeactive()
    {
        bikeControls.SetActive(false);
    }

    /// <summary>
    /// The forklift controls and the RCC driving controls are exclusive: turning the toggle on
    /// swaps to the forklift, and turning it off brings back driving.
    /// </summary>
    public void ForkLifterControlsToggle()
    {
        if (SoundManager_Script._instance != null)
            SoundManager_Script._instance.buttonClickSound();
        if (ForklifterActiveButton.isOn)
        {
            forkLifterControls.SetActive(true);
            RccControlsDeActive();
        }
        else if (!ForklifterActiveButton.isOn)
        {
            forkLifterControls.SetActive(false);
            RccControlsActive();
        }
    }

    ////////////////////////////////
    public void ResetCarButton()
    {
        if (SoundManager_Script._instance != null)
            SoundManager_Script._instance.buttonClickSound();
        // RespawnAfterReward_Car also calls this, so the click sound plays there too.
        totalLevels[selectedLevel_Prefs].GetComponent<LevelViewModel_Handler>().ResetCar();
    }

    //////////Map Controllers/////////////

    public void GroundMapActive()
    {
        // The ground map and plane map are exclusive; each activator turns the other one off.
        groundMap.SetActive(true);
        planeMap.SetActive(false);
    }

    public void PlanMapActive()
    {
        planeMap.SetActive(true);
        groundMap.SetActive(false);
    }

    public void PlanecountDownText()
    {
        StartCoroutine(counting());
    }

    /// <summary>
    /// After a 4-second countdown it marks the plane as flying. In career mode with vehicleNo 4 it
    /// also flags the level as a plane level, which steers rewards to the plane path. It then shows
    /// the health sheet and sets up fuel by mode.
    /// </summary>
    IEnumerator counting()
    {
        countDown.transform.GetChild(0).gameObject.SetActive(false);
        if (SoundManager_Script._instance != null)
            SoundManager_Script._instance.CountDownEffect();
        countDownText.SetActive(true);
        yield return new WaitForSeconds(4f);
        isPlane = true;
        if (PlayerPrefs.GetInt(GameConstant.ModePref, 0) == 0 && GameConstant.vehicleNo == 4)
        {
            totalLevels[selectedLevel_Prefs].GetComponent<LevelViewModel_Handler>().isVehicleLevel = false;
            totalLevels[selectedLevel_Prefs].GetComponent<LevelViewModel_Handler>().isPlaneLevel = true;
        }
        countDownText.SetActive(false);
        countDown.SetActive(false);
        planeHealthsheet.SetActive(true);
        planeHealthButton.SetActive(true);
        //////////Cash to Fuel Adjustment
        if (PlayerPrefs.GetInt(GameConstant.ModePref, 0) == 1)
        {
            FuelPlane.SetActive(false);
            GasFiller.gameObject.SetActive(false);
            GasFiller.gameObject.transform.parent.gameObject.GetComponent<Image>().enabled = false;
        }
        else
        {
            GasFiller.gameObject.SetActive(true);
            if (PlayerPrefs.GetInt(GameConstant.ModePref, 0) == 0)
            {
                yield return new WaitForSeconds(30);
                FuelPlane.SetActive(true);
                fuelHelp.SetActive(true);
                yield return new WaitForSeconds(3f);
                fuelHelp.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Dismissing the health sheet releases the plane physics and sets the speed scrollbar (child 3
    /// of the plane controls) to 0.6. Outside free mode it starts a 300-second timer, or 600
    /// seconds with double time.
    /// </summary>
    public void PlaneHealthTutorial()
    {

        if (SoundManager_Script._instance != null)
            SoundManager_Script._instance.buttonClickSound();
        plane.isKinematic = false;
        planeHealthsheet.SetActive(false);
        planeHealthButton.SetActive(false);

        //Plane Controls Slider(speed control)
        planeControls.transform.GetChild(3).GetComponent<Scrollbar>().value = 0.6f;
        if (PlayerPrefs.GetInt(GameConstant.ModePref, 0) == 1)
            timeBar.SetActive(false);
        else
        {
            timeBar.SetActive(true);
            if (isDoubleTime)
                timeBar.transform.GetChild(0).GetComponent<TimeScript>().TimerVal = 300 * 2;
            else
                timeBar.transform.GetChild(0).GetComponent<TimeScript>().TimerVal = 300;
        }
    }

    /// <summary>
    /// The toggle state picks between the two camera target setups on the plane camera.
    /// </summary>
    public void PlaneCamSwitch()
    {
        if (SoundManager_Script._instance != null)
            SoundManager_Script._instance.buttonClickSound();
        if (planeCamButton.isOn)
        {
            planecam.SecondTarget();
        }
        else if (!planeCamButton.isOn)
        {
            planecam.RobortSet();
        }
    }

    ////steering control/////
    public void SteeringControlsActive()
    {
        if (SoundManager_Script._instance != null)
            SoundManager_Script._instance.buttonClickSound();
        // Controller 2 is the steering wheel. Each of these three methods hides its own button and
        // shows the next one in the cycle steering, then arrows (0), then tilt (1), then back to
        // steering.
        RccCanvas.GetComponent<RCC_MobileButtons>().ChangeController(2);
        steeringButton.SetActive(false);
        arrowButton.SetActive(true);
        tiltButton.SetActive(false);
    }

    public void ArrowsControlsActive()
    {
        if (SoundManager_Script._instance != null)
            SoundManager_Script._instance.buttonClickSound();
        RccCanvas.GetComponent<RCC_MobileButtons>().ChangeController(0);
        arrowButton.SetActive(false);
        steeringButton.SetActive(false);
        tiltButton.SetActive(true);
    }

    public void TiltControlsActive()
    {
        if (SoundManager_Script._instance != null)
            SoundManager_Script._instance.buttonClickSound();
        RccCanvas.GetComponent<RCC_MobileButtons>().ChangeController(1);
        tiltButton.SetActive(false);
        arrowButton.SetActive(false);
        steeringButton.SetActive(true);
    }

    public void ChangeCameraButton()
    {
        if (SoundManager_Script._instance != null)
            SoundManager_Script._instance.buttonClickSound();
        // Camera changes are delegated to the RCC mobile button component on the RCC canvas.
        RccCanvas.GetComponent<RCC_MobileButtons>().ChangeCamera();
    }

    //////////////////for plane only ///////
    public void PlaneBoostButton()
    {
        if (SoundManager_Script._instance != null)
            SoundManager_Script._instance.buttonClickSound();
        // The button stays disabled and its fill empties while FillIt refills it by 0.03 each
        // second. fillAmount clamps at 1, so the 34th step goes from 0.99 to exactly 1, which ends
        // the refill after about 34 seconds.
        boostButton.GetComponent<Button>().interactable = false;
        boostButton.transform.GetChild(0).GetComponent<Image>().fillAmount = 0;
        StartCoroutine(Boost());
        Filler();
    }

    /// <summary>
    /// Boost lasts 4 seconds of scaled time, with a light radial blur on the plane camera for the
    /// same span.
    /// </summary>
    IEnumerator Boost()
    {
        planecam.gameObject.transform.GetChild(0).GetChild(0).GetComponent<CameraFilterPack_Blur_Radial>().enabled =
            true;
        planecam.gameObject.transform.GetChild(0).GetChild(0).GetComponent<CameraFilterPack_Blur_Radial>().Intensity =
            0.1f;

        planecontroler.isBoost = true;
        yield return new WaitForSeconds(4f);
        planecam.gameObject.transform.GetChild(0).GetChild(0).GetComponent<CameraFilterPack_Blur_Radial>().enabled =
            false;
        planecam.gameObject.transform.GetChild(0).GetChild(0).GetComponent<CameraFilterPack_Blur_Radial>().Intensity =
            0f;
        planecontroler.isBoost = false;
    }

    void Filler()
    {
        StartCoroutine(FillIt());
    }

    /// <summary>
    /// Each step starts a fresh coroutine instead of looping inside this one, and stops when the
    /// fill reaches 1.
    /// </summary>
    IEnumerator FillIt()
    {
        yield return new WaitForSeconds(1);
        boostButton.transform.GetChild(0).GetComponent<Image>().fillAmount += 0.03f;
        if (boostButton.transform.GetChild(0).GetComponent<Image>().fillAmount == 1)
        {
            boostButton.GetComponent<Button>().interactable = true;
            boostButton.transform.GetChild(0).gameObject.SetActive(false);
            yield break;
        }

        StartCoroutine(FillIt());
    }

    /// <summary>
    /// The brake flag stays set from press until release; these two methods are meant for button
    /// down and up events.
    /// </summary>
    public void PlaneBrakeApplied()
    {
        planecontroler.isPlaneBrake = true;
    }

    public void PlaneBrakeRelease()
    {
        planecontroler.isPlaneBrake = false;
    }


    /// <summary>
    /// Eight seconds after the plane controls appear, each bar swaps from its second child to its
    /// first.
    /// </summary>
    IEnumerator textBoxShow()
    {
        yield return new WaitForSeconds(8f);
        planealtitudeBar.transform.GetChild(0).gameObject.SetActive(true);
        planespeedBar.transform.GetChild(0).gameObject.SetActive(true);
        planealtitudeBar.transform.GetChild(1).gameObject.SetActive(false);
        planespeedBar.transform.GetChild(1).gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows at most one interstitial per scene load and sets the same pref flag as Awake.
    /// </summary>
    private void showAds()
    {
        if (!displayAdsOnce)
        {
            displayAdsOnce = true;
            PlayerPrefs.SetInt("ChartBoastPart", 1);
            Debug.Log("Interstitial Call Sent Now Show Ad = Gameplay(Fail/Complete) Interstitial");
            AdsUtility.showAd();
        }
    }

    // For Android IAP

    public void handlerIAPItem(string id)
    {
        // Passes this as the listener, so the result comes back to PurchaseSuccessful or
        // PurchaseFailed.
        PELDERIXInAppPurchases.PurchaseItem(id, this);
    }

    /// <summary>
    /// The four purchase buttons map to fixed SKU slots: 9 is remove damage, 10 is double time, 3
    /// is unlock everything and 1 is unlock all levels. PurchaseSuccessful matches the same slots.
    /// </summary>
    public void RemoveDamageClick()
    {
        if (SoundManager_Script._instance != null)
            SoundManager_Script._instance.buttonClickSound();
        handlerIAPItem(PELDERIXInAppPurchases.instance.SKUS[9].ID);
    }

    public void DoubleTimeClicked()
    {
        if (SoundManager_Script._instance != null)
            SoundManager_Script._instance.buttonClickSound();
        handlerIAPItem(PELDERIXInAppPurchases.instance.SKUS[10].ID);
    }

    public void UnlockEverythingButtonPressed()
    {
        if (SoundManager_Script._instance != null)
            SoundManager_Script._instance.buttonClickSound();

        handlerIAPItem(PELDERIXInAppPurchases.instance.SKUS[3].ID);
    }

    public void unlockAllLevelsButtonPressed()
    {
        if (SoundManager_Script._instance != null)
            SoundManager_Script._instance.buttonClickSound();
        handlerIAPItem(PELDERIXInAppPurchases.instance.SKUS[1].ID);
    }

    /// <summary>
    /// Closing the purchase offer after a used-up reward counts as failing the level.
    /// </summary>
    public void InApp_Dialogue_Cross()
    {
        inappDialogue_fail.SetActive(false);
        level_fail_dailoug();
    }

    /// <summary>
    /// Goes to the mode screen just as next_button_pressed does, but leaves the pref flag that the
    /// next button resets to 0 as it is.
    /// </summary>
    public void InApp_Dialogue_Complete_Cross()
    {
        inappDialogue_complete.SetActive(false);
        GameConstant.isModeScreen = true;
        GameConstant.isHomeScreen = false;
        PlayerPrefs.SetString(GameConstant.Going_MainMenuPrefs, "Yes");
        SceneManager.LoadScene("Main_Menu");
    }

    /// <summary>
    /// Nothing changes on failure, so whichever purchase dialog was open stays open.
    /// </summary>
    public void PurchaseFailed(string Id)
    {
    }

    /// <summary>
    /// Each matched SKU writes its prefs and then loads the main menu on the mode screen. The level
    /// caps written here, 15 career and 4 challenge, are the values InAppButtons_Check compares
    /// against. An id matching no slot changes nothing.
    /// </summary>
    public void PurchaseSuccessful(string Id)
    {
        if (Id.Equals(PELDERIXInAppPurchases.instance.SKUS[1].ID))
        {
            PlayerPrefs.SetInt(GameConstant.unlockLevelsPref, 15);
            unlockedLevel_Prefs =
                PlayerPrefs.GetInt(GameConstant.unlockLevelsPref, 1);
            //Extra Levels For CB
            PlayerPrefs.SetInt(GameConstant.unlockLevel_challengPrefs, 4);
            unlockedLevel_Prefs_challenge = 4;
            CustomAnalytics.logDesignEvent("unlock all levels in Gameplay ");
            GameConstant.isModeScreen = true;
            GameConstant.isHomeScreen = false;
            PlayerPrefs.SetString(GameConstant.Going_MainMenuPrefs, "Yes");
            // SceneManager.LoadScene finishes loading on a later frame, so the statements after it
            // in these branches still run.
            SceneManager.LoadScene("Main_Menu");
        }

        if (Id.Equals(PELDERIXInAppPurchases.instance.SKUS[3].ID))
        {
            PlayerPrefs.SetInt(GameConstant.unlockLevelsPref, 15);
            unlockedLevel_Prefs =
                PlayerPrefs.GetInt(GameConstant.unlockLevelsPref, 1);
            //Extra Levels For CB
            PlayerPrefs.SetInt(GameConstant.unlockLevel_challengPrefs, 4);
            unlockedLevel_Prefs_challenge = 4;
            //For No-Ads
            PlayerPrefs.SetInt("Ads Unlocked", 1);
            AdsUtility.removeAds();
            //Unlock Vehicles
            for (int i = 0; i < 3; i++)
                PlayerPrefs.SetInt("unLockTruck" + (i + 1),1);
            for (int i = 0; i < 3; i++)
                PlayerPrefs.SetInt("unLockPlane" + (i + 1),1);
            for (int i = 0; i < 4; i++)
                PlayerPrefs.SetInt("unLockBike" + (i + 1), 1);
            for (int i = 0; i < 4; i++)
                PlayerPrefs.SetInt("unLockCar" + (i + 1), 1);
            CustomAnalytics.logDesignEvent("unlock everything in Gameplay ");
            GameConstant.isModeScreen = true;
            GameConstant.isHomeScreen = false;
            PlayerPrefs.SetString(GameConstant.Going_MainMenuPrefs, "Yes");
            SceneManager.LoadScene ("Main_Menu");
        }

        if (Id.Equals(PELDERIXInAppPurchases.instance.SKUS[9].ID))
        {
            PlayerPrefs.SetInt("RemoveDamage", 1);
            GameConstant.isModeScreen = true;
            GameConstant.isHomeScreen = false;
            PlayerPrefs.SetString(GameConstant.Going_MainMenuPrefs, "Yes");
            SceneManager.LoadScene("Main_Menu");
            CustomAnalytics.logDesignEvent("remove damage in Gameplay ");
        }

        if (Id.Equals(PELDERIXInAppPurchases.instance.SKUS[10].ID))
        {
            PlayerPrefs.SetInt("DoubleTime", 1);
            GameConstant.isModeScreen = true;
            GameConstant.isHomeScreen = false;
            PlayerPrefs.SetString(GameConstant.Going_MainMenuPrefs, "Yes");
            SceneManager.LoadScene("Main_Menu");
            CustomAnalytics.logDesignEvent("double time in Gameplay ");
        }
    }

    /// <summary>
    /// When every purchasable item is owned, all four purchase buttons are disabled. The single
    /// checks that follow disable each button for its own item, so partial purchases still grey out
    /// the matching buttons.
    /// </summary>
    public void InAppButtons_Check()
    {
        /////////////Check for enable All IAP button
        if (unlockedLevel_Prefs == 15 &&
            unlockedLevel_Prefs_challenge == 4 &&

            PlayerPrefs.GetInt("DoubleTime") == 1 &&
            PlayerPrefs.GetInt("RemoveDamage") == 1 &&

            PlayerPrefs.GetInt("unLockTruck1", 0) == 1 &&
            PlayerPrefs.GetInt("unLockTruck2", 0) == 1 &&
            PlayerPrefs.GetInt("unLockTruck3", 0) == 1 &&

            PlayerPrefs.GetInt("unLockPlane1", 0) == 1 &&
            PlayerPrefs.GetInt("unLockPlane2", 0) == 1 &&
            PlayerPrefs.GetInt("unLockPlane3", 0) == 1 &&

            PlayerPrefs.GetInt("unLockBike1", 0) == 1 &&
            PlayerPrefs.GetInt("unLockBike2", 0) == 1 &&
            PlayerPrefs.GetInt("unLockBike3", 0) == 1 &&
            PlayerPrefs.GetInt("unLockBike4", 0) == 1 &&

            PlayerPrefs.GetInt("unLockCar1", 0) == 1 &&
            PlayerPrefs.GetInt("unLockCar2", 0) == 1 &&
            PlayerPrefs.GetInt("unLockCar3", 0) == 1 &&
            PlayerPrefs.GetInt("unLockCar4", 0) == 1)
        {
            Debug.Log("every thing");
            unlockeverythingButton.interactable = false;
            doubletimeButton.interactable = false;
            unlocklevelsButton.interactable = false;
            removeDamageButton.interactable = false;
        }

        /////////////
        if (unlockedLevel_Prefs == 15)
            unlocklevelsButton.interactable = false;
        if(PlayerPrefs.GetInt("DoubleTime")==1)
            doubletimeButton.interactable = false;

      
        // Owning remove damage also hides the health bar for the whole scene.
        if(PlayerPrefs.GetInt("RemoveDamage") == 1) {
            removeDamageButton.interactable = false;
            healthBar.SetActive(false);
        }
    }
}
