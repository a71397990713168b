/*
 * Destroys its own game object when the player clicks its collider.
 */
using UnityEngine;

public class ItemPickup : MonoBehaviour
{
    public Item Item;

    private void Pickup()
    {
        Destroy(gameObject);
    }

    private void OnMouseDown()
    {
        Pickup();
    }
}
