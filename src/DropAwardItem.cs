/*
 * Tracks whether a pooled award item has been despawned, and clears that flag each time the pool
 * spawns it.
 */
using UnityEngine;

public class DropAwardItem : MonoBehaviour {

    private bool despawned;
    public bool hasBeenDespawned
    {
        get { return despawned; }
        set { despawned = value; }
    }
    void OnSpawned()
    {
        despawned = false;
    }

    void OnDespawned()
    {
    }
}
