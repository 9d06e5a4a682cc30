/*
 * Pauses a traffic vehicle on its spline while the player is inside its trigger and resumes it
 * once the player has left and stayed clear. The wheels spin only while the vehicle is not
 * blocked.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TrafficAI : MonoBehaviour
{
    public GameObject[] wheels;
    public bool isInTrigger;

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            isInTrigger = true;
            gameObject.GetComponent<SWS.splineMove>().Pause();
            StartCoroutine(WaitForTraffic());
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            isInTrigger = false;
        }
    }

    void FixedUpdate()
    {
        if (!isInTrigger)
        {
            // Rotates each wheel 25 degrees about its local X axis every physics step, so wheels
            // needs at least four entries.
            wheels[0].transform.Rotate(25, 0, 0);
            wheels[1].transform.Rotate(25, 0, 0);
            wheels[2].transform.Rotate(25, 0, 0);
            wheels[3].transform.Rotate(25, 0, 0);
        }
    }

    IEnumerator WaitForTraffic()
    {
        // The trigger must be clear, then half a second must pass, and then it must be clear again
        // before Resume runs. This way a player who briefly leaves and comes back keeps the
        // vehicle paused.
        yield return new WaitUntil(() => isInTrigger == false);
        // half second delay for player to turn off
        yield return new WaitForSeconds(0.5f);
        // wait again until the trigger is clear
        yield return new WaitUntil(() => isInTrigger == false);

        gameObject.GetComponent<SWS.splineMove>().Resume();
    }
}
