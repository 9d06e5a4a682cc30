using UnityEngine;

/// <summary>
/// The PlayerPrefs keys that the menu and the gameplay share, and the choices made in the menu
/// that the next scene reads.
/// </summary>
public class GameConstant
{
    // 0 career, 1 free ride, -1 challenge.
    public const string ModePref = "GameMode";
    // "yes" while challenge mode is chosen.
    public const string challengeModePref = "ChallengeMode";
    public const string currentLevelpref = "CurrentLevel";
    public const string unlockLevelsPref = "UnlockedLevels";
    public const string unlockLevel_challengPrefs = "UnlockedChallengeLevels";
    public const string challenge_currentLevelPref = "ChallengeCurrentLevel";
    // "Yes" when a level goes back to the menu's mode screen.
    public const string Going_MainMenuPrefs = "GoingMainMenu";
    // Free ride vehicle: 0 car, 1 plane, 2 bike, 3 truck.
    public const string VehicleModePref = "VehicleMode";

    // The vehicle slot a level shows: 0 to 3 cars and trucks, 4 the plane.
    public static int vehicleNo;
    public static int vehicle_no, bike_no, plane_no, truck_no;
    public static int Red_carTexture_no, Grey_carTexture_no, Bike_Texture_no, Plane_Texture_no, Truck_Texture_no;
    public static bool isFreeMod, isHomeScreen, isModeScreen;
}
