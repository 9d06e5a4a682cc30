/*
 * Runs a timed parking check on a trigger. While a Player-tagged collider stays inside, a shared
 * UI fill image grows each physics step. When the image is full, the shared gameplay handler is
 * told the vehicle parked and whether this spot is final. Entering shows the filler, and leaving
 * zeroes and hides it, so progress is lost on exit.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class VehicleParking_Handler : MonoBehaviour
{
    [Header("--- Vehicle Parking Checker ---")]
    public bool carParking;
    public bool truckParking;
    public bool planeParking;

    [Header("--- Final Parking Spot? ---")]
    public bool isFinal;

    private bool parkingFiller;

    private bool levelCompleted;

    private bool isCar;
    private bool isPlane;

    //if player is inside the car/truck assigned parking spot
    private void OnTriggerEnter(Collider col)
    {

        if (col.CompareTag("Player"))
        {
            Gameplay_Script_Handler.gsh.parkingFiller.gameObject.SetActive(true);
        }
    }

    public bool nextSpawnPlane;

    private void OnTriggerExit(Collider col)
    {
        if (col.CompareTag("Player"))
        {
            Gameplay_Script_Handler.gsh.parkingFiller.GetComponent<UnityEngine.UI.Image>().fillAmount = 0f;
            Gameplay_Script_Handler.gsh.parkingFiller.gameObject.SetActive(false);
        }
    }
    private bool isParked;
    private void OnTriggerStay(Collider col)
    {
        if (col.CompareTag("Player"))
        {
            // Fill rises 0.009 per physics step, so it takes about 112 steps from zero to reach 1.
            // Image clamps fillAmount to 1, which lets this exact comparison succeed.
            if (Gameplay_Script_Handler.gsh.parkingFiller.GetComponent<UnityEngine.UI.Image>().fillAmount == 1 && !isParked)
            {
                if (isFinal)
                {
                    Gameplay_Script_Handler.gsh.VehicleParked(true);
                }
                else
                {
                    Gameplay_Script_Handler.gsh.VehicleParked(false);
                    // A non-final spot turns itself off and clears the shared filler so the next
                    // spot starts from zero.
                    gameObject.SetActive(false);
                    Gameplay_Script_Handler.gsh.parkingFiller.GetComponent<UnityEngine.UI.Image>().fillAmount = 0f;
                    Gameplay_Script_Handler.gsh.parkingFiller.gameObject.SetActive(false);
                }
                // Latching keeps VehicleParked to one call per spot, even though a full filler
                // keeps passing the check.
                isParked = true;

            }
            else
                Gameplay_Script_Handler.gsh.parkingFiller.GetComponent<UnityEngine.UI.Image>().fillAmount += 0.009f;
        }
    }
}
