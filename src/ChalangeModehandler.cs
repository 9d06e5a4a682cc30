using UnityEngine;
using System.Collections;

/// <summary>
/// Placed on each challenge level: its objective text and, if it has one, the cut-scene that plays
/// before the objectives show.
/// </summary>
public class ChalangeModehandler : MonoBehaviour {

	public bool containsCutScene;
	public string objectiveText;
	public GameObject cutScene;
	public float cutSceneLength;

	public IEnumerator cutSceneInitilized ()
	{
		cutScene.SetActive (true);
		yield return new WaitForSeconds (cutSceneLength);
		cutScene.SetActive (false);
		Gameplay_Script_Handler.gsh.showPrimaryObjectives ();
	}
}
