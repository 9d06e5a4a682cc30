// The gameplay scene, Level1: the gameplay handler with its dialogs, bars and controls, the career
// levels CareerLevel0 (unused) to CareerLevel15, the challenge levels ChallengeLevel0 (unused) to
// ChallengeLevel4, free ride, and the triggers of CareerLevel1, CareerLevel2, CareerLevel5 and
// ChallengeLevel1.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;
using UnityStandardAssets.Vehicles.Aeroplane;

public static partial class Scenes
{
    /// <summary>
    /// Builds the gameplay scene in a fixed order. Begin clears the name registry, then the handler
    /// and the UI objects are set up and the levels with their special parts are built. Wire then
    /// fills only the handler fields that are still empty. Hide runs last, so every object named
    /// above already exists, with its components, when it is switched off.
    /// </summary>
    public static void Level1()
    {
        Begin();
        Gameplay_Script_Handler gp = Add<Gameplay_Script_Handler>("Gameplay_Script_Handler");
        gp.isRain = true;
        gp.timeAllow = new[] { 120, 120, 150, 0, 0, 150, 0, 0, 150, 180, 0, 0, 180, 0, 0 };
        gp.daycolor = new Color(0.8f, 0.8f, 0.8f);
        gp.nightcolor = new Color(0.1f, 0.1f, 0.2f);
        // Assets makes blank textures named by index, here car1Texture0 and car1Texture1; the
        // other vehicle arrays follow the same pattern with their own counts.
        gp.car1Texture = Assets<Texture>("car1Texture", 2);
        gp.car2Texture = Assets<Texture>("car2Texture", 2);
        gp.planeTexture = Assets<Texture>("planeTexture", 3);
        gp.bikeTexture = Assets<Texture>("bikeTexture", 4);
        gp.truckTexture = Assets<Texture>("truckTexture", 3);

        With<Image>(Obj("parkingFiller")).fillAmount = 0f;
        With<RCC_MobileButtons>(Obj("RccCanvas"));
        // Children makes planeControl0 to planeControl3 under planeControls; only index 3, the
        // fourth, gets a Scrollbar.
        With<Scrollbar>(Children(Obj("planeControls"), "planeControl", 4)[3]);
        // Many names children after their parent, so countDown gets the single child
        // countDownChild0 and countDown_car gets countDown_carChild0 to countDown_carChild2.
        Many(Obj("countDown"), "Child", 1);
        Many(Obj("countDown_car"), "Child", 3);
        Many(Obj("planealtitudeBar"), "Child", 2);
        Many(Obj("planespeedBar"), "Child", 2);
        With<Button>(Obj("boostButton"));
        // The key has no arguments, so it matches a click on PlaneBoostButton given none; that
        // click is refused while boostButton is inactive or its Button is not interactable.
        buttons["Gameplay_Script_Handler.PlaneBoostButton"] = Obj("boostButton");
        With<Image>(Child(Obj("boostButton"), "boostFiller"));
        GameObject planeCamera = Child(Child(Obj("planecam"), "planeCamPivot"), "PlaneCamera");
        With<AudioListener>(planeCamera);
        With<CameraFilterPack_Blur_Radial>(planeCamera).enabled = false;
        With<Animation>(Obj("healthBar")).enabled = false;
        With<Image>(Child(Obj("healthBar"), "health"));
        With<Image>(Obj("fuelBar"));
        // Set here because Wire skips any field that already holds a value.
        gp.GasFiller = With<Image>(Child(Obj("fuelBar"), "GasFiller"));
        With<Image>(Obj("timerFiller_sprite")).fillAmount = 0f;
        With<Image>(Obj("timerFiller_plane_sprite")).fillAmount = 0f;
        // The timer lives on a child of timeBar, and timeBar is in the hide list at the end, so
        // the timer starts inactive in the hierarchy.
        TimeScript timer = With<TimeScript>(Child(Obj("timeBar"), "TimeScript"));
        timer.TimerText = With<Text>(Child(Obj("timeBar"), "TimerText"));
        timer.TimerVal = 100;
        timer.mm_ss = true;
        // Both revive dialogs get the same layout and a countdown starting at 10.
        ReviveDialog(Obj("RewardedVideoDialogue"));
        ReviveDialog(Obj("RewardedVideoDialogue_Plane"));

        gp.totalLevels_Parent = Obj("totalLevels_Parent");
        // Sixteen career levels, CareerLevel0 to CareerLevel15, all inactive under
        // totalLevels_Parent; index i of totalLevels is CareerLevel i, which the calls for levels
        // 1, 2 and 5 below rely on.
        gp.totalLevels = Enumerable.Range(0, 16).Select(i => CareerLevel(gp, i)).ToArray();
        // Five challenge levels go under ChallengeModeData, which is hidden at the end.
        gp.challengeLevels = Enumerable.Range(0, 5).Select(i => ChallengeLevel(Obj("ChallengeModeData"), i)).ToArray();
        // While FreeModeData, hidden below, stays inactive, this Player-tagged car is not active
        // in the hierarchy, so the touch command's search passes over it.
        Player(Child(Obj("FreeModeData"), "FreeRideCar"));
        // These run after CareerLevel so they can give levels 1, 2 and 5 the parking spots
        // CareerLevel left unset for them.
        Level1Triggers(gp.totalLevels[1]);
        Level2Rings(gp.totalLevels[2]);
        Airport(gp, gp.totalLevels[5]);
        // Must follow every manual assignment, including those in Airport, because Wire fills only
        // fields that are still null, giving each an object named after the field.
        Wire(gp);

        // The listeners are added after Wire, so a field the handler left empty already holds its
        // named object here.
        gp.ForklifterActiveButton.onValueChanged.AddListener(on => gp.ForkLifterControlsToggle());
        gp.planeCamButton.onValueChanged.AddListener(on => gp.PlaneCamSwitch());
        // Any name not made earlier is created by Obj here just to be switched off. Hiding a
        // parent leaves its children switched on themselves but inactive in the hierarchy.
        Hide("objective_dailoug", "loadingScreenObject", "pause_dailoug", "level_fail", "level_complete", "inappDialogue_fail",
            "inappDialogue_complete", "totalLevels_Parent", "rate_us_dialoug", "parkingFiller", "planeControls", "forkLifterControls",
            "bikeControls", "timeBar", "countDown", "countDownText", "countDown_car", "planeHealthButton", "planeHealthsheet",
            "FreeModeData", "ChallengeModeData", "RewardedVideoDialogue", "RewardedVideoDialogue_Plane", "fuelWarning", "fuelHelp",
            "directionallight_night", "pointslights", "planeMap", "FunButton", "DriverCatgory", "cashtext", "slowdownText",
            "tiltHelp", "ringCollectHelp", "Ramp", "SliderPlane", "runwayText", "runwayPlane", "plane_dummy", "border",
            "NotEnoughCash", "gasfilling_Dummy", "cutScene", "dummyPlane", "levelendCam", "collectCheckPointText");
    }

