/*
 * Shows the slow-down text for three seconds each time the player enters this trigger.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SlowDownTriger : MonoBehaviour {


    public GameObject slowdownText;

    void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Player"))
        {
            StartCoroutine(SlowDownTextActive());
        }
    }

    private IEnumerator SlowDownTextActive()
    {
        slowdownText.SetActive(true);
        // Each entry starts its own three-second coroutine, and the first one to finish hides the
        // text.
        yield return new WaitForSeconds(3);
        slowdownText.SetActive(false);
    }
}
