/*
 * Fills the shared parking bar while the Player stays in this trigger. Once the bar is full, it
 * swaps the real plane for the dummy, switches to the level-end camera and turns off the controls.
 * Six seconds later it marks the vehicle parked and shows the level-complete dialog.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class dummyPlaneActive : MonoBehaviour
{
    public GameObject dummyPlane, realPlane, levelendCam,collectCheckPointText;

    private bool isParked;

    void OnTriggerStay(Collider col)
    {

        if (col.CompareTag("Player"))
        {

            // Image clamps fillAmount to 0–1, so after about 100 stay calls adding 0.01, the value
            // rests at exactly 1 and this equality test passes.
            if (Gameplay_Script_Handler.gsh.parkingFiller.GetComponent<UnityEngine.UI.Image>().fillAmount == 1 && !isParked)
            {
                StartCoroutine(LevelCompleteEvent());
                // Starts the landing once while the player stays on a full bar.
                isParked = true;
            }
            else
            {
                Gameplay_Script_Handler.gsh.parkingFiller.GetComponent<UnityEngine.UI.Image>().fillAmount += 0.01f;
            }
        }
    }

    IEnumerator LevelCompleteEvent()
    {
        yield return new WaitForSeconds(1);
        Gameplay_Script_Handler.gsh.parkingFiller.SetActive(false);
        dummyPlane.SetActive(true);
        levelendCam.SetActive(true);
        realPlane.SetActive(false);
        Gameplay_Script_Handler.gsh.PlaneControlsDeActive();
        yield return new WaitForSeconds(6);
        Gameplay_Script_Handler.gsh.VehicleParked(true);
        Gameplay_Script_Handler.gsh.level_complete_dailoug();
    }
}
