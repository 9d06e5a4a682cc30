/*
 * Two seconds after this component starts, it opens the shared level-fail dialogue through
 * Gameplay_Script_Handler.
 */
using UnityEngine;
using System.Collections;

public class LevelFailCrash : MonoBehaviour {

	void  Start ()
	{
		StartCoroutine (LevelFailEvent ());
	}
	public IEnumerator LevelFailEvent ()
	{
		yield return new WaitForSeconds (2);
		Gameplay_Script_Handler.gsh.level_fail_dailoug ();
	}
}
