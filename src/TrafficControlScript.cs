/*
 * Pauses the vehicle's spline movement on every physics step the player stays in this trigger, and
 * resumes it when the player leaves.
 */
using UnityEngine;

public class TrafficControlScript : MonoBehaviour {

    SWS.splineMove sp;

    void Start()
    {
        // The splineMove component is looked up once here, so OnTriggerStay does not need a lookup
        // each step.
        sp = gameObject.GetComponent<SWS.splineMove>();
    }

    void OnTriggerStay(Collider col)
    {
        if (col.CompareTag("Player"))
        {
            sp.Pause();
            Debug.Log("pause");
        }
    }

    void OnTriggerExit(Collider col)
    {
        if (col.CompareTag("Player"))
        {
            sp.Resume();
            Debug.Log("resume");
        }
    }
}
