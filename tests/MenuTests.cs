/*
 * Drives the splash and menu scene through text steps passed to Do: clicking a handler method with
 * optional arguments, waiting a number of seconds, setting a slider value, pressing a key or
 * entering a trigger. Each test then checks object activity, component state, saved preferences,
 * and the recorded lines that hold scene loads and printed messages. Most tests start with Menu,
 * and some reach other states with UnlockLevels and PlayLevel, returning home to see what the menu
 * does on coming back. Purchases succeed only while the static paidByTest flag is true, and
 * several tests reset it straight after the paid step. Timed behaviour is checked by waiting just
 * short of a delay and then just past it.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs 1 to 16: the splash and the menu scene.</summary>
public class MenuTests : Play
{
    /// <summary>
    /// FindIndex and IndexOf return -1 when a line is missing, so the assertion fails if the movie
    /// line is absent or at index 0, or if the menu scene load is missing or comes before the
    /// movie.
    /// </summary>
    [Fact]
    public void SplashPlaysTheMovieThenLoadsTheMenu()
    {
        Do("wait 0.1");
        int movie = lines.FindIndex(l => l.Contains("Vital.mp4 plays"));
        Assert.True(movie > 0 && lines.IndexOf("scene Main_Menu") > movie);
    }

    [Fact]
    public void MenuOpensWithLoadingScreenMusicAndSavedVolumes()
    {
        // Half a second in, the menu's loading screen is still up, and Menu must leave it hidden.
        Do("wait 0.5");
        Assert.True(Active("loadingScreenObject"));
        Menu();
        Assert.False(Active("loadingScreenObject"));
        // Volumes are set through the sliders before a level round trip, so the checks below prove
        // they were saved and reapplied on return. The menu clip plays, music is at 0.2, and both
        // the listener and the slider read 0.3.
        Do("value volumeSilder_ref 0.3", "value musicSilder_ref 0.2");
        PlayLevel(1);
        Do("click Gameplay_Script_Handler.home", "wait 0.1");
        AudioSource music = Get<AudioSource>("Music");
        Assert.Equal("mmSound", music.clip.name);
        Assert.True(music.isPlaying);
        Assert.Equal(0.2f, music.volume);
        Assert.Equal(0.3f, AudioListener.volume);
        Assert.Equal(0.3f, Get<Slider>("volumeSilder_ref").value);
    }

    [Fact]
    public void RemoveAdsButtonStaysHiddenOnceAdsAreRemoved()
    {
        Menu();
        // The flag is true only for the remove-ads click, so no later step in this test is paid.
        PELDERIXInAppPurchases.paidByTest = true;
        Do("click Menus_Script_Handler.RemoveAdsButtonPressed");
        PELDERIXInAppPurchases.paidByTest = false;
        PlayLevel(1);
        // After returning home and waiting past two seconds, both the menu button and the in-app
        // sheet button must reflect the saved purchase: one hidden, the other not interactable.
        Do("click Gameplay_Script_Handler.home", "wait 2.1");
        Assert.False(Active("RemoveAdsButton"));
        Assert.False(Get<Button>("removeadsButton_Inapp").interactable);
    }

    [Fact]
    public void ComingBackFromALevelOpensTheModeScreenOnce()
    {
        Menu();
        PlayLevel(1);
        // Finishes level 1: accept the objective, enter both parking triggers with time between
        // them, then close the completion dialog.
        Do("click Gameplay_Script_Handler.Ok_dailoug_pressed", "enter Parking1", "wait 2.5", "enter Parking2", "wait 7",
            "click Gameplay_Script_Handler.InApp_Dialogue_Complete_Cross", "wait 0.1");
        // Coming back from a finished level opens the mode screen, not the main menu.
        Assert.True(Active("ModeSelectionScreen"));
        Assert.False(Active("main_menu_screen"));
        Do("wait 2.1");
        // Once the return is handled, the going-to-menu preference reads back empty. That is why
        // the second return from level 1 below lands on the main menu instead of the mode screen.
        Assert.Equal("", PlayerPrefs.GetString(GameConstant.Going_MainMenuPrefs));
        PlayLevel(1);
        Do("click Gameplay_Script_Handler.home", "wait 0.1");
        Assert.True(Active("main_menu_screen"));
        Assert.False(Active("ModeSelectionScreen"));
    }

    [Fact]
    public void CareerSelectionShowsUnlockedLevelsAndBacksOut()
    {
        Menu();
        UnlockLevels(5);
        // Escape on the mode screen backs out to the main menu without opening the exit reward
        // dialog. On the main menu itself, Escape opens that dialog (see the exit tests).
        Do("click Menus_Script_Handler.playButton", "key Escape");
        Assert.True(Active("main_menu_screen"));
        Assert.False(Active("ModeSelectionScreen"));
        Assert.False(Active("ExitRewardDialogue"));
        Do("click Menus_Script_Handler.playButton");
        Assert.True(Active("ModeSelectionScreen"));
        Assert.Equal(-1200f, Obj("levelParent").transform.localPosition.x);
        Do("click Menus_Script_Handler.LevelModeActive");
        Assert.True(Active("level_selection"));
        // With 5 levels unlocked, lock child 0 is hidden on button 5 and shown on button 6, so the
        // boundary sits exactly between them.
        Assert.False(Active("LevelButton5Child0"));
        Assert.True(Active("LevelButton6Child0"));
        // Five unlocked levels is enough to open the challenge entry; the next test shows four is
        // not.
        Assert.True(Get<Button>("levelChalange_Parent").interactable);
        Do("click Menus_Script_Handler.ModeBackButton");
        Assert.False(Active("level_selection"));
        Assert.True(Active("ModeSelectionScreen"));
    }

    [Fact]
    public void ChallengeEntryStaysClosedBelowFiveLevels()
    {
        Menu();
        UnlockLevels(4);
        Do("click Menus_Script_Handler.playButton");
        // One level short of five, the entry stays non-interactable and its lock overlay child 0
        // is shown.
        Assert.False(Get<Button>("levelChalange_Parent").interactable);
        Assert.True(Active("levelChalange_ParentLock0"));
    }

    [Fact]
    public void AnOpenLevelLoadsAndALockedOneDoesNothing()
    {
        Menu();
        // From a fresh start, clicking level 2 must neither load a scene nor raise the loading
        // screen, while level 1 does both.
        Do("click Menus_Script_Handler.playButton", "click Menus_Script_Handler.PlayLevel 2");
        Assert.DoesNotContain("scene Level1", lines);
        Assert.False(Active("loadingScreenObject"));
        Do("click Menus_Script_Handler.PlayLevel 1");
        Assert.Contains("scene Level1", lines);
        // The clicked level number is saved as the current level before the scene loads.
        Assert.Equal(1, Pref(GameConstant.currentLevelpref));
    }

    [Fact]
    public void ChallengeModeShowsUnlockedChallengesAndLoadsOne()
    {
        Menu();
        UnlockLevels(5);
        PELDERIXInAppPurchases.paidByTest = true;
        // The paid challenge unlock leaves the unlock-all and rewarded video buttons visible
        // (checked next), since it covers challenges only.
        Do("click Menus_Script_Handler.playButton", "click Menus_Script_Handler.UnlockChalangeLevelsButtonPressed");
        PELDERIXInAppPurchases.paidByTest = false;
        Assert.True(Active("unlockAllButton") && Active("rewardedAdsButton"));
        Do("click Menus_Script_Handler.ChallengeModeActive");
        Assert.True(Active("ChallengeModeScreen"));
        // All four challenges are open after the paid unlock, so the last one is interactable and
        // its lock child is hidden.
        Assert.True(Get<Button>("level_challenge4").interactable);
        Assert.False(Active("level_challenge4Child0"));
        Do("click Menus_Script_Handler.PlayLevel_challenge 2");
        // A challenge loads scene Level1 like a career level. Which challenge runs is carried by
        // the challenge mode string and the challenge level preference, here 2.
        Assert.Contains("scene Level1", lines);
        Assert.Equal("yes", PlayerPrefs.GetString(GameConstant.challengeModePref));
        Assert.Equal(2, Pref(GameConstant.challenge_currentLevelPref));
    }

    [Fact]
    public void OnlyTheFirstChallengeIsOpenFromAFreshStart()
    {
        Menu();
        UnlockLevels(5);
        Do("click Menus_Script_Handler.playButton", "click Menus_Script_Handler.ChallengeModeActive");
        Assert.True(Get<Button>("level_challenge1").interactable);
        // Range(2, 3) yields 2, 3 and 4, so challenges 2 to 4 must all stay closed while challenge
        // 1 is open.
        Assert.All(Enumerable.Range(2, 3), i => Assert.False(Get<Button>("level_challenge" + i).interactable));
    }

    [Fact]
    public void FreeRideOpensTheVehicleSelection()
    {
        Menu();
        Do("click Menus_Script_Handler.playButton", "click Menus_Script_Handler.OpenWorldModeActive");
        Assert.True(Active("ModeSelectionScreen_OpenWorld"));
        Do("click Menus_Script_Handler.FreeModeActive");
        // Free ride writes mode 1 and sets the static free-mode flag. The later garage test reads
        // that flag to start the level directly.
        Assert.Equal(1, Pref(GameConstant.ModePref));
        Assert.True(GameConstant.isFreeMod);
        Assert.True(Active("vehicleSelection"));
        Assert.True(Active("garage"));
        Assert.False(Active("ModeSelectionScreen"));
    }

    [Fact]
    public void GarageBrowsesBuysWithXpAndSelects()
    {
        Menu();
        Do("click VehicleSelection.BikesActive");
        Assert.True(Active("bikeParent"));
        Assert.False(Active("carParent"));
        // The second bike is locked: its dialog, price text 1000 and lock child 0 all show.
        Do("click VehicleSelection.OnNextButton_Bikes", "wait 0.2");
        Assert.True(Active("Bike_Lockeddialoge"));
        Assert.Equal("1000", Get<Text>("buyText_bike").text);
        Assert.True(Active("Bike2Child0"));
        Do("click VehicleSelection.Bike_BuyButtonClicked");
        // Buying without enough XP shows a notice, which hides by itself within 3.1 seconds.
        Assert.True(Active("notEnoughCash"));
        Do("wait 3.1");
        Assert.False(Active("notEnoughCash"));
        EarnXp();
        Do("click VehicleSelection.Bike_BuyButtonClicked");
        // The 1000 price is deducted, leaving XP at 1000, and the bike's unlock preference is set
        // to 1.
        Assert.Equal(1000, Pref("XP"));
        Assert.Equal(1, Pref("unLockBike2"));
        Assert.True(Active("BikeSelectButton2"));
        // Bike index 1 is the second bike; its button is BikeSelectButton2, as the refusal test's
        // printed line also shows. Selecting it returns to the main menu.
        Do("click VehicleSelection.Bike_SelectButton 1");
        Assert.True(Active("main_menu_screen"));
        Do("click VehicleSelection.CarsActive", "click VehicleSelection.OnNextButton", "click VehicleSelection.SelectButton 1",
            "click VehicleSelection.Plane_SelectButton 0");
        // Car and bike index 1 end up in the static selection fields; the plane select at index 0
        // does not reset them.
        Assert.Equal(1, GameConstant.vehicle_no);
        Assert.Equal(1, GameConstant.Bike_Texture_no);
    }

    [Fact]
    public void TheStartRefusesALockedVehicle()
    {
        Menu();
        // Left is tried before initializeData, and the locked car is selected twice. Even after
        // 2.1 seconds, no colour may be saved and Level1 must not load.
        Do("click VehicleSelection_Handler.SelectionButtonEvent Left", "click VehicleSelection_Handler.initializeData",
            "click VehicleSelection_Handler.SelectionButtonEvent Right", "click VehicleSelection_Handler.selectCurrentCar",
            "click VehicleSelection_Handler.selectCurrentCar", "wait 2.1");
        // A click on a button that is not interactable is recorded as a printed line, so refusals
        // are checked through lines.
        Assert.True(Printed("leftButton is not interactable") && Printed("selectButton is not interactable"));
        Assert.Equal(0, Pref("Car1 Color"));
        Assert.DoesNotContain("scene Level1", lines);
        Do("click VehicleSelection.OnNextButton", "click VehicleSelection.OnNextButton", "click VehicleSelection.SelectButton 2",
            "click VehicleSelection.Bike_SelectButton 1");
        // SelectButton 2 maps to CarSelectButton3 and Bike_SelectButton 1 to BikeSelectButton2;
        // both are still locked here.
        Assert.True(Printed("CarSelectButton3 is not interactable") && Printed("BikeSelectButton2 is not interactable"));
        // Summed so that one assertion covers both selection fields staying at 0.
        Assert.Equal(0, GameConstant.vehicle_no + GameConstant.Bike_Texture_no);
    }

    [Fact]
    public void GarageSelectionInFreeRideStartsThatMode()
    {
        Menu();
        // With free mode active, the plane select loads Level1 straight away. It saves vehicle
        // mode 1 and clears the free-mode flag.
        Do("click Menus_Script_Handler.playButton", "click Menus_Script_Handler.FreeModeActive", "click VehicleSelection.Plane_SelectButton 0");
        Assert.Contains("scene Level1", lines);
        Assert.Equal(1, Pref(GameConstant.VehicleModePref));
        Assert.False(GameConstant.isFreeMod);
        Do("wait 2.1");
        Assert.True(Active("objective_dailoug"));
        // After the load delay, the objective dialog shows the free ride text, and pressing OK
        // starts the countdown.
        Assert.Equal("Enjoy Free Ride!", Get<Text>("objectives").text);
        Do("click Gameplay_Script_Handler.Ok_dailoug_pressed");
        Assert.True(Active("countDown"));
    }

    [Fact]
    public void CoinSelectionBrowsesUnlocksAndLoadsTheLevel()
    {
        Menu();
        Do("click VehicleSelection_Handler.initializeData");
        // initializeData shows the mountains scenery after a fresh start; the city test below
        // plays level 6 first and gets the city instead.
        Assert.True(Active("mountains"));
        Assert.False(Active("City"));
        Do("click VehicleSelection_Handler.SelectionButtonEvent Right", "wait 1");
        // The camera move to the next car is checked partway through: after 1 second z lies
        // between 4 and 6, and by 2.1 seconds it has settled at 10.
        Assert.InRange(Obj("vehicleSelection_Cam").transform.position.z, 4f, 6f);
        Do("wait 1.1");
        Assert.Equal(10f, Obj("vehicleSelection_Cam").transform.position.z);
        Assert.True(Active("carLocked"));
        Assert.Equal("500", Get<Text>("carLockedPrice0").text);
        Assert.True(Get<AudioSource>("vehicleRev1").enabled);
        Do("click VehicleSelection_Handler.unlockCar");
        // The 500-coin car is refused with the coins notice until EarnCoins(5). After the unlock,
        // the total reads 0, so exactly 500 was deducted.
        Assert.True(Active("insufficientCoins"));
        EarnCoins(5);
        Do("click VehicleSelection_Handler.unlockCar");
        Assert.Equal(0, Pref("totalCoins_Earned"));
        Assert.Equal(1, Pref("Car1"));
        // The first select opens the colour picker, and the second starts the load. Level1 is
        // absent at 1.9 seconds but present by 2.1, so the load fires between them.
        Do("click VehicleSelection_Handler.selectCurrentCar");
        Assert.True(Active("colorPicker1"));
        Do("click VehicleSelection_Handler.selectCurrentCar", "wait 1.9");
        Assert.DoesNotContain("scene Level1", lines);
        Do("wait 0.2");
        Assert.Contains("scene Level1", lines);
        Assert.Equal(1, Pref("selectedCar"));
    }

    [Fact]
    public void CoinSelectionShowsTheCityForCityLevels()
    {
        Menu();
        // Unlocking six levels and playing level 6 makes the next initializeData show the city
        // scenery.
        UnlockLevels(6);
        PlayLevel(6);
        Do("click Gameplay_Script_Handler.home", "wait 2.1", "click VehicleSelection_Handler.initializeData");
        Assert.True(Active("City"));
        Assert.False(Active("mountains"));
    }

    [Fact]
    public void SettingsSetQualityAndSaveVolumes()
    {
        Menu();
        Do("click Menus_Script_Handler.settingsDialoug true");
        Assert.True(Active("settings_Dialoug"));
        // Quality button 3 gives quality level 5 with anti-aliasing 1, and button 1 gives level 1.
        // The button sprites switch between _ON and _OFF to show the current choice.
        Do("click Menus_Script_Handler.changeQuality_Settings 3");
        Assert.Equal(5, QualitySettings.GetQualityLevel());
        Assert.Equal(1, QualitySettings.antiAliasing);
        Assert.Equal("highButton_ON", Get<Image>("highButton").sprite.name);
        Do("click Menus_Script_Handler.changeQuality_Settings 1");
        Assert.Equal(1, QualitySettings.GetQualityLevel());
        Assert.Equal("lowButton_ON", Get<Image>("lowButton").sprite.name);
        Assert.Equal("highButton_OFF", Get<Image>("highButton").sprite.name);
        // Each slider both applies and saves: volume goes to the listener and savedVolume, music
        // to the Music source and savedMusicVolume.
        Do("value volumeSilder_ref 0.4", "value musicSilder_ref 0.6");
        Assert.Equal(0.4f, AudioListener.volume);
        Assert.Equal(0.4f, PlayerPrefs.GetFloat("savedVolume"));
        Assert.Equal(0.6f, Get<AudioSource>("Music").volume);
        Assert.Equal(0.6f, PlayerPrefs.GetFloat("savedMusicVolume"));
        Do("click Menus_Script_Handler.settingsDialoug false");
        Assert.False(Active("settings_Dialoug"));
    }

    [Fact]
    public void RateFeedbackLinksAndStoreDialog()
    {
        Menu();
        Do("click Menus_Script_Handler.RateUsDialgueActive");
        Assert.True(Active("rateusdialogue"));
        // Rate, dislike, more apps, privacy and store are clicked in one go. The external actions
        // are checked only as printed lines, and the store dialog is checked as an object.
        Do("click Menus_Script_Handler.rateUSButton", "click Menus_Script_Handler.dont_like_rate", "click Menus_Script_Handler.moreAppsButton",
            "click Menus_Script_Handler.privacyButton_Click", "click Menus_Script_Handler.StoreActiveButton");
        Assert.False(Active("rateusdialogue"));
        Assert.True(Printed("store: the game's rating page opens"));
        Assert.True(Printed("mail: a feedback mail to support@samplestudio.example"));
        Assert.True(Printed("browser opens https://play.google.com/store/apps/developer?id=Sample+Studio"));
        Assert.True(Printed("browser opens http://samplestudio.example/privacy/vital/"));
        Assert.True(Active("Store_Dialoug"));
        Do("click Menus_Script_Handler.StoreDeActiveButton", "click Menus_Script_Handler.aboutUsDialoug true");
        Assert.False(Active("Store_Dialoug"));
        Assert.True(Active("aboutUs_Dialoug"));
        Assert.StartsWith("Sample Studio", Get<Text>("aboutUs_Text_UI").text);
        Do("click Menus_Script_Handler.aboutUsDialoug false");
        Assert.False(Active("aboutUs_Dialoug"));
    }

    [Fact]
    public void ExitRewardAddsTwoThousandXpAndOpensTheGarage()
    {
        Menu();
        Do("key Escape");
        Assert.True(Active("ExitRewardDialogue"));
        // Both XP texts carry leading spaces, and the garage text a thousands separator, so the
        // assertions compare exact strings.
        Assert.Equal("   0", Get<Text>("XPText").text);
        // The reward is delayed: XP is still 0 half a second after the click and 2000 by 1.4
        // seconds. The dialog then closes and the garage opens.
        Do("click Menus_Script_Handler.showRewardedAd_Exit", "wait 0.5");
        Assert.Equal(0, Pref("XP"));
        Do("wait 0.9");
        Assert.Equal(2000, Pref("XP"));
        Assert.False(Active("ExitRewardDialogue"));
        Assert.True(Active("garage"));
        Assert.Equal(" 2,000", Get<Text>("XPText_garage").text);
    }

    [Fact]
    public void ExitDialogCloseShowsTheExitAd()
    {
        Menu();
        // Closing the exit dialog instead of watching the video prints the exit interstitial line.
        Do("key Escape", "click Menus_Script_Handler.RewardExitDialogueClose");
        Assert.False(Active("ExitRewardDialogue"));
        Assert.True(Printed("ad: the exit interstitial shows"));
    }

    [Fact]
    public void LevelVideoUnlocksOneMoreLevelUpToAll()
    {
        Menu();
        // One rewarded video raises the unlock count to 2, opening button 2 while button 3 keeps
        // its lock.
        Do("click Menus_Script_Handler.playButton", "click Menus_Script_Handler.showRewardedAd");
        Assert.Equal(2, Pref(GameConstant.unlockLevelsPref));
        Assert.False(Active("LevelButton2Child0"));
        Assert.True(Active("LevelButton3Child0"));
        // Once all levels are unlocked, the unlock-all and video buttons hide, and even button 15
        // has no lock.
        UnlockLevels(16);
        Assert.False(Active("unlockAllButton"));
        Assert.False(Active("rewardedAdsButton"));
        Assert.False(Active("LevelButton15Child0"));
    }

    [Fact]
    public void UnpaidMenuPurchasesUnlockNothing()
    {
        Menu();
        // Eight clicks without payment: six purchases report "not paid", restore reports nothing
        // to restore, and PurchaseSuccessful is called directly for unlock_everything.
        Do("click Menus_Script_Handler.playButton", "click Menus_Script_Handler.RemoveAdsButtonPressed", "click Menus_Script_Handler.unlockAllLevelsButtonPressed",
            "click Menus_Script_Handler.UnlockChalangeLevelsButtonPressed", "click Menus_Script_Handler.UnlockAllButtonPressed",
            "click Menus_Script_Handler.RemoveDamageClick", "click Menus_Script_Handler.DoubleTimeClicked", "click Menus_Script_Handler.RestoreButtonClick",
            "click Menus_Script_Handler.PurchaseSuccessful unlock_everything");
        Assert.Equal(6, lines.Count(l => l.EndsWith(": not paid")));
        Assert.True(Printed("billing: no purchase to restore"));
        Assert.False(AdsUtility.areAdsRemoved());
        Assert.True(Active("RemoveAdsButton"));
        // The four preferences are compared as one array: unlocked levels, unlocked challenges,
        // RemoveDamage and DoubleTime all stay 0, even after the direct success call.
        Assert.Equal(new[] { 0, 0, 0, 0 }, new[] { Pref(GameConstant.unlockLevelsPref), Pref(GameConstant.unlockLevel_challengPrefs), Pref("RemoveDamage"), Pref("DoubleTime") });
        Assert.True(Active("LevelButton2Child0"));
    }

    [Fact]
    public void PaidMenuPurchasesUnlockWhatTheyName()
    {
        Menu();
        PELDERIXInAppPurchases.paidByTest = true;
        Do("click Menus_Script_Handler.playButton", "click Menus_Script_Handler.unlockAllLevelsButtonPressed");
        // Unlocking all levels sets the count to 15 and disables its in-app button, but leaves
        // challenges at 0.
        Assert.Equal(15, Pref(GameConstant.unlockLevelsPref));
        Assert.False(Active("LevelButton15Child0"));
        Assert.False(Get<Button>("careerlevelButton_Inapp").interactable);
        Assert.Equal(0, Pref(GameConstant.unlockLevel_challengPrefs));
        Do("click Menus_Script_Handler.RemoveDamageClick", "click Menus_Script_Handler.DoubleTimeClicked");
        Assert.Equal(1, Pref("RemoveDamage"));
        Assert.Equal(1, Pref("DoubleTime"));
        // The third car is still locked before the unlock-everything purchase.
        Assert.Equal(0, Pref("unLockCar3"));
        Do("click Menus_Script_Handler.UnlockAllButtonPressed");
        Assert.False(Active("Unlockeverything_button"));
        // Unlock-everything opens all 4 challenges, removes ads, hides its own button, and unlocks
        // the vehicles named on the next line.
        Assert.Equal(4, Pref(GameConstant.unlockLevel_challengPrefs));
        Assert.True(AdsUtility.areAdsRemoved());
        Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { Pref("unLockCar4"), Pref("unLockBike4"), Pref("unLockPlane3"), Pref("unLockTruck3") });
    }

    [Fact]
    public void CoinStoreKeepsCoinsFromVideosAndPacks()
    {
        Menu();
        // The first video adds no coins. After EarnCoins(2), disableStore and a second video, the
        // total reads 200.
        Do("click MyStoreHandler.showRewardedAd");
        Assert.Equal(0, Pref("totalCoins_Earned"));
        EarnCoins(2);
        Do("click MyStoreHandler.disableStore", "click MyStoreHandler.showRewardedAd");
        Assert.Equal(200, MyStoreHandler.myStoreInstance.getTotalCoins());
        Do("click MyStoreHandler.buyInApp 2", "click MyStoreHandler.buyInApp 3", "click MyStoreHandler.buyInApp 4");
        // Unpaid packs 2 to 4 each print a billing "not paid" line and close the sheet, leaving
        // the total at 200.
        Assert.Equal(3, lines.Count(l => l.StartsWith("billing: the store asks to pay for coins_pack_") && l.EndsWith(": not paid")));
        Assert.False(Active("inAppSheet"));
        Assert.Equal(200, Pref("totalCoins_Earned"));
        PELDERIXInAppPurchases.paidByTest = true;
        Do("click MyStoreHandler.buyInApp 2", "click MyStoreHandler.buyInApp 3", "click MyStoreHandler.buyInApp 4", "click MyStoreHandler.buyInApp 5");
        // Paid packs 2 to 5 raise 200 to 16200, 16000 in all. Range(0, 5) then checks that cars 0
        // to 4 are each unlocked.
        Assert.Equal(16200, Pref("totalCoins_Earned"));
        Assert.All(Enumerable.Range(0, 5), i => Assert.Equal(1, Pref("Car" + i)));
    }

    [Fact]
    public void CoinStoreLevelPurchasesOpenTheLevels()
    {
        Menu();
        PELDERIXInAppPurchases.paidByTest = true;
        Do("click Menus_Script_Handler.playButton", "click MyStoreHandler.buyInApp 1");
        // Store item 1 sets the unlock count to 11: button 11 opens and button 12 keeps its lock.
        Assert.Equal(11, Pref(GameConstant.unlockLevelsPref));
        Assert.False(Active("LevelButton11Child0"));
        Assert.True(Active("LevelButton12Child0"));
        // Store item 6 removes ads, which hides both the remove-ads and unlock-all buttons.
        Do("click MyStoreHandler.buyInApp 6");
        Assert.True(AdsUtility.areAdsRemoved());
        Assert.False(Active("RemoveAdsButton"));
        Assert.False(Active("unlockAllButton"));
    }

    [Fact]
    public void AchievementsSignInScoresAndSignOut()
    {
        Menu();
        Do("click Menus_Script_Handler.ShowAchievment");
        Assert.True(GoogleGameCenter.isSignedIn());
        Assert.True(Printed("sign-in: the achievements screen shows"));
        // Submitting 500 and then 300 to the same board keeps 500 as the best. It reads back
        // through topScoreInfo with the name Player.
        Do("click GoogleGameCenter.SubmitScore board 500", "click GoogleGameCenter.SubmitScore board 300", "click GoogleGameCenter.getTopScore board",
            "click GoogleGameCenter.showLeaderboard board");
        Assert.Equal(500, GoogleGameCenter.topScoreInfo.score);
        Assert.Equal("Player", GoogleGameCenter.topScoreInfo.name);
        Assert.True(Printed("sign-in: the leaderboard board shows best 500"));
        Do("click GoogleGameCenter.signOut");
        Assert.False(GoogleGameCenter.isSignedIn());
    }

    [Fact]
    public void EmptyBoardKeepsTheDefaultTopScore()
    {
        Menu();
        Do("click GoogleGameCenter.getTopScore empty");
        // An empty board leaves the score at 100 and logs the retrieval error instead of replacing
        // it.
        Assert.Equal(100, GoogleGameCenter.topScoreInfo.score);
        Assert.True(Printed("log: Error retrieving leaderboardi"));
    }

    [Fact]
    public void SoundManagerIsOneInstanceAcrossScenesPlayingMusicAndEffects()
    {
        Menu();
        // The instance is captured on the menu and compared after a level round trip. Single
        // throws on a second copy, so exactly one manager survives the scene changes.
        SoundManager_Script sound = SoundManager_Script._instance;
        PlayLevel(1);
        // Gameplay swaps the Music source to a gpSound clip at volume 0.5; back home, the effects,
        // rain and stop calls act on their own sources.
        Assert.StartsWith("gpSound", Get<AudioSource>("Music").clip.name);
        Assert.Equal(0.5f, Get<AudioSource>("Music").volume);
        Do("click Gameplay_Script_Handler.home", "wait 0.1");
        Assert.Same(sound, Object.FindObjectsOfType<SoundManager_Script>().Single());
        Do("click SoundManager_Script.dingSoundEffect");
        Assert.Equal("dingSound", Get<AudioSource>("Effects").clip.name);
        Do("click SoundManager_Script.playRainMusic_Sound");
        Assert.True(Get<AudioSource>("Rain").isPlaying);
        Do("click SoundManager_Script.gp_Sound_Stop");
        Assert.False(Get<AudioSource>("Music").isPlaying);
    }
}
