/*
 * Plays the tyre open animation when a Player-tagged collider enters this trigger, and the close
 * animation when it leaves.
 */
using UnityEngine;

public class TyreOpenTriger : MonoBehaviour
{
    public Animation Tyre;

    private void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Player"))
        {

            Tyre.Play("PlaneTyreOpenAnim");
        }
    }

    private void OnTriggerExit(Collider col)
    {
        if (col.CompareTag("Player"))
        {

            Tyre.Play("PlaneTyreCloseAnim");
        }
    }
}
