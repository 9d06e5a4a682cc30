/*
 * Counts a ring as collected once the player enters its trigger, then hides the ring's sprite and
 * deactivates the ring.
 */
using UnityEngine;

public class Opponent_Ring_Counter : MonoBehaviour {

    public bool once;
    public Total_Rings_Count total_Rings_Count;
    void OnTriggerEnter(Collider other) {
        // once stops a second count if another Player collider enters before the deactivation
        // takes effect.
        if (other.gameObject.tag == "Player" && once == false) {
            once = true;
            total_Rings_Count.change_count();
            gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
            gameObject.SetActive(false);
        }

    }
}
