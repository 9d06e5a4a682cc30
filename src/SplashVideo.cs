/*
 * At startup it plays a full-screen movie that any input can cancel, and then loads the scene at
 * build index 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SplashVideo : MonoBehaviour
{
    public bool vitalSplash;
    public bool pelderixSplash;
    public bool titanSplash;
    public bool whiplashSplash;
    public bool bribeVelSplash;

    // Use this for initialization
    void Start ()
    {
            // On handheld platforms this call pauses Unity until the movie ends or is cancelled,
            // so the scene load happens afterwards.
            Handheld.PlayFullScreenMovie("Vital.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput );
            SceneManager.LoadScene(1);
    }
}
