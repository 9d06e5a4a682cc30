/*
 * Holds the number of rings the player must collect and shows it as "/N" in the gameplay text.
 * Every frame it checks that number against the collected count and reveals the parking spot when
 * they match.
 */
using UnityEngine;

public class Rings_Calculator_AQ : MonoBehaviour
{

    public int ring_count;
    public int total_Rings_TOget;
    public GameObject parking_spot;
    // Use this for initialization
    void Start()
    {
        ring_count = total_Rings_TOget;
        Gameplay_Script_Handler.gsh.totalrings.text = "/" + ring_count.ToString();
    }

    // Update is called once per frame
    void Update()
    {
        // Needs a Total_Rings_Count on this same game object. For example, with total_Rings_TOget
        // at 10, the parking spot appears on the tenth ring.
        if (get_ring_count() == GetComponent<Total_Rings_Count>().ring_count)
        {
            parking_spot.SetActive(true);
        }
    }

    public void set_ring_count(int a)
    {
        ring_count = a;
    }

    public int get_ring_count()
    {
        return ring_count;
    }
}
