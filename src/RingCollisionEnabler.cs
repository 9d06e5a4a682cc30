/*
 * Handles the player passing a checkpoint ring: it plays a ding, adds to the shared checkpoint
 * counter, may open the parking spot, and then removes the ring from the minimap and the scene.
 */
using UnityEngine;

public class RingCollisionEnabler : MonoBehaviour {

    public GameObject nextRing;
    public bool lastRing;
    public GameObject parking;

    private void OnTriggerEnter(Collider col)
    {
        if (col.transform.CompareTag("Player"))
        {
            if (SoundManager_Script._instance != null)
            {
                SoundManager_Script._instance.dingSoundEffect();
            }
            Gameplay_Script_Handler.gsh.checkPointCounter++;
            // Only level 5, or challenge level 3 when the challenge-mode pref is "yes", opens
            // parking here, once the counter equals the total from TotalCheckPoints. For example,
            // with 6 checkpoints the sixth ring opens it.
            if ((Gameplay_Script_Handler.gsh.selectedLevel_Prefs == 5) || (PlayerPrefs.GetString(GameConstant.challengeModePref,"no") == "yes" && Gameplay_Script_Handler.gsh.challengeselectedLevel_Prefs == 3))// For airport mission && challengemode 2
            {
                if (Gameplay_Script_Handler.gsh.checkPointCounter == TotalCheckPoints.TCP.totalchecks)
                {
                    
                    // Both the collider and the parking spot's first child have to be switched on
                    // for the spot to be opened.
                    parking.GetComponent<BoxCollider>().enabled = true;
                    parking.transform.GetChild(0).gameObject.SetActive(true);
                }
            }
            gameObject.GetComponent<bl_MiniMapItem>().DestroyItem(true);
            // Destroying the ring means it can add to the checkpoint counter only once.
            Destroy(gameObject);
        }
    }
}
