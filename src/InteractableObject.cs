/*
 * Tracks whether an object tagged Player is inside this object's trigger collider and logs when it
 * enters and leaves. Other scripts can poll IsPlayerNear for the current state.
 */
using UnityEngine;

public class InteractableObject : MonoBehaviour
{
    private bool isPlayerNear;

    /// <summary>
    /// Only colliders tagged Player count, and the flag is set before StartInteraction runs.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            isPlayerNear = true;
            StartInteraction();
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            isPlayerNear = false;
            EndInteraction();
        }
    }

    private void StartInteraction()
    {
        Debug.Log("Character is near the object. Interaction started!");
    }

    private void EndInteraction()
    {
        Debug.Log("Character moved away from the object. Interaction ended!");
    }

    public bool IsPlayerNear()
    {
        return isPlayerNear;
    }
}
