/*
 * When the player enters this trigger, it shows the ring-collecting help and slows the game to 0.2
 * speed until the help closes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RingColectingHelp : MonoBehaviour {

    public GameObject ringCollectHelp;

    void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Player"))
        {
            StartCoroutine(TiltHelpActive());
        }
    }

    private IEnumerator TiltHelpActive()
    {
        ringCollectHelp.SetActive(true);
        Time.timeScale = 0.2f;
        // This wait counts scaled time, so at 0.2 speed one second lasts about five real seconds
        // before normal speed returns.
        yield return new WaitForSeconds(1);
        Time.timeScale = 1f;
        ringCollectHelp.SetActive(false);
    }
}
