// Stand-in for the game engine's built-in components, values and device calls. Nothing is drawn,
// simulated or played: each keeps the state that the scripts set and read, and a device call
// prints one line saying what a player would see.
using System;

namespace UnityEngine
{
    public class Collider : Behaviour
    {
    }

    public class BoxCollider : Collider
    {
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public class Renderer : Behaviour
    {
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
    }

    public class AudioListener : Behaviour
    {
        public static float volume = 1f;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool isPlaying;

        public void Play()
        {
            // A source that is disabled or on an inactive object does not start, as in Unity; but
            // the clip is never checked, and isPlaying stays true until Stop, whereas Unity's
            // turns false once the clip ends.
            isPlaying = enabled && gameObject.activeInHierarchy;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class Animation : Behaviour
    {
        /// <summary>The clip last asked to play.</summary>
        public string clipName;

        public bool Play(string animation)
        {
            clipName = animation;
            // Always reports success, unlike Unity, which returns false when no clip of that name
            // can play.
            return true;
        }
    }

    /// <summary>A blank named placeholder for an asset.</summary>
    public class Asset : Object
    {
        public Asset(string name)
        {
            this.name = name;
        }

        public override string ToString()
        {
            return name;
        }
    }

    public class AudioClip : Asset
    {
        public AudioClip(string name) : base(name) { }
    }

    public class Texture : Asset
    {
        public Texture(string name) : base(name) { }
    }

    public class Sprite : Asset
    {
        public Sprite(string name) : base(name) { }
    }

    public class Material : Asset
    {
        public Texture mainTexture;

        public Material(string name) : base(name) { }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color black { get { return new Color(0f, 0f, 0f); } }
        public static Color red { get { return new Color(1f, 0f, 0f); } }
        public static Color white { get { return new Color(1f, 1f, 1f); } }

        public override string ToString()
        {
            // An exact red, white or black prints as its name, unlike Unity, which always prints
            // RGBA with each channel rounded to three decimals.
            return Equals(red) ? "red" : Equals(white) ? "white" : Equals(black) ? "black" : "RGBA(" + r + ", " + g + ", " + b + ", " + a + ")";
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Mathf.Clamp01(t);
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }

        public override string ToString()
        {
            return "(" + x + ", " + y + ", " + z + ")";
        }
    }

    public static class Mathf
    {
        public static float Floor(float f) { return (float)Math.Floor(f); }
        public static float Clamp01(float value) { return value < 0f ? 0f : value > 1f ? 1f : value; }
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        /// <summary>From min up to, not including, max.</summary>
        public static int Range(int min, int max)
        {
            return generator.Next(min, max);
        }
    }

    public static class RenderSettings
    {
        public static Material skybox;
        public static Color ambientLight;
    }

    public static class QualitySettings
    {
        public static int vSyncCount;
        public static int antiAliasing;
        static int level;

        public static void SetQualityLevel(int index, bool applyExpensiveChanges)
        {
            level = index;
        }

        public static int GetQualityLevel()
        {
            return level;
        }
    }

    public enum FullScreenMovieControlMode
    {
        Full,
        Minimal,
        CancelOnInput,
        Hidden
    }

    public static class Application
    {
        public static void OpenURL(string url)
        {
            Engine.Output("device: the browser opens " + url);
        }
    }

    public static class Handheld
    {
        public static void Vibrate()
        {
            Engine.Output("device: the phone vibrates");
        }

        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode)
        {
            Engine.Output("device: the movie " + path + " plays full screen");
            return true;
        }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class SerializeField : Attribute
    {
    }

    public class ExecuteInEditMode : Attribute
    {
    }

    public class ColorUsageAttribute : Attribute
    {
        public ColorUsageAttribute(bool showAlpha, bool hdr, float minBrightness, float maxBrightness, float minExposureValue, float maxExposureValue) { }
    }
}

namespace UnityEngine.Rendering { }

namespace UnityEngine.EventSystems { }

namespace UnityEngine.Events
{
    /// <summary>What the editor wires a control's value changes to.</summary>
    public class UnityEvent<T>
    {
        Action<T> listeners;

        public void AddListener(Action<T> call)
        {
            listeners += call;
        }

        public void Invoke(T value)
        {
            listeners?.Invoke(value);
        }
    }
}