    /// <summary>A revive dialog whose countdown text sits in the dialog.</summary>
    static void ReviveDialog(GameObject dialog)
    {
        // The timer and its text are separate children of the dialog, RewardTimer and
        // RewardTimerText.
        RewardTimer timer = With<RewardTimer>(Child(dialog, "RewardTimer"));
        timer.TimerText = With<Text>(Child(dialog, "RewardTimerText"));
        timer.TimerVal = 10;
    }

    /// <summary>
    /// The touch command takes the first active Player-tagged object and passes its Collider.
    /// CareerLevel and Airport later read back the Rigidbody added here.
    /// </summary>
    static GameObject Player(GameObject vehicle)
    {
        vehicle.tag = "Player";
        With<BoxCollider>(vehicle);
        With<Rigidbody>(vehicle);
        return vehicle;
    }

    static GameObject CareerLevel(Gameplay_Script_Handler gp, int number)
    {
        // Each level starts inactive; because Child registers a name only once, CareerLevelN maps
        // to this object.
        GameObject level = Child(gp.totalLevels_Parent, "CareerLevel" + number, false);
        LevelViewModel_Handler view = With<LevelViewModel_Handler>(level);
        view.isVehicleLevel = true;
        view.objectiveText = "Level " + number + ": drive to the parking spot and park.";
        view.secObjective = new string[0];
        // Vehicles 0 to 3 are cars and trucks, 4 the plane; child 8 is the crash effect.
        view.VehicleNo = Children(level, "Vehicle", 5, 9).Select(Player).ToArray();
        // All five vehicles, and the ninth child of each, start inactive.
        foreach (GameObject vehicle in view.VehicleNo)
        {
            vehicle.SetActive(false);
            vehicle.transform.GetChild(8).gameObject.SetActive(false);
        }
        // Only the first four get the car controller; the fifth gets the plane controller below.
        foreach (GameObject car in view.VehicleNo.Take(4)) With<RCC_CarControllerV3>(car);
        With<AeroplaneController>(view.VehicleNo[4]);
        // The Rigidbody exists because Player added it; the plane starts kinematic.
        view.VehicleNo[4].GetComponent<Rigidbody>().isKinematic = true;
        view.levelCompleteCam = Child(level, "levelCompleteCam", false);
        view.cutScene = Child(level, "levelCutScene", false);
        // Only CareerLevel3 has a cut scene, three seconds long.
        if (number == 3)
        {
            view.containsCutScene = true;
            view.cutSceneLength = 3f;
        }
        // Levels 1, 2 and 5 get their spots from Level1Triggers, Level2Rings and Airport. Every
        // other level, 0 included, gets one active final FinalParking, and since Child registers
        // only the first object of a name, Obj("FinalParking") would return CareerLevel0's.
        if (number != 1 && number != 2 && number != 5) view.parkingSpots = new[] { Parking(level, "FinalParking", true, true) };
        return level;
    }

