/*
 * Hands its serialized dialogue to the shared DialogueManager instance.
 */
using UnityEngine;

public class NPCController : MonoBehaviour
{
    [SerializeField] Dialogue dialogue;
    public void Interact()
    {
        DialogueManager.Instance.ShowDialogue(dialogue);
    }
}
