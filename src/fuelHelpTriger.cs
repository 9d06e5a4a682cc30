/*
 * Shows the fuel-help object while running time at 0.4 speed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class fuelHelpTriger : MonoBehaviour
{

    public GameObject fuelHelp;

    void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Player"))
        {
            StartCoroutine(FuelHelpActive());
        }
    }
    
    IEnumerator FuelHelpActive()
    {
        fuelHelp.SetActive(true);
        
        Time.timeScale = 0.4f;
        // WaitForSeconds uses scaled time, so at 0.4 this wait lasts about 2.5 real seconds.
        yield return new WaitForSeconds(1f);
        Time.timeScale = 1f;
        fuelHelp.SetActive(false);
    }
}