    static GameObject ChallengeLevel(GameObject parent, int number)
    {
        GameObject level = Child(parent, "ChallengeLevel" + number, false);
        // The text keeps the level number, so ChallengeLevel3 reads "Challenge 3: ...".
        With<ChalangeModehandler>(level).objectiveText = "Challenge " + number + ": park before the time runs out.";
        Player(Child(level, "ChallengeCar"));
        // ChallengeLevel0 gets no parking spot; levels 1 to 4 each get an active final
        // ChallengeParking.
        if (number > 0) Parking(level, "ChallengeParking", true, true);
        return level;
    }

    static GameObject Parking(GameObject level, string name, bool final, bool active)
    {
        // The spot is a child of the level, switched on or off as asked, with final stored on its
        // VehicleParking_Handler.
        GameObject spot = Child(level, name, active);
        With<VehicleParking_Handler>(spot).isFinal = final;
        With<BoxCollider>(spot);
        return spot;
    }

    static T Trigger<T>(GameObject level) where T : MonoBehaviour, new()
    {
        // The child is named after the type, so Trigger<RainTriger> makes a child RainTriger
        // holding a RainTriger. Wire runs first, so a field the caller assigns afterwards replaces
        // what Wire put there.
        return Wire(With<T>(Child(level, typeof(T).Name)));
    }

    static void Level1Triggers(GameObject level)
    {
        // The first spot is active and not final; the second, the final one, starts inactive.
        level.GetComponent<LevelViewModel_Handler>().parkingSpots = new[] { Parking(level, "Parking1", false, true), Parking(level, "Parking2", true, false) };
        // Assigned after Wire, so the revive dialog replaces any object Wire gave Dialogue.
        Trigger<HitCountTriger>(level).Dialogue = Obj("RewardedVideoDialogue");
        With<Rigidbody>(Trigger<destructionProps>(level).gameObject).isKinematic = true;
        Trigger<WaterHitTriger>(level);
        TrafficAI traffic = With<TrafficAI>(Child(level, "TrafficAI"));
        // Four wheels, wheel0 to wheel3, under the traffic car.
        traffic.wheels = Children(traffic.gameObject, "wheel", 4);
        With<SWS.splineMove>(traffic.gameObject);
        With<SWS.splineMove>(Trigger<TrafficControlScript>(level).gameObject);
        Trigger<SlowDownTriger>(level);
        Trigger<TiltHelp>(level);
        Trigger<RingColectingHelp>(level);
        Trigger<truckAnimScript>(level);
        // Obj makes rcccam if nothing has named it yet.
        With<CameraFilterPack_Atmosphere_Rain_Pro_3D>(Obj("rcccam"));
        Trigger<RainTriger>(level);
    }

    static void Level2Rings(GameObject level)
    {
        // One object carries both the calculator and the counter the rings point to.
        GameObject counter = Child(level, "Total_Rings_Count");
        Rings_Calculator_AQ rings = With<Rings_Calculator_AQ>(counter);
        // Two rings to collect, matching Ring1 and Ring2 below.
        rings.total_Rings_TOget = 2;
        // The same inactive final spot is both the calculator's target and the level's only
        // parking spot.
        rings.parking_spot = Parking(level, "RingsParking", true, false);
        level.GetComponent<LevelViewModel_Handler>().parkingSpots = new[] { rings.parking_spot };
        Total_Rings_Count total = Wire(With<Total_Rings_Count>(counter));
        foreach (GameObject ring in new[] { Child(level, "Ring1"), Child(level, "Ring2") })
        {
            With<Opponent_Ring_Counter>(ring).total_Rings_Count = total;
            // Each ring's sprite child is named after it, as Ring1Sprite.
            With<SpriteRenderer>(Child(ring, ring.name + "Sprite"));
        }
    }

