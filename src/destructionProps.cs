/*
 * Lets a Player knock this prop loose and cost 10 XP, but only with mode pref 0 or challenge mode
 * set to "yes", and only for vehicles 0 to 3.
 */
using UnityEngine;
using System.Collections;

public class destructionProps : MonoBehaviour {

	public GameObject cashtext;
    
     void OnTriggerEnter(Collider col)
    {
		if (PlayerPrefs.GetInt(GameConstant.ModePref, 0) == 0 || PlayerPrefs.GetString(GameConstant.challengeModePref, "no") == "yes")
		{
			if (GameConstant.vehicleNo == 0 || GameConstant.vehicleNo == 1 || GameConstant.vehicleNo == 2 || GameConstant.vehicleNo == 3)
			{
				if (col.CompareTag("Player"))
				{
					this.gameObject.GetComponent<Rigidbody>().isKinematic = false;
					StartCoroutine(destroyObj());
				}
			}
		}
    }

	IEnumerator destroyObj()
	{
		// The XP value is not floored, so 5 becomes -5. The cash text shows for one second, and
		// the component disables itself after one more second.
		int xp = PlayerPrefs.GetInt("XP", 0);
		xp = xp - 10;
		PlayerPrefs.SetInt("XP", xp);
		cashtext.SetActive(true);
		yield return new WaitForSeconds(1);
		cashtext.SetActive(false);
		yield return new WaitForSeconds(1);
		this.gameObject.GetComponent<destructionProps>().enabled = false;
	}
}
