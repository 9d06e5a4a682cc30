using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the example afresh and drives it with the start's own commands; what the
/// run printed is kept in lines. A script that throws fails the test.
/// </summary>
public abstract class Play : IDisposable
{
    protected readonly List<string> lines = new List<string>();

    protected Play()
    {
        Program.Fresh(lines.Add);
    }

    public void Dispose()
    {
        Assert.DoesNotContain(lines, l => l.StartsWith("exception"));
    }

    protected void Do(params string[] commands)
    {
        foreach (string command in commands) Program.Command(command);
    }

    protected static GameObject Obj(string name)
    {
        return Engine.Find(name);
    }

    protected static bool Active(string name)
    {
        return Obj(name).activeInHierarchy;
    }

    protected static T Get<T>(string name)
    {
        return Obj(name).GetComponent<T>();
    }

    protected bool Printed(string text)
    {
        return lines.Any(l => l.Contains(text));
    }

    /// <summary>From the splash to the menu, past its loading screen.</summary>
    protected void Menu()
    {
        Do("wait 2.1");
    }

    /// <summary>Plays that career level from the menu, past the loading screen.</summary>
    protected void PlayLevel(int level)
    {
        Do("click Menus_Script_Handler.playButton", "click Menus_Script_Handler.LevelModeActive",
            "click Menus_Script_Handler.PlayLevel " + level, "wait 1.1");
    }

    /// <summary>Unlocks career levels with rewarded videos until that many are open.</summary>
    protected void UnlockLevels(int count)
    {
        for (int i = 1; i < count; i++) Do("click Menus_Script_Handler.showRewardedAd");
    }

    /// <summary>Gets coins from the coin store's videos.</summary>
    protected void EarnCoins(int videos)
    {
        Do("click MyStoreHandler.initStore");
        for (int i = 0; i < videos; i++) Do("click MyStoreHandler.showRewardedAd");
    }

    /// <summary>The exit reward's video: 2000 XP.</summary>
    protected void EarnXp()
    {
        Do("key Escape", "click Menus_Script_Handler.showRewardedAd_Exit", "wait 1.4", "click VehicleSelection.BackButton");
    }

    /// <summary>Picks that vehicle with coins (unlocking it) and plays the current level with it.</summary>
    protected void PlayWithVehicle(int vehicle)
    {
        EarnCoins(vehicle * 5);
        Do("click VehicleSelection_Handler.initializeData");
        for (int i = 0; i < vehicle; i++) Do("click VehicleSelection_Handler.SelectionButtonEvent Right");
        if (vehicle > 0) Do("click VehicleSelection_Handler.unlockCar");
        Do("click VehicleSelection_Handler.selectCurrentCar", "click VehicleSelection_Handler.selectCurrentCar", "wait 2.1", "wait 1.1");
    }

    protected static int Pref(string key)
    {
        return PlayerPrefs.GetInt(key, 0);
    }
}
