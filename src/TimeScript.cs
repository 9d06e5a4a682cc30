/*
 * Counts TimerVal down once per second and shows it as plain seconds or mm:ss, turning the text
 * red below 30. A second coroutine checks every half second for the fail condition at zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TimeScript : MonoBehaviour
{

    float minutes;
    float seconds;
    float temp;
    public Text TimerText;
    public float TimerVal;
    public bool mm_ss;
    public bool Stop;
    public bool initalized;

    private float val = 1;

    // Use this for initialization
    void Start () {
        // val becomes the reciprocal of the starting time, for example 0.01 for a timer of 100.
        val = 1 / TimerVal;
        TimerText.text = TimerVal.ToString();
    }

    private void OnEnable()
    {
        StartCoroutine(TimeCounter());
        StartCoroutine(delayedLevelFail());
    }

    private IEnumerator TimerStart() {
        yield return new WaitForSeconds(3);
        StartCoroutine(TimeCounter());
    }

    private IEnumerator TimeCounter() {
        // Each pass waits one scaled second and decrements the value unless Stop is set. It then
        // redraws and starts a new copy of itself, so counting continues while the object is
        // active.
        yield return new WaitForSeconds(1);
        if (Stop == false)
        {
            TimerVal = TimerVal - 1;
        }
        if(mm_ss == true) {

            // Example: a TimerVal of 90 gives 1 minute and 30 seconds, shown as 01:30.
            minutes = Mathf.Floor(TimerVal / 60);
            seconds = TimerVal % 60;

            if (Stop == false)
            {
                TimerText.text = string.Format("{0:00}:{1:00}", minutes, seconds).ToString();
            }
        }
        else
        {
            if (Stop == false)
            {
                TimerText.text = TimerVal.ToString();
            }

        }
        if (TimerVal < 30f)
        {
            TimerText.color = Color.red;
        }
        StartCoroutine(TimeCounter());
    }

    private IEnumerator delayedLevelFail() {
        yield return new WaitForSeconds(0.5f);
        // Exact equality matches when a whole starting value is stepped down by 1. This check
        // reschedules itself whether or not it matched.
        if (TimerVal == 0) {
            Gameplay_Script_Handler.gsh.level_fail_dailoug();
        }
        StartCoroutine(delayedLevelFail());
    }
}
