/*
 * On Player contact, turns on the ramp and slider plane, then destroys this object so it triggers
 * only once.
 */
using UnityEngine;

public class truckAnimScript : MonoBehaviour {

    public GameObject Ramp, SliderPlane;
    
    // Use this for initialization
    void Start () {
		
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            Ramp.SetActive(true);
            SliderPlane.SetActive(true);
            Destroy(gameObject);
        }
    }
}
