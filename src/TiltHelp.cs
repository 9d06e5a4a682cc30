/*
 * Shows the tilt help for three seconds whenever the player enters this trigger, without changing
 * the game speed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TiltHelp : MonoBehaviour {

    public GameObject tiltHelp;

    void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Player"))
        {
            StartCoroutine(TiltHelpActive());
        }
    }

    private IEnumerator TiltHelpActive()
    {
        tiltHelp.SetActive(true);
        // This wait counts scaled time, so a slowed time scale would keep the help on screen
        // longer.
        yield return new WaitForSeconds(3);
        tiltHelp.SetActive(false);
    }
}
