// Stand-ins for the asset plugins the scripts call: spline movement (SWS), tweening (iTween), the
// mini-map, camera filters, the standard assets' camera and aeroplane, and the car controller
// (RCC). Each keeps only the state its callers change; nothing moves on screen.
using UnityEngine;
using System.Collections;

namespace SWS
{
    /// <summary>Moves its object along a path; callers only pause and resume it.</summary>
    public class splineMove : MonoBehaviour
    {
        public bool moving = true;

        /// <summary>Stops for that many seconds, or until Resume when 0.</summary>
        public void Pause(float seconds = 0f)
        {
            moving = false;
            if (seconds > 0f) StartCoroutine(ResumeAfter(seconds));
        }

        public void Resume()
        {
            moving = true;
        }

        IEnumerator ResumeAfter(float seconds)
        {
            yield return new WaitForSeconds(seconds);
            Resume();
        }
    }
}

/// <summary>Moves an object to a point, arriving after the given time.</summary>
public class iTween : MonoBehaviour
{
    Vector3 from, to;
    float duration, elapsed;

    public static void MoveTo(GameObject target, Vector3 position, float time)
    {
        iTween running = target.GetComponent<iTween>();
        if (running != null) Destroy(running);
        iTween tween = target.AddComponent<iTween>();
        tween.from = target.transform.position;
        tween.to = position;
        tween.duration = time;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        transform.position = Vector3.Lerp(from, to, duration > 0f ? elapsed / duration : 1f);
        if (elapsed >= duration) Destroy(this);
    }
}

public class bl_MiniMap : MonoBehaviour
{
}

/// <summary>An object's mark on the mini-map.</summary>
public class bl_MiniMapItem : MonoBehaviour
{
    public void DestroyItem(bool immediate)
    {
        Destroy(this);
    }
}

public class CameraFilterPack_Atmosphere_Rain_Pro_3D : MonoBehaviour
{
}

public class CameraFilterPack_Blur_Radial : MonoBehaviour
{
    public float Intensity;
}

namespace UnityStandardAssets.Cameras
{
    /// <summary>A camera that follows one of two targets.</summary>
    public class AutoCam : MonoBehaviour
    {
        public bool followsSecondTarget;

        public void SecondTarget()
        {
            followsSecondTarget = true;
        }

        public void RobortSet()
        {
            followsSecondTarget = false;
        }
    }
}

namespace UnityStandardAssets.Vehicles.Aeroplane
{
    public class AeroplaneController : MonoBehaviour
    {
        public bool isBoost;
        public bool isPlaneBrake;
    }
}

namespace UnityStandardAssets.Effects { }

namespace UnityStandardAssets.ImageEffects { }

namespace UnityStandardAssets.Utility { }

public class RCC_CarControllerV3 : MonoBehaviour
{
    public bool engineRunning = true;

    public void KillOrStartEngine()
    {
        engineRunning = !engineRunning;
    }
}

/// <summary>The car's on-screen controls: which controller (0 arrows, 1 tilt, 2 steering
/// wheel) and which of the camera views is in use.</summary>
public class RCC_MobileButtons : MonoBehaviour
{
    public int controllerType;
    public int cameraMode;
    public int cameraModes = 2;

    public void ChangeController(int index)
    {
        controllerType = index;
    }

    public void ChangeCamera()
    {
        cameraMode = (cameraMode + 1) % cameraModes;
    }
}

namespace DG.Tweening { }

namespace UnityEngine.Purchasing { }
