/*
 * When the player enters this trigger, it flags the plane as crashed on the gameplay handler and
 * runs a crash sequence: a blast sound, then both planes are swapped for the crash cutscene, a
 * short slow motion plays, and the level-fail dialog opens.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class PlaneCrashed_FuelEnd : MonoBehaviour {

    public GameObject realPlane;
    public GameObject fuelPlane;
    public GameObject plane_Crashed_cutscene;
    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Player") {
            Gameplay_Script_Handler.gsh.isPlaneCrashed = true;
            Debug.Log(transform.gameObject.name);
            StartCoroutine(LevelFailEvent());
        }
    }

    public IEnumerator LevelFailEvent() {
        if (SoundManager_Script._instance != null) {
            SoundManager_Script._instance.BladtSoundEffect();
        }
        realPlane.SetActive(false);
        fuelPlane.SetActive(false);
        plane_Crashed_cutscene.SetActive(true);

        // WaitForSeconds counts scaled time, so at a time scale of 0.2 this 0.5 second wait lasts
        // about 2.5 real seconds.
        Time.timeScale = 0.2f;
        yield return new WaitForSeconds(0.5f);
        Time.timeScale = 1;

        // Normal speed is back by this point, so the fail dialog appears two real seconds later.
        yield return new WaitForSeconds(2.0f);
        Gameplay_Script_Handler.gsh.level_fail_dailoug();
    }

    public void CrashPlaneActive() {
    }
}
