/*
 * Runs a paid refuelling sequence when the player enters this trigger. With at least 100 XP it
 * freezes the plane, plays a pipe cutscene, fills the fuel gauge, counts down, hands control back
 * and only then deducts 100 XP; with less it flashes a not-enough-cash message. OnTriggerEnter
 * starts the sequence coroutine, which sets the once flag that lets OnTriggerStay grow the
 * on-screen fill bar while the cutscene runs. Shared game state is reached through the
 * Gameplay_Script_Handler.gsh singleton.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GasFillingHandler : MonoBehaviour {
	
	public GameObject gasfilling_Dummy;
	public GameObject animCamera;
	public GameObject PlaneCamera;
	public GameObject plane;
	public GameObject Fuelplane;
	public GameObject cutScene;
	public int xp;
	public GameObject NotEnoughCash;
	/// <summary>
	/// Set for the length of a paid refuel and cleared just before the XP deduction; it gates the
	/// fill-bar growth in OnTriggerStay.
	/// </summary>
	bool once;
	void Start ()
	{
		// Cached at start and read again when a refuel starts and just before the deduction, so
		// XP gained or spent elsewhere in the level is not lost.
		xp = PlayerPrefs.GetInt ("XP", 0);
	}
	void OnTriggerEnter(Collider col)
	{
		if (col.CompareTag ("Player")) { 
			StartCoroutine (GasFillingStart());
		}
	}
	void OnTriggerStay (Collider col)
	{
		if (col.CompareTag ("Player") && this.gasfilling_Dummy.transform.GetChild (0).gameObject.GetComponent<Image> ().fillAmount < 1 && once && xp >= 100) {
			// Grows the fill image by 0.2 per second, so an empty bar reaches 1 after 5 seconds in
			// the trigger; the fillAmount < 1 check stops growth once full.
			gasfilling_Dummy.transform.GetChild (0).gameObject.GetComponent<Image> ().fillAmount += 0.2f * Time.deltaTime * 1f;
			
		}
	}
	IEnumerator GasFillingStart()
	{
		xp = PlayerPrefs.GetInt ("XP", 0);
		if (xp >= 100) {
			Gameplay_Script_Handler.gsh.isPlaneCrashed = false;
			once = true;
			Gameplay_Script_Handler.gsh.PlaneControlsDeActive ();
			Gameplay_Script_Handler.gsh.fuelWarning.SetActive (false);
			gasfilling_Dummy.SetActive (true);
			// Kinematic so physics does not move the plane while the cutscene plays; it is
			// restored after the countdown.
			plane.GetComponent<Rigidbody> ().isKinematic = true;
			this.plane.transform.GetChild (3).gameObject.SetActive (false);
			this.plane.transform.GetChild (2).gameObject.SetActive (false);
			// Halts the fuel plane's spline movement until Resume is called after the pipe
			// animation.
			this.Fuelplane.GetComponent<SWS.splineMove> ().Pause (0);
			this.Fuelplane.transform.GetChild (0).gameObject.SetActive (false);
			cutScene.SetActive (true);
			if (Gameplay_Script_Handler.gsh.isRain) {
				cutScene.transform.GetChild (2).gameObject.GetComponent<CameraFilterPack_Atmosphere_Rain_Pro_3D> ().enabled = true;
			}
			this.cutScene.transform.GetChild (0).gameObject.GetComponent<Animation> ().Play ("PipeAnimOpen");
			PlaneCamera.SetActive (false);
			// The pipe stays open 4 seconds and closing gets 2 more, so the fill bar is visible
			// for about 6 seconds in total.
			yield return new WaitForSeconds (4f);
			this.cutScene.transform.GetChild (0).gameObject.GetComponent<Animation> ().Play ("PipeAnimClose");
			yield return new WaitForSeconds (2f);
			gasfilling_Dummy.SetActive (false);
			
			Gameplay_Script_Handler.gsh.GasFiller.fillAmount = 1;
			// Disabling the collider stops this station from triggering another refuel.
			this.gameObject.GetComponent<BoxCollider> ().enabled = false;
			this.Fuelplane.GetComponent<SWS.splineMove> ().Resume ();
			// Each child of countDown_car is shown for 0.7 seconds in turn, about 2.1 seconds in
			// all, followed by a 1 second pause before the plane is released.
			Gameplay_Script_Handler.gsh.countDown_car.SetActive (true);
			Gameplay_Script_Handler.gsh.countDown_car.transform.GetChild (0).gameObject.SetActive (true);
			yield return new WaitForSeconds (0.7f);
			Gameplay_Script_Handler.gsh.countDown_car.transform.GetChild (0).gameObject.SetActive (false);
			Gameplay_Script_Handler.gsh.countDown_car.transform.GetChild (1).gameObject.SetActive (true);
			yield return new WaitForSeconds (0.7f);
			Gameplay_Script_Handler.gsh.countDown_car.transform.GetChild (1).gameObject.SetActive (false);
			Gameplay_Script_Handler.gsh.countDown_car.transform.GetChild (2).gameObject.SetActive (true);
			yield return new WaitForSeconds (0.7f);
			Gameplay_Script_Handler.gsh.countDown_car.transform.GetChild (2).gameObject.SetActive (false);
			Gameplay_Script_Handler.gsh.countDown_car.SetActive (false);
			yield return new WaitForSeconds (1f);
			plane.GetComponent<Rigidbody> ().isKinematic = false;
			this.plane.transform.GetChild (3).gameObject.SetActive (true);
			this.plane.transform.GetChild (2).gameObject.SetActive (true);
			this.Fuelplane.transform.GetChild (0).gameObject.SetActive (true);
			PlaneCamera.SetActive (true);
			cutScene.SetActive (false);
			Gameplay_Script_Handler.gsh.PlaneControlsActive();
			yield return new WaitForSeconds (1f);
			once = false;
			//credit code
			xp = PlayerPrefs.GetInt ("XP", 0);
			// XP is charged only after the whole sequence finishes, e.g. a stored 250 becomes 150.
			xp -= 100;
			PlayerPrefs.SetInt ("XP", xp);
			Gameplay_Script_Handler.gsh.isFuelFiller = false;
		} else {
			// With fewer than 100 XP nothing about the plane changes; only the message appears.
			StartCoroutine (NotEnoughCashDialgue ());
		}
	}
	IEnumerator NotEnoughCashDialgue()
	{
		// Shown for 4 seconds; another trigger entry during that time starts a second copy of this
		// coroutine.
		NotEnoughCash.SetActive (true);
		
		yield return new WaitForSeconds (4);
		NotEnoughCash.SetActive (false);
	}
}
