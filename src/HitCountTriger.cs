/*
 * Applies collision damage to the shared health bar. When health reaches zero, depending on the
 * once_car flag, it either runs a slow-motion pause and opens a revive dialogue or shows the
 * in-app purchase failure dialogue.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
/// <summary>
/// Each collision costs 5% health in normal mode (ModePref 0) unless damage is switched off.
/// Once health is gone, further collisions cost nothing until a revive restores it.
/// </summary>
public class HitCountTriger : MonoBehaviour
{

		public GameObject Dialogue;

		void OnTriggerEnter (Collider col)
		{
		if (Gameplay_Script_Handler.gsh.healthBar.transform.GetChild (0).GetComponent<Image> ().fillAmount <= 0)
			return;
		if (!Gameplay_Script_Handler.gsh.isRemoveDamage && PlayerPrefs.GetInt(GameConstant.ModePref,0)==0) {
			
			// Vehicles 0 and 1 lose health on any trigger contact, vehicles 2 and 3 only when the
			// collider is tagged Player, and other vehicle numbers take no damage.
			if (GameConstant.vehicleNo == 0|| GameConstant.vehicleNo == 1 || ((GameConstant.vehicleNo == 2||GameConstant.vehicleNo==3) && col.CompareTag ("Player"))) {
					Gameplay_Script_Handler.gsh.healthBar.transform.GetChild (0).GetComponent<Image> ().fillAmount -= 0.05f;
										// At 0.4 or below the bar's animation is enabled; nothing
										// here turns it off again.
										if (Gameplay_Script_Handler.gsh.healthBar.transform.GetChild (0).GetComponent<Image> ().fillAmount <= 0.4f) {
												Gameplay_Script_Handler.gsh.healthBar.GetComponent<Animation> ().enabled = true;
										}
										if (Gameplay_Script_Handler.gsh.healthBar.transform.GetChild (0).GetComponent<Image> ().fillAmount <= 0) {
										// While once_car is false this leads to the revive flow;
										// once it is set, a later zero health shows the
										// purchase-failure dialogue after 1.5 seconds instead.
										if(!Gameplay_Script_Handler.gsh.once_car)
										{
										StartCoroutine (ResumeCounter ());
										}
										else
										{
										StartCoroutine(InappFailed_DialogueActive());
										}
										}
								}
			}
		
		}
	IEnumerator ResumeCounter()
	{
		var currentVehicle=Gameplay_Script_Handler.gsh.totalLevels [Gameplay_Script_Handler.gsh.selectedLevel_Prefs].GetComponent<LevelViewModel_Handler> ().VehicleNo[GameConstant.vehicleNo].gameObject;
		currentVehicle.transform.GetChild(8).gameObject.SetActive(true);
		currentVehicle.GetComponent<Rigidbody>().isKinematic=true;
		Gameplay_Script_Handler.gsh.timeBar.SetActive(false);
		// WaitForSeconds uses scaled time, so 0.5 seconds at a time scale of 0.4 lasts about 1.25
		// real seconds before normal speed returns.
		Time.timeScale=0.4f;
		Gameplay_Script_Handler.gsh.RccControlsDeActive();
		yield return new WaitForSeconds(0.5f);
		Time.timeScale=1f;
		yield return new WaitForSeconds(0.5f);
		Dialogue.SetActive(true);
		currentVehicle.transform.GetChild(8).gameObject.SetActive(false);
		Gameplay_Script_Handler.gsh.istimeFiller=true;
		currentVehicle.GetComponent<Rigidbody>().isKinematic=false;
	}
	IEnumerator InappFailed_DialogueActive()
	{
		yield return new WaitForSeconds(1.5f);
		Gameplay_Script_Handler.gsh.inappDialogue_fail.SetActive(true);
	}
	IEnumerator LevelfailHandler ()
	{
		yield return new WaitForSeconds (1.5f);
		Gameplay_Script_Handler.gsh.level_fail_dailoug ();
		
	}
}
