// The start: does the engine's part on a phone. It gives the engine stand-in a builder for each
// scene, loads scene 0 and then reads commands (from standard input or the file named as the
// argument), one a line, printing what happens. See README.md for the commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;
using UnityStandardAssets.Vehicles.Aeroplane;

/// <summary>
/// The state-changing commands key, value, enter and exit always end with one Engine.Frame, and
/// click does when it reaches the call, so their effects show in the next command's output.
/// </summary>
public static class Program
{
    /// <summary>What only the store's paid answer calls; no button does.</summary>
    static readonly string[] paidOnly = { "VehicleSelection.UnlockAllCarMech", "VehicleSelection.UnlockAllBikeMech",
        "VehicleSelection.UnlockAllPlaneMech", "VehicleSelection.UnlockAllTruckMech", "MyStoreHandler.setTotalCoins" };

    /// <summary>The plugin stand-ins whose public fields are the state the scripts set.</summary>
    static readonly Type[] plugins = { typeof(AeroplaneController), typeof(AutoCam), typeof(RCC_MobileButtons),
        typeof(RCC_CarControllerV3), typeof(SWS.splineMove), typeof(CameraFilterPack_Blur_Radial) };

    /// <summary>
    /// Reads until the input ends, passing each line to Command on its own.
    /// </summary>
    public static void Main(string[] args)
    {
        Fresh();
        // A first argument is read as a file of commands; without one, standard input is read.
        TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
        string line;
        while ((line = input.ReadLine()) != null) Command(line);
    }

    /// <summary>Starts the game afresh, as a new process does, and loads scene 0.</summary>
    public static void Fresh(Action<string> output = null)
    {
        // The builders are registered only on the first call, so a later Fresh keeps the same
        // list; Splash is added first and so is scene 0.
        if (Engine.Scenes.Count == 0)
        {
            Engine.Scenes.Add(new KeyValuePair<string, Action>("Splash", Scenes.Splash));
            Engine.Scenes.Add(new KeyValuePair<string, Action>("Main_Menu", Scenes.MainMenu));
            Engine.Scenes.Add(new KeyValuePair<string, Action>("Level1", Scenes.Level1));
        }
        Engine.Reset();
        // A null output leaves Engine.Output as Reset left it.
        if (output != null) Engine.Output = output;
        Engine.Start();
    }

    public static void Command(string line)
    {
        // Everything from the first # on is a comment. A null separator splits on white space and
        // empty pieces are dropped, so "value slider 0.5 # half" gives the words value, slider and
        // 0.5.
        int hash = line.IndexOf('#');
        string[] words = (hash >= 0 ? line.Substring(0, hash) : line).Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        // A blank or comment-only line does nothing.
        if (words.Length == 0) return;
        string arg = words.Length > 1 ? words[1] : "";
        try
        {
            Run(words[0], arg, words);
        }
        catch (Exception e) when (e is FormatException || e is ArgumentException || e is InvalidCastException || e is OverflowException)
        {
            // Bad numbers, unknown enum names and failed conversions print this message; other
            // exceptions are not caught here.
            Engine.Output("cannot read: " + line.Trim());
        }
    }

