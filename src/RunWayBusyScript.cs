/*
 * When the player enters this trigger, it runs a busy-runway event that lasts about 11 seconds. It
 * plays a sound, raises a border, shows a plane and warning text, then swaps the text for a second
 * plane after 3 seconds, and finally hides everything.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RunWayBusyScript : MonoBehaviour {

    public GameObject runwayText;
    public GameObject plane;
    public GameObject plane_dummy;
    public GameObject parking;
    public GameObject border;
    void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Player"))
        {
            StartCoroutine(RunWayBusyActive());
        }
    }

    private IEnumerator RunWayBusyActive()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.RunWayBusySound();
        }
        border.SetActive(true);
        // Outside level 5, the parking collider and its first child are turned off for the event
        // and back on at the end. In level 5, parking is opened by the checkpoint rings instead.
        if (Gameplay_Script_Handler.gsh.selectedLevel_Prefs != 5)
        {
            parking.GetComponent<BoxCollider>().enabled = false;
            parking.transform.GetChild(0).gameObject.SetActive(false);
        }
        plane.SetActive(true);
        runwayText.SetActive(true);
        // The warning text stays for 3 seconds, and the dummy plane then stays for another 8.
        yield return new WaitForSeconds(3);
        plane_dummy.SetActive(true);
        runwayText.SetActive(false);
        yield return new WaitForSeconds(8);
        plane_dummy.SetActive(false);
        plane.SetActive(false);
        border.SetActive(false);
        if (Gameplay_Script_Handler.gsh.selectedLevel_Prefs != 5)
        {
            parking.GetComponent<BoxCollider>().enabled = true;
            parking.transform.GetChild(0).gameObject.SetActive(true);
        }
    }
}
