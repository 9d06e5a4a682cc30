/*
 * Lights each child of this object in turn, one every delay seconds. After the last one it
 * switches all of them off and starts again, in an endless loop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RunWay_Lights_Handler : MonoBehaviour {

    public int temp;
    public GameObject lightNumber;
    public float delay;
    // Use this for initialization
    void Start () {
        StartCoroutine(Delayed_RunWayLight());
    }
	
	private IEnumerator Delayed_RunWayLight () {
        // temp indexes the next child to light, and reaching childCount resets it to 0. Example:
        // with 4 children and a delay of 0.5, lighting all of them takes 2 seconds, and then every
        // light is dark for one frame.
        if (temp < transform.childCount)
        {
            lightNumber = transform.GetChild(temp).gameObject;

            lightNumber.GetComponent<MeshRenderer>().enabled = true;
            yield return new WaitForSeconds(delay);
            temp++;
            StartCoroutine(Delayed_RunWayLight());

        }
        else {
            temp = 0;
            for (int i = 0; i < transform.childCount; i++)
            {
                transform.GetChild(i).gameObject.GetComponent<MeshRenderer>().enabled = false;
            }
            yield return null;
            StartCoroutine(Delayed_RunWayLight());

        }
    }
}
