/*
 * Counts this object's children as checkpoints and publishes the total statically.
 */
using UnityEngine;

public class TotalCheckPoints : MonoBehaviour {

    public static TotalCheckPoints TCP;

    public int totalchecks;
    void Awake()
    {
        TCP = this;
        // Only direct children count, not deeper descendants.
        totalchecks = gameObject.transform.childCount;
        Debug.Log(totalchecks);
        
    }
}
