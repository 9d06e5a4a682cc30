/*
 * Calls the gameplay handler's level-fail dialog two seconds after a Player-tagged collider enters
 * this trigger.
 */
using UnityEngine;
using System.Collections;

public class WaterHitTriger : MonoBehaviour {

    public GameObject camPlane;
    public GameObject cockpit;

	void OnTriggerEnter(Collider col)
	{
		if (col.CompareTag("Player"))
		{
			StartCoroutine(LevelFailWater());
		}
	}

	IEnumerator LevelFailWater()
	{
		
		yield return new WaitForSeconds(2f);
		Gameplay_Script_Handler.gsh.level_fail_dailoug();
		
	}
}
