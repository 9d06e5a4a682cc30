/*
 * Drives the Level1 scene with Do steps and the menu helpers of the Play base class, then checks
 * which objects are active, timer and health values, saved prefs and printed lines. Level unlocks
 * and plays a numbered level. Driving also dismisses the objectives and waits out the 2 s before
 * the gameplay buttons return. Flying reaches the airport level with vehicle 4 and clears the
 * plane's countdown and tutorials. Many waits are set just before and just after a timed change,
 * so the asserts bound when it happens. A purchase counts as paid only while
 * PELDERIXInAppPurchases.paidByTest is true.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;
using UnityStandardAssets.Vehicles.Aeroplane;
using Xunit;

/// <summary>Jobs 17 to 38: the Level1 scene, reached from the menu as a player reaches it.</summary>
public class GameplayTests : Play
{
    void Level(int number)
    {
        Menu();
        UnlockLevels(number);
        PlayLevel(number);
    }

    /// <summary>Level 1 after the objectives, with the buttons back.</summary>
    void Driving()
    {
        Level(1);
        // 2.1 s outlasts the 2 s after OK during which the gameplay buttons stay hidden (see the
        // time bar test), so tests that start from here can press them.
        Do("click Gameplay_Script_Handler.Ok_dailoug_pressed", "wait 2.1");
    }

    static Gameplay_Script_Handler Gsh
    {
        // The handler's static instance; tests read its fields and UI references straight from it.
        get { return Gameplay_Script_Handler.gsh; }
    }

    static float Health
    {
        // The health bar's fill is 1 when whole, and each hit in these tests takes 0.05 off it.
        get { return Get<Image>("health").fillAmount; }
    }

    static float Timer
    {
        // Seconds left on the level timer, which these tests compare as whole numbers.
        get { return Get<TimeScript>("TimeScript").TimerVal; }
    }

    void Hit(int times)
    {
        // One hit is one enter and one exit of the trigger, so Hit(20) removes the full 1.0 of
        // health at 0.05 a hit.
        for (int i = 0; i < times; i++) Do("enter HitCountTriger", "exit HitCountTriger");
    }

    void Park(string spot)
    {
        // 2.3 s inside is enough for the filler to finish, going by the 0.4 to 0.5 reached after 1
        // s in the parking test.
        Do("enter " + spot, "wait 2.3", "exit " + spot);
    }

    /// <summary>The airport (level 5) flown with the plane picked in the coin selection, after
    /// the countdown and the takeoff tutorial.</summary>
    void Flying()
    {
        Level(5);
        // Home returns to the menu, so the level starts again with vehicle 4, the plane the later
        // tests find as Vehicle4.
        Do("click Gameplay_Script_Handler.home", "wait 2.1");
        PlayWithVehicle(4);
        // The 4.1 s wait after the countdown click lets the countdown run out before the tutorials
        // are dismissed.
        Do("click Gameplay_Script_Handler.Ok_dailoug_pressed", "click Gameplay_Script_Handler.PlanecountDownText", "wait 4.1",
            "click Gameplay_Script_Handler.PlaneHealthTutorial", "click Gameplay_Script_Handler.PlaneControlsActive");
    }

    [Fact]
    public void CareerLevelStartsWithLoadingObjectivesAndTheChosenVehicle()
    {
        Menu();
        // Waits of 0.5 s and then 0.6 s bracket the loading screen: still shown at 0.5 s, gone by
        // 1.1 s.
        Do("click Menus_Script_Handler.playButton", "click Menus_Script_Handler.PlayLevel 1", "wait 0.5");
        Assert.True(Active("loadingScreenObject"));
        Assert.True(Active("CareerLevel1"));
        Assert.False(Active("CareerLevel2"));
        Do("wait 0.6");
        Assert.False(Active("loadingScreenObject"));
        Assert.True(Active("objective_dailoug"));
        Assert.Equal("Level 1: drive to the parking spot and park.", Get<Text>("objectives").text);
        Assert.True(Active("Vehicle0"));
        Assert.False(Active("Vehicle4"));
        Assert.Equal("car1Texture0", Gsh.car1Material.mainTexture.name);
        Assert.True(Active("healthBar"));
        Assert.True(Gsh.removeDamageButton.interactable);
    }

    [Fact]
    public void CutSceneLevelShowsItsCutSceneBeforeTheObjectives()
    {
        Level(3);
        Assert.True(Active("levelCutScene"));
        Assert.False(Active("objective_dailoug"));
        Do("wait 3");
        Assert.False(Active("levelCutScene"));
        Assert.True(Active("objective_dailoug"));
    }

    [Fact]
    public void BoughtRemoveDamageAndDoubleTimeShowInTheLevel()
    {
        Menu();
        // paidByTest is true only around the two purchase clicks and cleared before the level
        // starts, so only those purchases are paid.
        PELDERIXInAppPurchases.paidByTest = true;
        Do("click Menus_Script_Handler.RemoveDamageClick", "click Menus_Script_Handler.DoubleTimeClicked");
        PELDERIXInAppPurchases.paidByTest = false;
        PlayLevel(1);
        Assert.False(Active("healthBar"));
        Assert.False(Gsh.removeDamageButton.interactable);
        Assert.False(Gsh.doubletimeButton.interactable);
        Do("click Gameplay_Script_Handler.Ok_dailoug_pressed");
        // Double time gives 240, twice the 120 s seen without it.
        Assert.Equal(240, Timer);
        Hit(3);
        // Remove damage keeps health at 1 after three hits that would otherwise leave 0.85.
        Assert.Equal(1f, Health);
    }

    [Fact]
    public void ObjectivesOkStartsTheTimeBarAndBringsButtonsBackAfterTwoSeconds()
    {
        Level(1);
        Do("click Gameplay_Script_Handler.Ok_dailoug_pressed");
        Assert.False(Active("objective_dailoug"));
        Assert.True(Active("timeBar"));
        Assert.Equal(120, Timer);
        // 1.9 s and then 0.2 s more put the buttons' return between 1.9 and 2.1 s after OK.
        Do("wait 1.9");
        Assert.False(Active("gp_1"));
        Do("wait 0.2");
        Assert.True(Active("gp_1"));
    }

    [Fact]
    public void PlaneLevelsGetTheCountdownInsteadOfTheTimeBar()
    {
        Level(4);
        Do("click Gameplay_Script_Handler.Ok_dailoug_pressed");
        Assert.True(Active("countDown"));
        Assert.False(Active("timeBar"));
    }

    [Fact]
    public void LevelTimerCountsDownTurnsRedAndFailsAtZero()
    {
        Driving();
        // Driving already spent 2.1 s after OK, so 5.1 s have passed: in whole seconds 120 − 5 =
        // 115, shown as 01:55.
        Do("wait 3");
        Assert.Equal(115, Timer);
        Assert.Equal("01:55", Get<Text>("TimerText").text);
        // 86 s more, 91.1 s in, leaves 29 s: the text is already red but the level has not failed.
        Do("wait 86");
        Assert.Equal(Color.red, Get<Text>("TimerText").color);
        Assert.False(Active("level_fail"));
        // 30 s more takes the total past 120 s, so the timer reaches zero and the level fails,
        // hiding the time bar and the level.
        Do("wait 30");
        Assert.True(Active("level_fail"));
        Assert.False(Active("timeBar"));
        Assert.False(Active("CareerLevel1"));
    }

    [Fact]
    public void ReviveTimerBlinksAndFailsTheLevel()
    {
        Driving();
        // Twenty hits empty the health, and the revive dialog opens within 1.8 s.
        Hit(20);
        Do("wait 1.8");
        Assert.True(Active("RewardedVideoDialogue"));
        Text text = Get<Text>("RewardTimerText");
        // The countdown text blinks by toggling enabled, so half a second later it must have
        // flipped, whatever state it started in.
        bool shown = text.enabled;
        Do("wait 0.5");
        Assert.NotEqual(shown, text.enabled);
        // The revive countdown runs out within about 10.5 s more and fails the level.
        Do("wait 10");
        Assert.True(Active("level_fail"));
        Assert.False(Active("RewardedVideoDialogue"));
    }

    [Fact]
    public void ParkingFillsWhileInsideEmptiesOnLeavingAndCompletesTheLevel()
    {
        Driving();
        Do("enter Parking1", "wait 1");
        Assert.True(Active("parkingFiller"));
        // After 1 s inside, the filler is between 0.4 and 0.5, and leaving resets it to 0 and
        // hides it.
        Assert.InRange(Get<Image>("parkingFiller").fillAmount, 0.4f, 0.5f);
        Do("exit Parking1");
        Assert.Equal(0f, Get<Image>("parkingFiller").fillAmount);
        Assert.False(Active("parkingFiller"));
        Assert.False(Active("Parking2"));
        // A full park on the first spot hides that spot and opens the second.
        Park("Parking1");
        Assert.False(Active("Parking1"));
        Assert.True(Active("Parking2"));
        Do("enter Parking2", "wait 2.3");
        // 2.3 s in the last spot stops the engine, the complete camera follows within 1 s, and the
        // dialog comes 3.1 s after that.
        Assert.False(Get<RCC_CarControllerV3>("Vehicle0").engineRunning);
        Do("wait 1");
        Assert.True(Active("levelCompleteCam"));
        Assert.False(Active("level_complete"));
        Do("wait 3.1");
        Assert.True(Active("level_complete"));
        // Finishing level 1 raises the unlocked count to 2, and the 180 XP is added a second after
        // the dialog, shown with three leading spaces.
        Assert.Equal(2, Pref(GameConstant.unlockLevelsPref));
        Do("wait 1");
        Assert.Equal(180, Pref("XP"));
        Assert.Equal("   180", Gsh.Xptext.text);
        Do("click Gameplay_Script_Handler.next_button_pressed");
        Assert.True(Active("inappDialogue_complete"));
    }

    [Fact]
    public void NextGoesBackToTheModeScreenAndEveryThirdLevelAsksForARating()
    {
        Level(3);
        // The 3 s wait outlasts the cut scene, so the objectives' OK can be pressed.
        Do("wait 3", "click Gameplay_Script_Handler.Ok_dailoug_pressed");
        Park("FinalParking");
        Do("wait 4.1");
        // Level 3 is a third level, so the rating request shows over the complete dialog.
        Assert.True(Active("rate_us_dialoug"));
        Do("click Gameplay_Script_Handler.not_now_rate");
        Assert.False(Active("rate_us_dialoug"));
        Assert.True(Active("level_complete"));
        Do("click Gameplay_Script_Handler.next_button_pressed");
        Assert.True(Active("inappDialogue_complete"));
        // Closing the in-app offer returns to Main_Menu on the mode screen within 0.1 s.
        Do("click Gameplay_Script_Handler.InApp_Dialogue_Complete_Cross", "wait 0.1");
        Assert.Equal("Main_Menu", Engine.sceneName);
        Assert.True(Active("ModeSelectionScreen"));
    }

    [Fact]
    public void ReplayingALowerLevelUnlocksNothing()
    {
        Level(2);
        Do("click Gameplay_Script_Handler.home", "wait 2.1");
        PlayLevel(1);
        Do("click Gameplay_Script_Handler.Ok_dailoug_pressed");
        Park("Parking1");
        Park("Parking2");
        Do("wait 4.1");
        Assert.True(Active("level_complete"));
        // Levels are unlocked up to 2, and completing level 1 again still leaves 2, so the replay
        // raises nothing.
        Assert.Equal(2, Pref(GameConstant.unlockLevelsPref));
    }

    [Fact]
    public void WaterFailsTheLevelOnceAndRestartOrHomeLeave()
    {
        Driving();
        // The fail dialog comes between 1.9 and 2.1 s after entering the water.
        Do("enter WaterHitTriger", "wait 1.9");
        Assert.False(Active("level_fail"));
        Do("wait 0.2");
        Assert.True(Active("level_fail"));
        // After the fail, another hit and clicks on both dialogs change nothing: the vibration is
        // printed once and no complete dialog shows.
        Do("enter HitCountTriger", "click Gameplay_Script_Handler.level_fail_dailoug", "click Gameplay_Script_Handler.level_complete_dailoug");
        Assert.Equal(1, lines.Count(l => l.Contains("vibrates")));
        Assert.False(Active("level_complete"));
        Do("wait 1.1");
        // Within 1.1 s the fail screen slows time to 0.00001 rather than 0, and restart puts it
        // back to 1.
        Assert.Equal(0.00001f, Time.timeScale);
        Do("click Gameplay_Script_Handler.restart_game_play");
        Assert.Equal(1f, Time.timeScale);
        // Restart loads Level1 a second time, counted among the printed scene lines.
        Assert.Equal(2, lines.Count(l => l == "scene Level1"));
        Do("click Gameplay_Script_Handler.home", "wait 0.1");
        Assert.Equal("Main_Menu", Engine.sceneName);
        Assert.True(Active("main_menu_screen"));
    }

    [Fact]
    public void CompleteAfterAFailDoesNothing()
    {
        Driving();
        // With the fail dialog up, 2.5 s in the parking spot neither completes the level nor pays
        // XP.
        Do("click Gameplay_Script_Handler.level_fail_dailoug", "enter Parking1", "wait 2.5");
        Assert.True(Active("level_fail"));
        Assert.False(Active("level_complete"));
        Assert.Equal(0, Pref("XP"));
    }

    [Fact]
    public void PauseResumeRestartAndHome()
    {
        Driving();
        Do("key Escape");
        Assert.True(Active("pause_dailoug"));
        Assert.False(Active("gp_1"));
        // Pause slows time only after a delay, so the test waits 0.5 s before reading 0.00001.
        Do("wait 0.5");
        Assert.Equal(0.00001f, Time.timeScale);
        Do("click Gameplay_Script_Handler.resume_game_play");
        Assert.False(Active("pause_dailoug"));
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Get<AudioSource>("Music").isPlaying);
        // Resuming before that delay ends must still leave time at 1 once 0.6 s has passed, so
        // resume has to cancel the pending slow-down.
        Do("key Escape", "click Gameplay_Script_Handler.resume_game_play", "wait 0.6");
        Assert.Equal(1f, Time.timeScale);
        // Restarting from pause sets time back to 1 and loads the scene again.
        Do("key Escape", "wait 0.6", "click Gameplay_Script_Handler.restart_game_play");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(2, lines.Count(l => l == "scene Level1"));
    }

    [Fact]
    public void HitsTakeHealthWarnAtFortyPercentAndOpenTheReviveDialog()
    {
        Driving();
        // Eleven hits at 0.05 leave 0.45, still above the warning.
        Hit(11);
        Assert.Equal(0.45f, Health, 3);
        Assert.False(Get<Animation>("healthBar").enabled);
        // The twelfth hit brings health to 0.40, where the bar's warning animation turns on.
        Hit(1);
        Assert.True(Get<Animation>("healthBar").enabled);
        // Eight more hits reach zero: within 0.5 s Vehicle0Child8 shows and the car controls hide,
        // and by 1.8 s the revive dialog has replaced it.
        Hit(8);
        Do("wait 0.5");
        Assert.True(Active("Vehicle0Child8"));
        Assert.False(Active("rccControls"));
        Do("wait 1.3");
        Assert.True(Active("RewardedVideoDialogue"));
        Assert.False(Active("Vehicle0Child8"));
    }

    [Fact]
    public void VideoReviveRestoresHealthAndTimeThenTheNextCrashOffersThePurchase()
    {
        Driving();
        Hit(20);
        Do("wait 1.8");
        Assert.False(Active("timeBar"));
        // Timer is read while the dialog is up, so the revive's 60 s are measured from that value.
        float time = Timer;
        Do("click Gameplay_Script_Handler.WatchVideoClicked", "wait 2.2");
        Assert.False(Active("RewardedVideoDialogue"));
        // The revive sets health to 0.7 and adds 60 s.
        Assert.Equal(0.7f, Health, 3);
        Assert.Equal(time + 60, Timer);
        Assert.True(Active("timeBar"));
        Assert.True(Active("rccControls"));
        // Fourteen hits at 0.05 take the 0.7 back to zero, and this second crash offers the
        // purchase instead of the video.
        Hit(14);
        Do("wait 1.6");
        Assert.True(Active("inappDialogue_fail"));
        Assert.False(Active("RewardedVideoDialogue"));
        Do("click Gameplay_Script_Handler.InApp_Dialogue_Cross");
        Assert.True(Active("level_fail"));
    }

    [Fact]
    public void CrossOnTheReviveDialogFails()
    {
        Driving();
        Hit(20);
        Do("wait 1.8", "click Gameplay_Script_Handler.CrossButton");
        Assert.True(Active("level_fail"));
        Assert.False(Active("RewardedVideoDialogue"));
    }

    [Fact]
    public void HittingAPropCostsTenXp()
    {
        Driving();
        // The prop costs 10 XP from a start of 0, giving −10; the cash text is gone within 1 s and
        // the prop's script is disabled by 2 s.
        Do("enter destructionProps");
        Assert.Equal(-10, Pref("XP"));
        Assert.True(Active("cashtext"));
        Assert.False(Get<Rigidbody>("destructionProps").isKinematic);
        Do("wait 1");
        Assert.False(Active("cashtext"));
        Do("wait 1");
        Assert.False(Get<destructionProps>("destructionProps").enabled);
    }

    [Fact]
    public void PlaneFlightDrainsFuelWithMaydayWarningAndFuelOutRevive()
    {
        Flying();
        Assert.True(Gsh.isPlane);
        Assert.False(Active("countDown"));
        Assert.True(Active("planeControls"));
        Assert.False(Get<Rigidbody>("Vehicle4").isKinematic);
        // The plane controls' fourth child is a scrollbar that starts at 0.6.
        Assert.Equal(0.6f, Gsh.planeControls.transform.GetChild(3).GetComponent<Scrollbar>().value);
        Assert.Equal(300, Timer);
        // Counting from the end of the tutorials: the fuel bar and hint show by 30 s, mayday plays
        // between 124 and 125 s, the fuel warning comes between 174 and 175 s, and fuel runs out
        // by 250 s.
        Do("wait 30");
        Assert.True(Active("FuelPlane"));
        Assert.True(Active("fuelHelp"));
        Do("wait 94");
        Assert.False(Gsh.mayDaySound);
        Do("wait 1");
        Assert.True(Gsh.mayDaySound);
        Assert.Equal("maydaysound", Get<AudioSource>("Effects").clip.name);
        Do("wait 49");
        Assert.False(Active("fuelWarning"));
        Do("wait 1");
        Assert.True(Active("fuelWarning"));
        Do("wait 75");
        Assert.True(Active("RewardedVideoDialogue_Plane"));
        Assert.True(Get<Rigidbody>("Vehicle4").isKinematic);
        Assert.False(Active("planeControls"));
        // Time is read when fuel runs out; the 2.2 s wait costs two whole seconds and the revive
        // adds 120, so Timer becomes time − 2 + 120.
        float time = Timer;
        Do("click Gameplay_Script_Handler.WatchVideoClicked", "wait 2.2");
        Assert.InRange(Gsh.GasFiller.fillAmount, 0.49f, 0.5f);
        Assert.Equal(time - 2 + 120, Timer, 0);
        Assert.False(Get<Rigidbody>("Vehicle4").isKinematic);
        Assert.True(Active("planeControls"));
        Assert.False(Active("RewardedVideoDialogue_Plane"));
        // If a full tank lasts 250 s, the half tank from the revive is gone after about 125 s, so
        // the second fuel-out falls within 126.6 s and offers the purchase.
        Do("wait 125", "wait 1.6");
        Assert.True(Active("inappDialogue_fail"));
        Do("click Gameplay_Script_Handler.InApp_Dialogue_Cross", "wait 2");
        Assert.True(Active("level_fail"));
        Assert.False(Active("inappDialogue_fail"));
    }

    [Fact]
    public void PlaneReviveTimerFailsTheLevelOnce()
    {
        Flying();
        // Fuel runs out by 250 s, the revive countdown fails the level within 11 s, and the dialog
        // is gone a second later.
        Do("wait 250");
        Assert.True(Active("RewardedVideoDialogue_Plane"));
        Do("wait 11");
        Assert.True(Active("level_fail"));
        Do("wait 1");
        Assert.False(Active("RewardedVideoDialogue_Plane"));
    }

    [Fact]
    public void RefuelInFlightCostsOneHundredXp()
    {
        Menu();
        // EarnXp gives enough XP to refuel; the balance still reads 2000 when the cut scene ends
        // and drops by 100 one second later.
        EarnXp();
        Flying();
        Do("enter GasFillingHandler");
        Assert.True(Active("cutScene"));
        Assert.True(Get<Rigidbody>("Vehicle4").isKinematic);
        // The pipe opens on entry and closes within 4 s; the tank passes 0.7 and is full by 6 s,
        // with the trigger's collider off so it cannot refuel again.
        Assert.Equal("PipeAnimOpen", Get<Animation>("pipe").clipName);
        Do("wait 4");
        Assert.True(Get<Image>("gasFiller").fillAmount > 0.7f);
        Assert.Equal("PipeAnimClose", Get<Animation>("pipe").clipName);
        Do("wait 2");
        Assert.Equal(1f, Gsh.GasFiller.fillAmount, 3);
        Assert.False(Get<BoxCollider>("GasFillingHandler").enabled);
        Do("wait 3.2");
        Assert.False(Active("cutScene"));
        Assert.False(Get<Rigidbody>("Vehicle4").isKinematic);
        Assert.Equal(2000, Pref("XP"));
        Do("wait 1");
        Assert.Equal(1900, Pref("XP"));
    }

    [Fact]
    public void RefuelWithoutEnoughXpShowsTheNotice()
    {
        Flying();
        // With no XP earned the refuel is refused and the notice is gone within 4 s.
        Do("enter GasFillingHandler");
        Assert.True(Active("NotEnoughCash"));
        Assert.False(Active("cutScene"));
        Do("wait 4");
        Assert.False(Active("NotEnoughCash"));
        Assert.Equal(0, Pref("XP"));
    }

    [Fact]
    public void PlaneCrashPlaysTheCutSceneThenFails()
    {
        Flying();
        Do("enter PlaneCrashed_FuelEnd");
        Assert.True(Gsh.isPlaneCrashed);
        Assert.True(Active("plane_Crashed_cutscene"));
        Assert.False(Active("Vehicle4"));
        // The crash slows time to 0.2 for 2.5 s, and the fail dialog appears between 3.9 and 4.1 s
        // after the crash.
        Assert.Equal(0.2f, Time.timeScale);
        Do("wait 2.5");
        Assert.Equal(1f, Time.timeScale);
        Do("wait 1.4");
        Assert.False(Active("level_fail"));
        Do("wait 0.2");
        Assert.True(Active("level_fail"));
    }

    [Fact]
    public void CheckpointsOpenTheLandingWhichCompletesThePlaneLevel()
    {
        Flying();
        // Landing is entered before any checkpoint, and its collider stays off until both
        // checkpoints are taken; each checkpoint is counted and destroyed on entry.
        Do("enter Landing", "enter Checkpoint1");
        Assert.False(Get<BoxCollider>("Landing").enabled);
        Assert.Equal(1, Gsh.checkPointCounter);
        Assert.Null(Obj("Checkpoint1"));
        Do("enter Checkpoint2");
        Assert.True(Get<BoxCollider>("Landing").enabled);
        Assert.True(Active("LandingMark"));
        // Within 3.1 s a dummy plane replaces Vehicle4, the complete dialog follows within 6 s
        // more, and finishing level 5 unlocks level 6.
        Do("wait 3.1");
        Assert.True(Active("dummyPlane"));
        Assert.False(Active("Vehicle4"));
        Do("wait 6");
        Assert.True(Active("level_complete"));
        Assert.Equal(6, Pref(GameConstant.unlockLevelsPref));
        Do("wait 1");
        Assert.Equal(180, Pref("XP"));
    }

    [Fact]
    public void PlaneControlsBoostRefillBrakeCameraAndMaps()
    {
        Flying();
        // A boost lasts at most 4 s, and its button stays off for more than 33 s but is back by 35
        // s after the press.
        Do("click Gameplay_Script_Handler.PlaneBoostButton");
        AeroplaneController plane = Get<AeroplaneController>("Vehicle4");
        Assert.True(plane.isBoost);
        Assert.True(Get<CameraFilterPack_Blur_Radial>("PlaneCamera").enabled);
        Assert.False(Get<Button>("boostButton").interactable);
        Do("wait 4");
        Assert.False(plane.isBoost);
        Do("wait 29");
        Assert.False(Get<Button>("boostButton").interactable);
        Do("wait 2");
        Assert.True(Get<Button>("boostButton").interactable);
        Do("click Gameplay_Script_Handler.PlaneBoostButton");
        Assert.True(plane.isBoost);
        Do("click Gameplay_Script_Handler.PlaneBrakeApplied");
        Assert.True(plane.isPlaneBrake);
        Do("click Gameplay_Script_Handler.PlaneBrakeRelease", "value planeCamButton true");
        Assert.False(plane.isPlaneBrake);
        Assert.True(Get<AutoCam>("planecam").followsSecondTarget);
        Do("value planeCamButton false", "click Gameplay_Script_Handler.PlanMapActive");
        Assert.False(Get<AutoCam>("planecam").followsSecondTarget);
        Assert.True(Active("planeMap"));
        Assert.False(Active("groundMap"));
    }

    [Fact]
    public void RingsCountAndOpenTheParking()
    {
        Level(2);
        // Level 2 has two rings: the total reads /2, and the parking opens at the second ring with
        // a ding.
        Assert.Equal("/2", Gsh.totalrings.text);
        Do("click Gameplay_Script_Handler.Ok_dailoug_pressed", "enter Ring1");
        Assert.Equal("1", Gsh.gotrings.text);
        Assert.False(Active("RingsParking"));
        Do("enter Ring2");
        Assert.Equal("2", Gsh.gotrings.text);
        Assert.True(Active("RingsParking"));
        Assert.Equal("dingSound", Get<AudioSource>("Effects").clip.name);
    }

    [Fact]
    public void CarControlsSwitchAndTheCarResets()
    {
        Driving();
        RCC_MobileButtons buttons = Get<RCC_MobileButtons>("RccCanvas");
        // The modes set controllerType to 2 for steering, 0 for arrows and 1 for tilt; after
        // steering the arrow button shows, and after arrows the tilt button.
        Do("click Gameplay_Script_Handler.SteeringControlsActive");
        Assert.Equal(2, buttons.controllerType);
        Assert.True(Active("arrowButton") && !Active("steeringButton") && !Active("tiltButton"));
        Do("click Gameplay_Script_Handler.ArrowsControlsActive");
        Assert.Equal(0, buttons.controllerType);
        Assert.True(Active("tiltButton") && !Active("arrowButton"));
        Do("click Gameplay_Script_Handler.TiltControlsActive", "click Gameplay_Script_Handler.ChangeCameraButton");
        Assert.Equal(1, buttons.controllerType);
        Assert.Equal(1, buttons.cameraMode);
        // The forklift toggle swaps the car controls for the forklift controls and back.
        Do("value ForklifterActiveButton true");
        Assert.True(Active("forkLifterControls"));
        Assert.False(Active("rccControls"));
        Do("value ForklifterActiveButton false");
        Assert.True(Active("rccControls"));
        Assert.True(Active("DriverCatgory"));
        // The handling choice is kept on the level's view model, and each choice shows the button
        // for the other.
        Do("click Gameplay_Script_Handler.SwitchDriveSImulator");
        Assert.True(Get<LevelViewModel_Handler>("CareerLevel1").simulatorHandling);
        Assert.True(Active("FunButton") && !Active("SemulatorButton"));
        Do("click Gameplay_Script_Handler.SwitchDriveFun");
        Assert.False(Get<LevelViewModel_Handler>("CareerLevel1").simulatorHandling);
        // Moving the car to z = 40 and pressing reset must bring z back to 0.
        Obj("Vehicle0").transform.position = new Vector3(5f, 0f, 40f);
        Do("click Gameplay_Script_Handler.ResetCarButton");
        Assert.Equal(0f, Obj("Vehicle0").transform.position.z);
    }

    [Fact]
    public void DayNightAndRain()
    {
        Driving();
        Do("click Gameplay_Script_Handler.NightScene");
        Assert.Same(Gsh.nightSkybox, RenderSettings.skybox);
        Assert.Same(Gsh.nightBuildings, Gsh.buildingsMat.mainTexture);
        Assert.True(Active("pointslights") && Active("directionallight_night") && !Active("directionallight_day"));
        Do("click Gameplay_Script_Handler.DayScene");
        Assert.Same(Gsh.daySkybox, RenderSettings.skybox);
        Assert.False(Gsh.isNight);
        Do("enter RainTriger");
        // Inside the rain trigger the rain filter is off, and leaving turns it back on.
        Assert.False(Get<CameraFilterPack_Atmosphere_Rain_Pro_3D>("rcccam").enabled);
        Do("exit RainTriger");
        Assert.True(Get<CameraFilterPack_Atmosphere_Rain_Pro_3D>("rcccam").enabled);
    }

    [Fact]
    public void TrafficStopsForThePlayerAndGoesOnAfter()
    {
        Driving();
        SWS.splineMove car = Get<SWS.splineMove>("TrafficAI");
        Do("enter TrafficAI");
        // The wheel angle is read after entering, and being unchanged 1 s later shows the wheels
        // stopped with the car.
        float wheel = Obj("wheel0").transform.eulerAngles.x;
        Do("wait 1");
        Assert.False(car.moving);
        Assert.Equal(wheel, Obj("wheel0").transform.eulerAngles.x);
        // The car moves again between 0.4 and 0.6 s after the player leaves, while the crossing
        // car goes on at once.
        Do("exit TrafficAI", "wait 0.4");
        Assert.False(car.moving);
        Do("wait 0.2");
        Assert.True(car.moving);
        SWS.splineMove crossing = Get<SWS.splineMove>("TrafficControlScript");
        Do("enter TrafficControlScript", "wait 1");
        Assert.False(crossing.moving);
        Do("exit TrafficControlScript");
        Assert.True(crossing.moving);
    }

    [Fact]
    public void HintsAndSetPiecesShowForTheirTime()
    {
        Driving();
        // At 2.9 s both hints and the ramp pieces still show and truckAnimScript has been
        // destroyed; by 3.1 s the hints are gone.
        Do("enter TiltHelp", "enter SlowDownTriger", "enter truckAnimScript", "wait 2.9");
        Assert.True(Active("tiltHelp") && Active("slowdownText"));
        Assert.True(Active("Ramp") && Active("SliderPlane"));
        Assert.Null(Obj("truckAnimScript"));
        // The ring hint slows time to 0.2 and lasts between 4.9 and 5.1 s, after which time is 1
        // again.
        Do("wait 0.2", "enter RingColectingHelp");
        Assert.False(Active("tiltHelp") || Active("slowdownText"));
        Assert.Equal(0.2f, Time.timeScale);
        Do("wait 4.9");
        Assert.True(Active("ringCollectHelp"));
        Do("wait 0.2");
        Assert.False(Active("ringCollectHelp"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void AirportHintsRunwayBusyAndTyres()
    {
        Flying();
        Do("enter fuelHelpTriger", "enter RunWayBusyScript", "enter TyreOpenTriger");
        // The fuel hint slows time to 0.4 until it goes within 2.6 s; the runway text goes by 6.6
        // s and the runway pieces by 14.6 s.
        Assert.Equal(0.4f, Time.timeScale);
        Assert.True(Active("fuelHelp") && Active("runwayText") && Active("runwayPlane") && Active("border"));
        Assert.Equal("PlaneTyreOpenAnim", Get<Animation>("Tyre").clipName);
        Do("exit TyreOpenTriger", "wait 2.6");
        Assert.Equal("PlaneTyreCloseAnim", Get<Animation>("Tyre").clipName);
        Assert.False(Active("fuelHelp"));
        Assert.Equal(1f, Time.timeScale);
        Do("wait 4");
        Assert.False(Active("runwayText"));
        Assert.True(Active("plane_dummy"));
        Do("wait 8");
        Assert.False(Active("plane_dummy") || Active("runwayPlane") || Active("border"));
    }

    [Fact]
    public void RunwayLightsChaseAndThePropSpins()
    {
        Flying();
        MeshRenderer[] lights = Enumerable.Range(0, 4).Select(i => Get<MeshRenderer>("runwayLight" + i)).ToArray();
        float angle = Obj("rotatingyaxis").transform.eulerAngles.y;
        bool allLit = false, firstLit = false;
        // 25 steps of 0.02 s: at some step all four lights are on and at some step only the first,
        // which shows the lights lit in turn.
        for (int frame = 0; frame < 25; frame++)
        {
            Do("wait 0.02");
            allLit |= lights.All(l => l.enabled);
            firstLit |= lights[0].enabled && lights.Count(l => l.enabled) == 1;
        }
        Assert.True(allLit && firstLit);
        // The prop turns 0.5 degrees a step, so 25 steps add 12.5.
        Assert.Equal(angle + 0.5f * 25, Obj("rotatingyaxis").transform.eulerAngles.y);
    }

    [Fact]
    public void TheStartRefusesWhatOnlyThePurchaseOrAnOpenButtonGives()
    {
        Menu();
        // Seven of these clicks name methods no button calls (SetInt, removeAds, the four unlocks
        // and setTotalCoins), each printing a refusal; play works, but the challenge parent and
        // challenge level 3 are not interactable.
        Do("click UnityEngine.PlayerPrefs.SetInt DoubleTime 1", "click AdsUtility.removeAds", "click VehicleSelection.UnlockAllCarMech",
            "click VehicleSelection.UnlockAllBikeMech", "click VehicleSelection.UnlockAllPlaneMech", "click VehicleSelection.UnlockAllTruckMech",
            "click MyStoreHandler.setTotalCoins 99999", "click Menus_Script_Handler.playButton", "click Menus_Script_Handler.ChallengeModeActive",
            "click Menus_Script_Handler.PlayLevel_challenge 3");
        Assert.Equal(7, lines.Count(l => l.StartsWith("no button calls ")));
        Assert.True(Printed("levelChalange_Parent is not interactable") && Printed("level_challenge3 is not interactable"));
        Assert.False(AdsUtility.areAdsRemoved() || Active("ChallengeModeScreen"));
        Assert.Equal(new[] { 0, 0, 0, 0, 0, 0 }, new[] { Pref("DoubleTime"), Pref("totalCoins_Earned"), Pref("unLockCar4"), Pref("unLockBike4"),
            Pref("unLockPlane3"), Pref("unLockTruck3") });
        Assert.DoesNotContain("scene Level1", lines);
        Flying();
        // The second boost press at 4.1 s falls within the cooldown, so it is refused and no boost
        // runs.
        Do("click Gameplay_Script_Handler.PlaneBoostButton", "wait 4.1", "click Gameplay_Script_Handler.PlaneBoostButton");
        Assert.True(Printed("boostButton is not interactable"));
        Assert.False(Get<AeroplaneController>("Vehicle4").isBoost);
    }

    [Fact]
    public void UnpaidGameplayPurchasesChangeNothing()
    {
        Driving();
        Do("click Gameplay_Script_Handler.RemoveDamageClick", "click Gameplay_Script_Handler.DoubleTimeClicked",
            "click Gameplay_Script_Handler.UnlockEverythingButtonPressed", "click Gameplay_Script_Handler.unlockAllLevelsButtonPressed");
        // Each of the four purchase clicks prints a not-paid line, and the level stays loaded with
        // all three prefs at 0.
        Assert.Equal(4, lines.Count(l => l.EndsWith(": not paid")));
        Assert.Equal("Level1", Engine.sceneName);
        Assert.Equal(new[] { 0, 0, 0 }, new[] { Pref("RemoveDamage"), Pref("DoubleTime"), Pref(GameConstant.unlockLevelsPref) });
    }

    [Fact]
    public void PaidGameplayPurchasesGoBackToTheMenuWithThem()
    {
        Driving();
        PELDERIXInAppPurchases.paidByTest = true;
        // A paid purchase saves its pref and returns to the mode screen within 0.1 s.
        Do("click Gameplay_Script_Handler.DoubleTimeClicked", "wait 0.1");
        Assert.Equal(1, Pref("DoubleTime"));
        Assert.True(Active("ModeSelectionScreen"));
        PlayLevel(1);
        Do("click Gameplay_Script_Handler.UnlockEverythingButtonPressed", "wait 0.1");
        // Unlock everything sets 15 career levels, 4 challenges and the third truck, and removes
        // ads.
        Assert.Equal(15, Pref(GameConstant.unlockLevelsPref));
        Assert.Equal(4, Pref(GameConstant.unlockLevel_challengPrefs));
        Assert.Equal(1, Pref("unLockTruck3"));
        Assert.False(Active("LevelButton15Child0"));
        Assert.True(AdsUtility.areAdsRemoved());
    }

    [Fact]
    public void DoubleRewardVideoAddsAnotherHundredEighty()
    {
        Driving();
        Park("Parking1");
        Park("Parking2");
        // 6 s covers the completion and the XP, and the double-reward video adds the same 180
        // again.
        Do("wait 6");
        Assert.Equal(180, Pref("XP"));
        Do("click Gameplay_Script_Handler.WatchVideoClicked_DoubleReward", "wait 1");
        Assert.Equal(360, Pref("XP"));
    }

    [Fact]
    public void FreeRideStartsItsOwnWorld()
    {
        Menu();
        // Picking vehicle 0 in free mode shows the loading screen at 1 s without the career levels
        // and clears it by 2.1 s.
        Do("click Menus_Script_Handler.FreeModeActive", "click VehicleSelection.SelectButton 0", "wait 1");
        Assert.True(Active("FreeModeData"));
        Assert.True(Active("loadingScreenObject"));
        Assert.False(Active("totalLevels_Parent"));
        Do("wait 1.1");
        Assert.False(Active("loadingScreenObject"));
        Do("click Gameplay_Script_Handler.home", "wait 0.1");
        Assert.True(Active("main_menu_screen"));
    }

    [Fact]
    public void ChallengeWinUnlocksTheNextChallengeUpToFour()
    {
        Menu();
        UnlockLevels(5);
        for (int level = 1; level <= 4; level++)
        {
            // Lines from earlier rounds are skipped, so the analytics check sees only this
            // level's.
            int from = lines.Count;
            Do("click Menus_Script_Handler.playButton", "click Menus_Script_Handler.ChallengeModeActive",
                "click Menus_Script_Handler.PlayLevel_challenge " + level, "wait 2.1");
            Assert.True(Active("ChallengeLevel" + level));
            Assert.Equal("Challenge " + level + ": park before the time runs out.", Get<Text>("objectives").text);
            Do("click Gameplay_Script_Handler.Ok_dailoug_pressed");
            // Challenge 3 has no time bar, and the others do.
            Assert.Equal(level != 3, Active("timeBar"));
            Park("ChallengeParking");
            Do("wait 4.1");
            Assert.True(Active("level_complete"));
            // Each win unlocks the next challenge, but the count stays at 4 after the last.
            Assert.Equal(level == 4 ? 4 : level + 1, Pref(GameConstant.unlockLevel_challengPrefs));
            string[] logged = lines.Skip(from).Where(l => l.StartsWith("analytics: completed ChallengeMode Level ")).ToArray();
            Assert.Equal("analytics: completed ChallengeMode Level " + level, logged[0]);
            // After every win but the fourth, a second completed line ends in the next challenge's
            // number.
            Assert.True(level == 4 || logged[1].EndsWith(" " + (level + 1)));
            Do("click Gameplay_Script_Handler.home", "wait 0.1");
        }
    }
}
