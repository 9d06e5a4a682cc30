/*
 * Counts TimerVal down once per second while enabled and shows it as plain seconds or mm:ss. The
 * text turns red below 6 and blinks, and the level fails once the value reaches zero or below.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RewardTimer : MonoBehaviour {

    float minutes;
    float seconds;
    float temp;
    public Text TimerText;
    public float TimerVal;
    public bool mm_ss;
    public bool Stop;
    public bool initalized;

    int counter;
    // Use this for initialization
    void Start()
    {
        TimerText.text = TimerVal.ToString();
    }

    /// <summary>
    /// Each time the object is enabled, counter is reset and three coroutines start that each
    /// reschedule themselves: the countdown, the half-second fail check and the blink.
    /// </summary>
    private void OnEnable()
    {
        counter = 0;
        StartCoroutine(TimeCounter());
        StartCoroutine(delayedLevelFail());
        StartCoroutine(Blink());
    }

    private IEnumerator TimerStart()
    {
        yield return new WaitForSeconds(3);
        StartCoroutine(TimeCounter());
    }

    /// <summary>
    /// Each pass waits one second, ticks, redraws and then starts a fresh copy of itself, so
    /// counting goes on while the object stays active. Setting Stop freezes both the value and the
    /// text.
    /// </summary>
    private IEnumerator TimeCounter()
    {
        yield return new WaitForSeconds(1);
        counter++;
        if (Stop == false)
        {
            TimerVal = TimerVal - 1;
        }
        if (mm_ss == true)
        {

            // Example: a TimerVal of 125 gives minutes 2 and seconds 5, shown as 02:05.
            minutes = Mathf.Floor(TimerVal / 60f);
            seconds = TimerVal % 60f;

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
        if (TimerVal < 6)
        {
            TimerText.color = Color.red;
        }
        StartCoroutine(TimeCounter());
    }

    IEnumerator Blink()
    {
        while (true)
        {
            yield return new WaitForSeconds(.5f);
            // Toggling the text every half second makes it visible for half of each second.
            TimerText.enabled = !TimerText.enabled;
        }
    }

    private IEnumerator delayedLevelFail() {
        yield return new WaitForSeconds(0.5f);
        // The <= test still catches a value that has gone below zero. Stop freezes the countdown,
        // and this branch does not reschedule, so each enable triggers the fail dialog once.
        if (TimerVal <= 0) {
            Stop = true;           
            Gameplay_Script_Handler.gsh.level_fail_dailoug();
            TimerText.transform.parent.gameObject.SetActive(false);
        }
        else {
            StartCoroutine(delayedLevelFail());
        }
    }
}