    static void Airport(Gameplay_Script_Handler gp, GameObject level)
    {
        // Reads vehicle 4, the plane, which CareerLevel gave its Rigidbody and
        // AeroplaneController, so this must run after totalLevels is built.
        GameObject plane = level.GetComponent<LevelViewModel_Handler>().VehicleNo[4];
        gp.plane = plane.GetComponent<Rigidbody>();
        gp.planecontroler = plane.GetComponent<AeroplaneController>();
        // FuelPlane starts inactive and is shared by the handler, the gas filler and the crash
        // handler below.
        gp.FuelPlane = Child(level, "FuelPlane", false);
        With<SWS.splineMove>(gp.FuelPlane);
        Child(gp.FuelPlane, "FuelPipe");

        GameObject landing = Child(level, "Landing");
        // The landing area's collider starts disabled. It serves as the level's parking spot and
        // as the target of the checkpoints and the runway script.
        With<BoxCollider>(landing).enabled = false;
        Child(landing, "LandingMark", false);
        dummyPlaneActive lander = With<dummyPlaneActive>(landing);
        // Set before Wire, so Wire leaves realPlane alone.
        lander.realPlane = plane;
        Wire(lander);
        level.GetComponent<LevelViewModel_Handler>().parkingSpots = new[] { landing };

        GameObject checkpoints = Child(level, "TotalCheckPoints");
        With<TotalCheckPoints>(checkpoints);
        foreach (GameObject checkpoint in new[] { Child(checkpoints, "Checkpoint1"), Child(checkpoints, "Checkpoint2") })
        {
            RingCollisionEnabler ring = With<RingCollisionEnabler>(checkpoint);
            ring.parking = landing;
            // Only Checkpoint2 is marked as the last ring.
            ring.lastRing = checkpoint.name == "Checkpoint2";
            With<bl_MiniMapItem>(checkpoint);
        }
        // Child indices follow creation order: child 0 is Checkpoint1 and child 1 is Checkpoint2,
        // so Checkpoint1's next ring is Checkpoint2.
        checkpoints.transform.GetChild(0).GetComponent<RingCollisionEnabler>().nextRing = checkpoints.transform.GetChild(1).gameObject;

        RunWayBusyScript runway = With<RunWayBusyScript>(Child(level, "RunWayBusyScript"));
        // runwayPlane is also in the hide list at the end of Level1, so it starts inactive.
        runway.plane = Obj("runwayPlane");
        runway.parking = landing;
        Wire(runway);

        GasFillingHandler gas = With<GasFillingHandler>(Child(level, "GasFillingHandler"));
        With<BoxCollider>(gas.gameObject);
        gas.plane = plane;
        gas.Fuelplane = gp.FuelPlane;
        // gasfilling_Dummy and cutScene are created here by Obj and hidden at the end of Level1.
        With<Image>(Child(Obj("gasfilling_Dummy"), "gasFiller")).fillAmount = 0f;
        With<Animation>(Child(Obj("cutScene"), "pipe"));
        Child(Obj("cutScene"), "cutSceneCamera");
        // The cut scene's rain filter starts disabled.
        With<CameraFilterPack_Atmosphere_Rain_Pro_3D>(Child(Obj("cutScene"), "cutSceneRain")).enabled = false;
        Wire(gas);

        PlaneCrashed_FuelEnd crash = With<PlaneCrashed_FuelEnd>(Child(level, "PlaneCrashed_FuelEnd"));
        crash.realPlane = plane;
        crash.fuelPlane = gp.FuelPlane;
        // The crash cut scene is an inactive child of the level.
        crash.plane_Crashed_cutscene = Child(level, "plane_Crashed_cutscene", false);
        With<LevelFailCrash>(crash.plane_Crashed_cutscene);

        Trigger<fuelHelpTriger>(level);
        Trigger<TyreOpenTriger>(level);
        RunWay_Lights_Handler lights = With<RunWay_Lights_Handler>(Child(level, "RunWay_Lights_Handler"));
        // Four runway lights, runwayLight0 to runwayLight3, each with its renderer switched off.
        lights.delay = 0.1f;
        foreach (GameObject light in Children(lights.gameObject, "runwayLight", 4)) With<MeshRenderer>(light).enabled = false;
        With<rotatingyaxis>(Child(level, "rotatingyaxis"));
        Trigger<CityLights>(level);
    }
}