    static void Run(string command, string arg, string[] words)
    {
        switch (command)
        {
            // The words after the target become the method's arguments.
            case "click": Click(arg, words.Skip(2).ToArray()); break;
            // Only the third word is taken; a missing one is passed as an empty string, which a
            // toggle reads as off and a slider cannot parse.
            case "value": Value(arg, words.Length > 2 ? words[2] : ""); break;
            case "enter": Touch(arg, true); break;
            case "exit": Touch(arg, false); break;
            case "key":
                // Enum.Parse matches a KeyCode name; an unknown name throws ArgumentException,
                // which Command reports.
                Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), arg));
                Engine.Frame();
                break;
            // Seconds are read with a dot decimal, whatever the machine's culture.
            case "wait": Engine.Run(float.Parse(arg, CultureInfo.InvariantCulture)); break;
            case "show": Show(arg); break;
            case "prefs":
                foreach (KeyValuePair<string, object> p in Engine.Prefs()) Engine.Output("pref " + p.Key + " = " + Format(p.Value));
                break;
            default: Engine.Output("unknown command: " + command); break;
        }
    }

    /// <summary>What a button's On Click does: calls the method on the component of that type.</summary>
    static void Click(string target, string[] args)
    {
        // The type is everything before the last dot and the method everything after it. A target
        // without a dot, or starting with one, gives no type and so no method.
        int dot = target.LastIndexOf('.');
        Type type = dot > 0 ? typeof(Engine).Assembly.GetType(target.Substring(0, dot)) : null;
        // Only the name and the argument count pick the method; among overloads with the same
        // count, the first returned wins.
        MethodInfo method = type?.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
            .FirstOrDefault(m => m.Name == target.Substring(dot + 1) && m.GetParameters().Length == args.Length);
        if (method == null)
        {
            Engine.Output("no method " + target + " with " + args.Length + " argument(s)");
            return;
        }
        // Types that are not MonoBehaviours are refused even when the method exists.
        if (!typeof(MonoBehaviour).IsAssignableFrom(type))
        {
            Engine.Output("no button calls " + target + ": " + type.Name + " is not one of the game's components");
            return;
        }
        // The store calls these back; no button does.
        if ((typeof(IGSSInAppPurchases).IsAssignableFrom(type) && method.Name == "PurchaseSuccessful") || paidOnly.Contains(type.Name + "." + method.Name))
        {
            Engine.Output("no button calls " + target + ": only the store does");
            return;
        }
        object component = null;
        if (!method.IsStatic)
        {
            // Active objects are searched first, and OrderBy keeps the original order within each
            // group; a subclass of the type also matches. Static methods need no component and get
            // a null target.
            component = Engine.Objects().OrderBy(o => o.activeInHierarchy ? 0 : 1)
                .Select(o => Component(o, type)).FirstOrDefault(c => c != null);
            if (component == null)
            {
                Engine.Output("no " + type.Name + " in the scene");
                return;
            }
        }
        ParameterInfo[] parameters = method.GetParameters();
        object[] values = new object[args.Length];
        for (int i = 0; i < args.Length; i++)
        {
            Type p = parameters[i].ParameterType;
            // Enum parameters take a name; the rest go through Convert.ChangeType with invariant
            // culture, so "2" becomes int 2 and "0.5" float 0.5.
            values[i] = p.IsEnum ? Enum.Parse(p, args[i]) : Convert.ChangeType(args[i], p, CultureInfo.InvariantCulture);
        }
        // A shut button ignores the touch.
        if (Scenes.buttons.TryGetValue(target + string.Concat(values.Select(v => " " + v)), out GameObject button)
            && !(button.activeInHierarchy && button.GetComponent<Button>().interactable))
        {
            // Reached when the call with its converted arguments is registered to a button, as in
            // "VehicleSelection.SelectButton 0", and that button is inactive or not interactable;
            // unregistered calls are never refused here.
            Engine.Output(button.name + " is not interactable");
            return;
        }
        try
        {
            method.Invoke(component, values);
        }
        catch (TargetInvocationException e)
        {
            // An exception thrown inside the called method is unwrapped and reported with the
            // target, and the frame below still runs.
            Engine.Report(e.InnerException, target);
        }
        Engine.Frame();
    }

    /// <summary>Moves a slider, scrollbar or toggle as a finger does.</summary>
    static void Value(string name, string value)
    {
        GameObject go = Find(name);
        if (go == null) return;
        Toggle toggle = go.GetComponent<Toggle>();
        Slider slider = go.GetComponent<Slider>();
        // A toggle is on only for true or 1; any other word turns it off.
        if (toggle != null) toggle.isOn = value == "true" || value == "1";
        else if (slider != null) slider.value = float.Parse(value, CultureInfo.InvariantCulture);
        else Engine.Output(name + " has no slider, scrollbar or toggle");
        // One frame runs even when the object has neither component.
        Engine.Frame();
    }

    /// <summary>The player's vehicle (tagged Player) enters or leaves a trigger.</summary>
    static void Touch(string name, bool enter)
    {
        GameObject trigger = Find(name);
        // The first active object tagged Player is the one that touches; inactive level vehicles
        // are passed over.
        GameObject player = Engine.Objects().FirstOrDefault(o => o.activeInHierarchy && o.CompareTag("Player"));
        if (trigger == null) return;
        if (player == null)
        {
            Engine.Output("no vehicle tagged Player is active");
            return;
        }
        if (enter) Engine.Enter(player.GetComponent<Collider>(), trigger);
        else Engine.Exit(player.GetComponent<Collider>(), trigger);
        Engine.Frame();
    }

    static GameObject Find(string name)
    {
        GameObject go = Engine.Find(name);
        if (go == null) Engine.Output("no object " + name);
        return go;
    }

    static void Show(string name)
    {
        GameObject go = Find(name);
        if (go == null) return;
        // Three states: active in the hierarchy, switched on but under an inactive parent, or
        // switched off.
        List<string> parts = new List<string> { go.activeInHierarchy ? "active" : go.activeSelf ? "active, under an inactive parent" : "inactive" };
        foreach (Component c in Engine.Components(go))
        {
            // Cases are tried from the top, so the Behaviour cases catch only what no earlier case
            // matched. The plugin case lists the public fields that type declares itself, and a
            // component matching no case is left out.
            string state = c switch
            {
                Text t => "text \"" + t.text + "\" " + t.color + (t.enabled ? "" : " disabled"),
                Image i => "fill " + Format(i.fillAmount) + (i.sprite != null ? " sprite " + i.sprite : "") + (i.enabled ? "" : " disabled"),
                Scrollbar s => "value " + Format(s.value),
                Slider s => "value " + Format(s.value),
                Toggle t => "isOn " + t.isOn,
                Button b => "interactable " + b.interactable,
                AudioSource a => "clip " + (a.clip != null ? a.clip.name : "none") + (a.isPlaying ? " playing" : "") + " volume " + Format(a.volume) + (a.enabled ? "" : " disabled"),
                Animation a => "clip " + (a.clipName ?? "none") + (a.enabled ? "" : " disabled"),
                Rigidbody r => "kinematic " + r.isKinematic,
                Transform t => "position " + Format(t.position) + " localPosition " + Format(t.localPosition) + " rotation " + Format(t.eulerAngles),
                Behaviour b when plugins.Contains(b.GetType()) => (b.enabled ? "enabled" : "disabled") + string.Concat(b.GetType()
                    .GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).Select(f => " " + f.Name + " " + Format(f.GetValue(b)))),
                Behaviour b => b.enabled ? "enabled" : "disabled",
                _ => null
            };
            if (state != null) parts.Add(c.GetType().Name + " " + state);
        }
        Engine.Output(name + ": " + string.Join("; ", parts));
    }

    static string Format(object value)
    {
        // A Vector3 prints as (x, y, z), each part formatted as a float.
        if (value is Vector3 v) return "(" + Format(v.x) + ", " + Format(v.y) + ", " + Format(v.z) + ")";
        // Floats keep at most three decimals with a dot: 0.12345 prints 0.123, and 1 prints 1.
        return value is float f ? f.ToString("0.###", CultureInfo.InvariantCulture) : value.ToString();
    }

    /// <summary>The object's component of that type, if it has one.</summary>
    internal static Component Component(GameObject go, Type type)
    {
        // IsInstanceOfType lets a subclass match; the first matching component is returned, or
        // null when there is none.
        return Engine.Components(go).FirstOrDefault(type.IsInstanceOfType);
    }
}
