/*
 * A serializable list of lines, plus a manager that types a line into a text box one character at
 * a time. Other scripts reach the manager through the static Instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

[System.Serializable]
public class Dialogue
{
    [SerializeField] List<string> lines;

    public List<string> Lines 
    {
        get 
        {
            return lines;
        }
    }
}

public class DialogueManager : MonoBehaviour
{
    [SerializeField] GameObject dialogueBox;
    [SerializeField] TMP_Text dialogueText;

    [SerializeField] int lettersPerSecond;

    /// <summary>
    /// Set in Awake, so with several managers the last one to wake is used.
    /// </summary>
    public static DialogueManager Instance { get; private set; }

    private void Awake()
    {
        Instance = this;
    }

    public void ShowDialogue(Dialogue dialogue)
    {
        dialogueBox.SetActive(true);
        // Only the first line is shown; an empty list throws here.
        StartCoroutine(TypeDialogue(dialogue.Lines[0]));
    }

    public IEnumerator TypeDialogue(string line)
    {
        dialogueText.text = "";
        foreach(var letter in line.ToCharArray())
        {
            dialogueText.text += letter;
            // The delay is 1 / lettersPerSecond, so 20 gives 0.05 s per letter; at zero the delay
            // is infinite and typing stalls after the first letter.
            yield return new WaitForSeconds(1f / lettersPerSecond);
        }
        
    }
}
