/*
 * Tutorial dialogue: each click, Space or Return plays the next ';'-separated line into one text
 * box. A parallel response list, indexed by the same count, decides whether the next-dialogue
 * button appears with a reply or the play button comes back. After the last line, the buttons are
 * destroyed and the next scene loads.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;

public class Tutorial1 : MonoBehaviour
{
    public TMP_Text textBox;
    public TMP_Text nextText;
    public AudioClip typingClip;
    public Button playDialogue1Button;
    public Button nextDialogueButton;
    public TextAsset scene1Text;
    public TextAsset responseText;
    public TMP_FontAsset englishFont;
    public string nextSceneName;
    public int count;

    private DialogueVertexAnimator dialogueVertexAnimator;

    Coroutine typeRoutine;

    void Awake() {
        dialogueVertexAnimator = new DialogueVertexAnimator(textBox);
        nextDialogueButton.gameObject.SetActive(false);
    }

    /// <summary>
    /// The end check in OnClick loads the next scene once count reaches the line count, which keeps
    /// i in range.
    /// </summary>
    void PlayText(string[] text, int i) {
        PlayDialogue(text[i]);
    }

    void PlayDialogue(string message) {
        this.EnsureCoroutineStopped(ref typeRoutine);
        dialogueVertexAnimator.textAnimating = false;

        var dialogueDisplayInformation = DialogueUtility.ProcessInputString(message, out string totalMessage);

        typeRoutine = StartCoroutine(dialogueVertexAnimator.AnimateTextIn(dialogueDisplayInformation, totalMessage, typingClip));
    }

    void Update() {
        if(Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.Return)) {
            OnClick();
        }
    }

    public void OnClick() {
        string sceneTxt = scene1Text.ToString();
        char[] separator = new char[1] { ';'};
        string[] lines = sceneTxt.Split(separator);
        string[] responses = responseText.ToString().Split(separator);
        Debug.Log("Clicked");
        Debug.Log(count);

        PlayText(lines, count);
        if (count != 0) {
            textBox.font = englishFont;
        }

        // The first line always brings up the next-dialogue button.
        if (count == 0) {
            count++;
            nextDialogueButton.gameObject.SetActive(true);
            playDialogue1Button.gameObject.SetActive(false);
        } else if (responses[count] != " ") {
            nextDialogueButton.gameObject.SetActive(true);
            playDialogue1Button.gameObject.SetActive(false);
            nextText.text = responses[count];
            count++;
        } else {
            // With no reply, the play button returns so the player can continue.
            nextDialogueButton.gameObject.SetActive(false);
            playDialogue1Button.gameObject.SetActive(true);
            count++;
        }

        // Reached right after the last line has started, so that line is typing as the scene
        // change begins.
        if (count >= lines.Length) {
            Debug.Log("End");
            Destroy(playDialogue1Button.gameObject);
            Destroy(nextDialogueButton.gameObject);
            SceneManager.LoadScene(nextSceneName);
        }
    }
}
