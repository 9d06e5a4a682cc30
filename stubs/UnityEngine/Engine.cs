// Stand-in for the game engine's player loop: frames, messages, coroutines, trigger contacts,
// scene loads, keys, time, logging and saved preferences. Engine is what the host (example/)
// drives: it fills Scenes with a builder for each scene, then starts and runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>The build's scenes in build order: a name and what creates its objects.</summary>
        public static readonly List<KeyValuePair<string, Action>> Scenes = new List<KeyValuePair<string, Action>>();

        /// <summary>Where every printed line goes.</summary>
        public static Action<string> Output = Console.WriteLine;

        public static int frameCount;
        public static string sceneName;

        static List<GameObject> objects = new List<GameObject>();
        static List<Coroutine> coroutines = new List<Coroutine>();
        static List<Object> doomed = new List<Object>();
        static List<Contact> contacts = new List<Contact>();
        internal static List<KeyCode> keys = new List<KeyCode>();
        internal static int pendingScene = -1;
        static bool building;
        static readonly Dictionary<FieldInfo, object> snapshot = new Dictionary<FieldInfo, object>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        class Contact
        {
            public Collider collider;
            public GameObject trigger;
            public bool touching;
        }

        /// <summary>
        /// A fresh start, as a new process would have: every static field of the game and its
        /// stand-ins goes back to its first value, and their lists and tables are emptied.
        /// </summary>
        public static void Reset()
        {
            IEnumerable<FieldInfo> fields = typeof(Engine).Assembly.GetTypes()
                .Where(t => !t.ContainsGenericParameters)
                .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                .Where(f => !f.IsLiteral && !f.IsInitOnly);
            if (snapshot.Count == 0)
            {
                foreach (FieldInfo f in fields) snapshot[f] = f.GetValue(null);
            }
            foreach (KeyValuePair<FieldInfo, object> entry in snapshot)
            {
                entry.Key.SetValue(null, entry.Value);
                (entry.Value as IList)?.Clear();
                (entry.Value as IDictionary)?.Clear();
            }
        }

        /// <summary>Loads scene 0, as the player does when the game starts.</summary>
        public static void Start()
        {
            pendingScene = 0;
            EndOfFrame();
        }

        public static void Frame()
        {
            frameCount++;
            // Every frame lasts a fixed 0.02 s scaled by timeScale, unlike Unity, where deltaTime
            // follows the real time a frame took; so Run(1f) is exactly 50 frames, and with
            // timeScale 0 no WaitForSeconds ever ends.
            Time.deltaTime = 0.02f * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour b in Behaviours())
            {
                if (b.live && !b.started)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            }
            Broadcast("Update");
            // FixedUpdate runs exactly once per frame and after Update here, whereas Unity runs it
            // on its own fixed step before Update, zero or more times in a frame.
            Broadcast("FixedUpdate");
            // OnTriggerStay is sent once per frame for each contact still valid, not once per
            // fixed physics step as in Unity.
            foreach (Contact c in contacts.ToArray()) Touch(c, "OnTriggerStay");
            StepCoroutines();
            Broadcast("LateUpdate");
            keys.Clear();
            EndOfFrame();
        }

        /// <summary>Runs frames for that much real time.</summary>
        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / 0.02f); i++) Frame();
        }

        public static void PressKey(KeyCode key)
        {
            keys.Add(key);
        }

        /// <summary>The collider comes into the trigger object and stays there until Exit.</summary>
        public static void Enter(Collider collider, GameObject trigger)
        {
            Contact c = new Contact { collider = collider, trigger = trigger };
            contacts.Add(c);
            Touch(c, null);
        }

        public static void Exit(Collider collider, GameObject trigger)
        {
            foreach (Contact c in contacts.Where(c => c.collider == collider && c.trigger == trigger).ToArray())
            {
                contacts.Remove(c);
                if (c.touching && Valid(c)) SendAll(trigger, "OnTriggerExit", collider);
            }
        }

        /// <summary>The first active object of that name, else the first inactive one.</summary>
        public static GameObject Find(string name)
        {
            // Falls back to an inactive object when no active one has the name, whereas Unity's
            // GameObject.Find returns only active objects.
            return objects.Where(o => o.name == name).OrderBy(o => o.activeInHierarchy ? 0 : 1).FirstOrDefault();
        }

        public static IEnumerable<GameObject> Objects()
        {
            return objects.ToArray();
        }

        public static IEnumerable<Component> Components(GameObject go)
        {
            return go.components.ToArray();
        }

        public static IEnumerable<KeyValuePair<string, object>> Prefs()
        {
            return PlayerPrefs.values.OrderBy(p => p.Key, StringComparer.Ordinal);
        }

        internal static void Register(GameObject go)
        {
            objects.Add(go);
        }

        internal static void Load(int index)
        {
            if (index < 0 || index >= Scenes.Count)
            {
                Output("log: Scene with build index " + index + " couldn't be loaded");
                return;
            }
            pendingScene = index;
        }

        static void EndOfFrame()
        {
            foreach (Object o in doomed.ToArray()) DestroyNow(o);
            doomed.Clear();
            if (pendingScene < 0) return;
            int index = pendingScene;
            pendingScene = -1;
            foreach (GameObject go in objects.Where(o => o.transform.parent == null && !o.kept).ToArray()) DestroyNow(go);
            int first = objects.Count;
            building = true;
            sceneName = Scenes[index].Key;
            try
            {
                Scenes[index].Value();
            }
            finally
            {
                building = false;
            }
            Output("scene " + sceneName);
            foreach (GameObject go in objects.Skip(first).Where(o => o.transform.parent == null).ToArray()) Refresh(go);
        }

        internal static void Destroy(Object obj)
        {
            if (obj != null) doomed.Add(obj);
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            GameObject go = obj as GameObject;
            if (go == null)
            {
                Component c = (Component)obj;
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                // Only OnDisable is sent to a destroyed behaviour; Unity also sends OnDestroy,
                // which this stub never calls.
                if (c is MonoBehaviour b) Quit(b);
                return;
            }
            go.transform.parent = null;
            List<GameObject> tree = new List<GameObject>();
            Collect(go, tree);
            foreach (GameObject g in tree)
            {
                g.destroyed = true;
                foreach (Component c in g.components) c.destroyed = true;
            }
            foreach (GameObject g in tree)
            {
                foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToArray()) Quit(b);
                objects.Remove(g);
            }
            contacts.RemoveAll(c => c.trigger.destroyed || c.collider.destroyed);
        }

        static void Quit(MonoBehaviour b)
        {
            StopCoroutines(b);
            if (b.live)
            {
                b.live = false;
                Send(b, "OnDisable");
            }
        }

        static void Collect(GameObject go, List<GameObject> into)
        {
            into.Add(go);
            foreach (Transform child in go.transform.children.ToArray()) Collect(child.gameObject, into);
        }

        /// <summary>
        /// Brings each behaviour under the object up to its active and enabled state: Awake the
        /// first time it is active, OnEnable and OnDisable on each change; an inactive object's
        /// coroutines end.
        /// </summary>
        internal static void Refresh(GameObject go)
        {
            if (building || go.destroyed) return;
            List<GameObject> tree = new List<GameObject>();
            Collect(go, tree);
            foreach (GameObject g in tree)
            {
                foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToArray())
                {
                    if (g.activeInHierarchy && !b.awoken)
                    {
                        b.awoken = true;
                        Send(b, "Awake");
                    }
                    bool on = g.activeInHierarchy;
                    bool live = on && b.enabled && !b.destroyed;
                    if (live != b.live)
                    {
                        b.live = live;
                        Send(b, live ? "OnEnable" : "OnDisable");
                    }
                    if (!on) StopCoroutines(b);
                }
            }
        }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            return objects.ToArray().SelectMany(o => o.components.OfType<MonoBehaviour>().ToArray());
        }

        static void Broadcast(string message)
        {
            foreach (MonoBehaviour b in Behaviours())
            {
                if (b.live && b.started) Send(b, message);
            }
        }

        static bool Valid(Contact c)
        {
            Collider own = c.trigger.GetComponent<Collider>();
            return c.trigger.activeInHierarchy && c.collider.gameObject.activeInHierarchy && (own == null || own.enabled);
        }

        /// <summary>Physics for one contact: enter when it starts touching, then stay each frame.</summary>
        static void Touch(Contact c, string stay)
        {
            bool valid = Valid(c);
            if (valid && !c.touching) SendAll(c.trigger, "OnTriggerEnter", c.collider);
            else if (valid && stay != null) SendAll(c.trigger, stay, c.collider);
            c.touching = valid;
        }

        static void SendAll(GameObject go, string message, Collider other)
        {
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray())
            {
                if (b.live) Send(b, message, other);
            }
        }

        internal static MethodInfo FindMethod(Type type, string name, int parameters)
        {
            if (!methods.TryGetValue((type, name, parameters), out MethodInfo found))
            {
                for (Type t = type; found == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
                {
                    found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
                }
                methods[(type, name, parameters)] = found;
            }
            return found;
        }

        static void Send(MonoBehaviour b, string message, params object[] args)
        {
            MethodInfo m = FindMethod(b.GetType(), message, args.Length);
            if (m == null) return;
            try
            {
                object result = m.Invoke(b, args);
                if (result is IEnumerator routine) StartCoroutine(b, routine);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException, b.GetType().Name + "." + message);
            }
        }

        public static void Report(Exception e, string where)
        {
            Output("exception: " + e.GetType().Name + " in " + where + ": " + e.Message);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Output("log: Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            Advance(c);
            if (!c.done) coroutines.Add(c);
            return c;
        }

        static void Advance(Coroutine c)
        {
            try
            {
                if (c.routine.MoveNext())
                {
                    c.wait = c.routine.Current;
                    c.waited = 0;
                    c.frame = frameCount;
                }
                else c.done = true;
            }
            catch (Exception e)
            {
                c.done = true;
                Report(e, c.owner.GetType().Name + " coroutine " + c.routine.GetType().Name);
            }
        }

        static void StepCoroutines()
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done || c.frame == frameCount) continue;
                if (c.wait is WaitForSeconds w)
                {
                    c.waited += Time.deltaTime;
                    if (c.waited < w.seconds - 1e-5) continue;
                }
                else if (c.wait is WaitUntil u)
                {
                    bool ready;
                    try
                    {
                        ready = u.predicate();
                    }
                    catch (Exception e)
                    {
                        c.done = true;
                        Report(e, c.owner.GetType().Name + " coroutine " + c.routine.GetType().Name);
                        continue;
                    }
                    if (!ready) continue;
                }
                Advance(c);
            }
            coroutines.RemoveAll(c => c.done);
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine c in coroutines)
            {
                if (c.owner == owner) c.done = true;
            }
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime;
        public static float time;
    }

    public enum KeyCode
    {
        None,
        Escape,
        Space,
        Return
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key)
        {
            return Engine.keys.Contains(key);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Engine.Output("log: " + message);
        }
    }

    /// <summary>Saved preferences, kept in memory.</summary>
    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory for the life of the process, unlike Unity, which writes them
        /// to disk so they survive a restart.
        /// </summary>
        internal static Dictionary<string, object> values = new Dictionary<string, object>();

        static T Get<T>(string key, T defaultValue)
        {
            return values.TryGetValue(key, out object v) && v is T t ? t : defaultValue;
        }

        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteKey(string key) { values.Remove(key); }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.Load(sceneBuildIndex);
        }

        public static void LoadScene(string sceneName)
        {
            // An unknown name gives index -1, so the log reports build index -1 instead of naming
            // the scene as Unity's message does.
            Engine.Load(Engine.Scenes.FindIndex(s => s.Key == sceneName));
        }
    }
}
