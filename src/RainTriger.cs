/*
 * Turns the rain camera filter off while the player is inside this trigger. On exit it turns the
 * filter back on, but only if the level has rain enabled.
 */
using UnityEngine;

public class RainTriger : MonoBehaviour {

    public GameObject rcccam;
    private void OnTriggerEnter(Collider col) {
        if (col.CompareTag("Player")) {
            rcccam.GetComponent<CameraFilterPack_Atmosphere_Rain_Pro_3D>().enabled = false;
        }
    }

    private void OnTriggerExit(Collider col) {
        // The isRain check stops a dry level from getting the rain effect when the player leaves.
        if (col.CompareTag("Player") && Gameplay_Script_Handler.gsh.isRain ==true) {
            rcccam.GetComponent<CameraFilterPack_Atmosphere_Rain_Pro_3D>().enabled = true;
        }
    }
}
