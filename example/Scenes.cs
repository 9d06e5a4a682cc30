// The scenes, built in code as the engine builds them from the editor's files: the objects, their
// children and components, and the values set in the editor. Assets are blank named placeholders.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Maps each name in the current scene to the first object created under it, whether by Obj or
    /// by Child.
    /// </summary>
    static Dictionary<string, GameObject> named = new Dictionary<string, GameObject>();

    /// <summary>The editor's On Click of this scene's buttons that can be shut: the call, and its button.</summary>
    internal static Dictionary<string, GameObject> buttons = new Dictionary<string, GameObject>();

    /// <summary>
    /// Each scene starts with empty registries, so names from the previous scene no longer find its
    /// objects; the old objects themselves are not touched here.
    /// </summary>
    static void Begin()
    {
        named = new Dictionary<string, GameObject>();
        buttons = new Dictionary<string, GameObject>();
    }

    /// <summary>This scene's object of that name, made the first time it is asked for.</summary>
    static GameObject Obj(string name)
    {
        // Root objects are made lazily: asking twice for a name returns the same object, and a
        // name first made by Child returns that child.
        if (!named.TryGetValue(name, out GameObject go))
        {
            go = new GameObject(name);
            named[name] = go;
        }
        return go;
    }

    static T Add<T>(string name) where T : Component, new()
    {
        // Reuses the named object and any component of that type it already has.
        return With<T>(Obj(name));
    }

    static GameObject Child(GameObject parent, string name, bool active = true)
    {
        // Always makes a new object, even when the name is taken.
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        go.SetActive(active);
        // Only the first object of a name is registered, so with a FinalParking in every career
        // level, Obj finds CareerLevel0's.
        if (!named.ContainsKey(name)) named[name] = go;
        return go;
    }

    static GameObject[] Children(GameObject parent, string prefix, int count, int children = 0)
    {
        // Child i is named prefix plus i and gets its own children: Children(level, "Vehicle", 5,
        // 9) makes Vehicle0 to Vehicle4, each with nine children such as Vehicle0Child0 to
        // Vehicle0Child8.
        return Enumerable.Range(0, count).Select(i => Many(Child(parent, prefix + i), "Child", children)).ToArray();
    }

    static GameObject[] Objects(string prefix, int from, int to, int children = 0)
    {
        // The range includes both ends and the objects are roots found through Obj: Objects("Car",
        // 1, 4, 1) gives Car1 to Car4, each with one child such as Car1Child0.
        return Enumerable.Range(from, to - from + 1).Select(i => Many(Obj(prefix + i), "Child", children)).ToArray();
    }

    static GameObject Many(GameObject go, string prefix, int children)
    {
        // Children are named after the parent: Many(carLocked, "Price", 1) adds carLockedPrice0,
        // and a count of zero adds none.
        for (int i = 0; i < children; i++) Child(go, go.name + prefix + i);
        return go;
    }

    static T With<T>(GameObject go) where T : Component, new()
    {
        // Returns the component already there, so repeated calls for one object and type share it;
        // otherwise it adds one.
        return go.GetComponent<T>() ?? go.AddComponent<T>();
    }

    static void Hide(params string[] names)
    {
        // Switches each object off by name, creating it first if the scene never asked for it.
        foreach (string name in names) Obj(name).SetActive(false);
    }

    /// <summary>
    /// Gives each reference field that the editor would have set and that is still empty an
    /// object named after the field (with the component of the field's type), or a blank asset;
    /// strings and lists the editor leaves empty are empty.
    /// </summary>
    static T Wire<T>(T component) where T : Component
    {
        // Public fields, and non-public ones marked SerializeField, are filled only while null, so
        // value-type fields are never touched. Strings become empty and arrays empty. A GameObject
        // field gets the object named after the field, a component field gets that object with the
        // component added, and an asset field gets a blank asset with the field's name. Fields of
        // the same name on different components share one object.
        foreach (FieldInfo f in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
        {
            if ((!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) || f.GetValue(component) != null) continue;
            Type t = f.FieldType;
            if (t == typeof(string)) f.SetValue(component, "");
            else if (t.IsArray) f.SetValue(component, Array.CreateInstance(t.GetElementType(), 0));
            else if (t == typeof(GameObject)) f.SetValue(component, Obj(f.Name));
            else if (typeof(Component).IsAssignableFrom(t)) f.SetValue(component, Attach(Obj(f.Name), t));
            else if (typeof(Asset).IsAssignableFrom(t)) f.SetValue(component, Activator.CreateInstance(t, f.Name));
        }
        return component;
    }

    static Component Attach(GameObject go, Type type)
    {
        // The type is known only at run time, so the generic AddComponent is built by reflection;
        // an existing component of that type or a subclass is reused first.
        return Program.Component(go, type)
            ?? (Component)typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(go, null);
    }

    static T[] Assets<T>(string prefix, int count) where T : Asset
    {
        // Assets are named prefix plus index, counting from 0.
        return Enumerable.Range(0, count).Select(i => (T)Activator.CreateInstance(typeof(T), prefix + i)).ToArray();
    }

    public static void Splash()
    {
        Begin();
        // The splash scene is a single object with its component.
        Add<SplashVideo>("SplashVideo");
    }

    public static void MainMenu()
    {
        Begin();
        // The listener sits on the sound manager's own object.
        SoundManager_Script sound = Add<SoundManager_Script>("SoundManager_Script");
        With<AudioListener>(sound.gameObject);
        // Music, ambience, effects, fail or complete, rain.
        foreach (string source in new[] { "Music", "Ambience", "Effects", "Result", "Rain" })
        {
            // Child registers these names, so a manager field named like one of them gets this
            // child from Wire rather than a new root object.
            With<AudioSource>(Child(sound.gameObject, source));
        }
        Wire(sound);

        PELDERIXInAppPurchases billing = Add<PELDERIXInAppPurchases>("PELDERIXInAppPurchases");
        // Eleven product IDs, each wrapped in an SKU.
        billing.SKUS = new[] { "remove_ads", "unlock_levels", "unlock_challenge_levels", "unlock_everything", "coins_pack",
            "unlock_cars", "unlock_bikes", "unlock_planes", "unlock_trucks", "remove_damage", "double_time" }
            .Select(id => new SKU { ID = id }).ToList();

        MyStoreHandler store = Add<MyStoreHandler>("MyStoreHandler");
        store.costOfProduct = new[] { 0, 500, 1000, 1500, 2000 };
        store.videoReward = 100;
        store.firstPack = 1000;
        store.secondPack = 5000;
        store.thirdPack = 10000;
        // The coin store's own product list, in its own order; its object stays inactive, so its Awake never
        // competes with the menu's billing instance.
        store.pelderixInApp = With<PELDERIXInAppPurchases>(Child(store.gameObject, "pelderixInApp", false));
        store.pelderixInApp.SKUS = new[] { "remove_ads", "unlock_levels", "coins_pack_small", "coins_pack_medium", "coins_pack_large",
            "unlock_cars", "unlock_everything" }.Select(id => new SKU { ID = id }).ToList();
        Wire(store);

        Add<GoogleGameCenter>("GoogleGameCenter");

        Menus_Script_Handler menu = Add<Menus_Script_Handler>("Menus_Script_Handler");
        menu.levelParent = Obj("levelParent");
        // LevelButton1 to LevelButton15, each with one child, are moved under levelParent.
        Objects("LevelButton", 1, 15, 1).ToList().ForEach(b => b.transform.parent = menu.levelParent.transform);
        menu.level_challenge = Objects("level_challenge", 1, 4, 1);
        // The challenge parent gets two children, levelChalange_ParentLock0 and
        // levelChalange_ParentLock1.
        menu.levelChalange_Parent = Many(Obj("levelChalange_Parent"), "Lock", 2);
        // All four challenge buttons and their parent start non-interactable, so clicks on them
        // are refused while they stay that way.
        foreach (GameObject button in menu.level_challenge.Append(menu.levelChalange_Parent))
        {
            With<Button>(button).interactable = false;
        }
        // Keys carry the level number as the argument: PlayLevel_challenge 1 maps to
        // level_challenge1, the first array entry.
        for (int i = 1; i <= 4; i++) buttons["Menus_Script_Handler.PlayLevel_challenge " + i] = menu.level_challenge[i - 1];
        buttons["Menus_Script_Handler.ChallengeModeActive"] = menu.levelChalange_Parent;
        With<Image>(Obj("privacyButton"));
        // This build is the Vital store's, as its splash movie is: its privacy link and icon come first.
        menu.vitalStore = true;
        menu.privacyLinks = new[] { "vital", "gss", "titan", "whiplash", "tgf" }.Select(s => "http://samplestudio.example/privacy/" + s + "/").ToArray();
        menu.privacyImages = Assets<Sprite>("privacyImage", 5);
        menu.fb_Link = "https://facebook.example/samplestudio";
        menu.youTube_Link = "https://youtube.example/samplestudio";
        menu.twitterLink = "https://twitter.example/samplestudio";
        menu.gPlus_Link = "https://plus.example/samplestudio";
        menu.aboutUs_text = "Sample Studio: driving, parking and flying missions.";
        // Wired after the manual settings; the garage below copies fields from menu, so this must
        // come first.
        Wire(menu);

        // Add finds the existing Menus_Script_Handler object, so the garage shares it with menu.
        VehicleSelection garage = Add<VehicleSelection>("Menus_Script_Handler");
        garage.XPText = menu.XPText_garage;
        garage.truckselection = menu.vehicleSelection;
        garage.levelselection = menu.level_selection;
        garage.modeSelection = menu.ModeSelectionScreen;
        garage.modeSelection2 = menu.ModeSelectionScreen_OpenWorld;
        garage.freeModeScreen = menu.FreeModeScreen;
        // Four cars, four bikes, three planes and three trucks, each with one child; the
        // select-button and xps arrays below have the same lengths.
        garage.cars = Objects("Car", 1, 4, 1);
        garage.bikes = Objects("Bike", 1, 4, 1);
        garage.planes = Objects("Plane", 1, 3, 1);
        garage.trucks = Objects("Truck", 1, 3, 1);
        garage.CarSelectButtons = Objects("CarSelectButton", 1, 4);
        garage.BikeSelectButtons = Objects("BikeSelectButton", 1, 4);
        garage.PlaneSelectButtons = Objects("PlaneSelectButton", 1, 3);
        garage.TruckSelectButtons = Objects("TruckSelectButton", 1, 3);
        SelectButtons(garage.CarSelectButtons, "VehicleSelection.SelectButton");
        SelectButtons(garage.BikeSelectButtons, "VehicleSelection.Bike_SelectButton");
        SelectButtons(garage.PlaneSelectButtons, "VehicleSelection.Plane_SelectButton");
        SelectButtons(garage.TruckSelectButtons, "VehicleSelection.Truck_SelectButton");
        garage.xps = new[] { 0, 0, 3000, 5000 };
        garage.xps_bike = new[] { 0, 1000, 2000, 3000 };
        garage.xps_plane = new[] { 0, 2000, 4000 };
        garage.xps_truck = new[] { 0, 1500, 3000 };
        Wire(garage);

        VehicleSelection_Handler coins = Add<VehicleSelection_Handler>("VehicleSelection_Handler");
        coins.cameraLookAt_ZAxis = new[] { 0f, 10f, 20f, 30f, 40f };
        // carLocked gets one child, carLockedPrice0, which holds a Text.
        coins.carLocked = Many(Obj("carLocked"), "Price", 1);
        With<Text>(coins.carLocked.transform.GetChild(0).gameObject);
        // Five entries each, index 0 to 4, the same count as cameraLookAt_ZAxis.
        coins.vehicleStats = Objects("vehicleStats", 0, 4);
        coins.colorPicker = Objects("colorPicker", 0, 4);
        coins.vehicleRev = Objects("vehicleRev", 0, 4);
        // Only vehicleRev0's AudioSource starts enabled.
        foreach (GameObject rev in coins.vehicleRev.Skip(1)) With<AudioSource>(rev).enabled = false;
        With<AudioSource>(coins.vehicleRev[0]);
        buttons["VehicleSelection_Handler.selectCurrentCar"] = With<Button>(Obj("selectButton")).gameObject;
        // The Left and Right keys end in the argument as Click converts it, so each direction maps
        // to its own button; leftButton is hidden below, so a Left click is refused while it stays
        // hidden.
        buttons["VehicleSelection_Handler.SelectionButtonEvent Left"] = With<Button>(Obj("leftButton")).gameObject;
        buttons["VehicleSelection_Handler.SelectionButtonEvent Right"] = With<Button>(Obj("rightButton")).gameObject;
        Wire(coins);

        // The sliders come from menu's fields, filled by Wire when empty; each lambda looks up
        // SoundManager_Script._instance when the value changes, not now.
        Volume(menu.volumeSilder_ref, () => SoundManager_Script._instance.changeVolume());
        Volume(menu.musicSilder_ref, () => SoundManager_Script._instance.changeMusic_Vol());
        Hide("loadingScreenObject", "level_selection", "aboutUs_Dialoug", "settings_Dialoug", "inAppSheet", "vehicleSelection",
            "garage", "ModeSelectionScreen", "FreeModeScreen", "ChallengeModeScreen", "ModeSelectionScreen_OpenWorld",
            "rateusdialogue", "ExitRewardDialogue", "Store_Dialoug", "bikeParent", "planeParent", "truckParent", "bikeControls",
            "planeControls", "truckControls", "Lockeddialoge", "Bike_Lockeddialoge", "Plane_Lockeddialoge", "Truck_Lockeddialoge",
            "notEnoughCash", "vehicleSelectionObject", "carLocked", "insufficientCoins", "colorPicker0", "colorPicker1",
            "colorPicker2", "colorPicker3", "colorPicker4", "leftButton");
    }

    /// <summary>The garage shows one select button of a kind at a time; button N selects vehicle N-1.</summary>
    static void SelectButtons(GameObject[] selects, string call)
    {
        // Only the first button of a kind starts visible; the key ends with the index, so
        // "VehicleSelection.Plane_SelectButton 0" is PlaneSelectButton1.
        for (int i = 0; i < selects.Length; i++)
        {
            With<Button>(selects[i]);
            selects[i].SetActive(i == 0);
            buttons[call + " " + i] = selects[i];
        }
    }

    /// <summary>The editor's On Value Changed: the slider calls the sound manager that plays.</summary>
    static void Volume(Slider slider, Action call)
    {
        // The value is set before the listener is added, so setting it does not reach the sound
        // manager.
        slider.value = 1f;
        slider.onValueChanged.AddListener(v => call());
    }

}
