using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TextParse : MonoBehaviour
{
    public TMP_Text textBox;
    public AudioClip typingClip;

    [TextArea]
    private DialogueVertexAnimator dialogueVertexAnimator;
    private Coroutine typeRoutine;

    public Button playDialogue1Button;
    public Button playDialogue2Button;
    public Button nextDialogueButton;
    public TextAsset scene1Text;

    public TMP_FontAsset englishFont;

    public int count=0;

    private void Awake()
    {
        dialogueVertexAnimator = new DialogueVertexAnimator(textBox);
        nextDialogueButton.gameObject.SetActive(false);
        playDialogue2Button.gameObject.SetActive(false);

    }

    public void Start(){
        


    }

    /// <summary>
    /// i must be below the number of parts the asset splits into; for example, the text "a;b" gives
    /// two parts, so only 0 and 1 are valid.
    /// </summary>
    private void PlayText(string[] text, int i)
    {
        PlayDialogue(text[i]);
    }

    private void PlayDialogue(string message)
    {
        this.EnsureCoroutineStopped(ref typeRoutine);
        dialogueVertexAnimator.textAnimating = false;

        var dialogueCommands = DialogueUtility.ProcessInputString(message, out string totalTextMessage);
        typeRoutine = StartCoroutine(dialogueVertexAnimator.AnimateTextIn(dialogueCommands, totalTextMessage, typingClip, null));
    }
    
    void Update(){

        string sceneText = scene1Text.ToString();
        char[] delimeter = new char[] {';'};

        string[] strValues = sceneText.Split(delimeter);


        if (count == 0)
        {
            playDialogue1Button.onClick.AddListener(() => { PlayText(strValues, 0); });

            playDialogue1Button.onClick.AddListener(() => { nextDialogueButton.gameObject.SetActive(true); });
            count=1;
        }

        // Replaces the listeners on every frame the button stays active, so one click runs PlayText
        // once.
        if (nextDialogueButton.gameObject.activeInHierarchy == true)
        {
            nextDialogueButton.onClick.RemoveAllListeners();
            nextDialogueButton.onClick.AddListener(() => { PlayText(strValues, 1); textBox.font = englishFont; });
            nextDialogueButton.onClick.AddListener(() => { nextDialogueButton.gameObject.SetActive(false); count=2;});
        }

        Debug.Log(count);
        if (count != 0 && count != 1)
        {
            playDialogue2Button.gameObject.SetActive(true); 
            playDialogue2Button.onClick.RemoveAllListeners();
            // The lambda reads count when clicked, not when added; with count at 2, as the next
            // button leaves it, a click plays index 2.
            playDialogue2Button.onClick.AddListener(() => { PlayText(strValues, count); });
        }

    }
    IEnumerator ShowAfterSeconds(int seconds, GameObject obj)
    {
        yield return new WaitForSeconds(seconds);
        obj.SetActive(true);
    }

}
