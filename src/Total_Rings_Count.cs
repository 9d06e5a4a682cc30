/*
 * Tracks the rings collected in the current level. The count starts at 0, and each change_count
 * call adds one, plays a ding and updates the collected-rings text on the gameplay handler.
 */
using UnityEngine;
using UnityEngine.UI;

public class Total_Rings_Count : MonoBehaviour {

    public int ring_count ;
    public Text gotrings;
    // Use this for initialization
    void Start () {
        ring_count = 0;
        // Writes to the gameplay handler's gotrings text, not to this component's own gotrings
        // field.
        Gameplay_Script_Handler.gsh.gotrings.text = ring_count.ToString();
    }
	
    public void change_count()
    {
        ring_count += 1;
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.dingSoundEffect();
        }
        Gameplay_Script_Handler.gsh.gotrings.text = ring_count.ToString();
    }



}
