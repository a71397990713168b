/*
 * Plays two dialogue scripts side by side, one per text box, and advances both a line at a time on
 * each click, Space or Return. Each TextAsset is split on ';' and the shared count picks the line
 * for both boxes. After a line starts, count is compared against the Inspector arrays to decide
 * which character is highlighted, which background is shown and which figures are hidden. Once
 * both scripts are used up, the next scene is loaded.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;

public class ClickthroughRoom : MonoBehaviour
{
    public TMP_Text textBox1;
    public TMP_Text textBox2;
    public AudioClip typingClip;
    public Button playDialogue1Button;
    public TextAsset room1Text;
    public TextAsset room2Text;
    /// <summary>
    /// Found by name in Awake rather than assigned in the Inspector; GameObject.Find returns only
    /// active objects, so both must be active when the scene wakes.
    /// </summary>
    GameObject yinUI;
    GameObject yangUI;
    public GameObject broUI;
    public GameObject fatherUI;
    public GameObject yinTalk;
    public GameObject brotherTalk;
    public GameObject yangTalk;
    public GameObject fatherTalk;
    public string nextSceneName;
    Vector3 scaleChange;
    Vector3 positionChange;
    Vector3 initScale;
    Vector3 BigScale;
    Vector3 initPosition;
    Vector3 BigPosition;
    /// <summary>
    /// These arrays are matched against count after it has been incremented, so entry 1 means the
    /// state after the first click, when line index 0 has just started.
    /// </summary>
    public int[] yinLines = {1, 3, 5};
    public int[] yangLines = {2, 4};

    public int[] narrationYin = {5};
    public int[] narrationYang = {5};

    public int[] broDisappear = {10};

    public int[] fatherDisappear = {10};

    /// <summary>
    /// Hiding through these arrays runs last in OnClick, so it wins over the re-show done by the
    /// background loops.
    /// </summary>
    public int[] yinDisappear = {1, 2, 3, 4};

    public int[] yangDisappear = {1, 2, 3, 4};

    /// <summary>
    /// Only the last entry of a background array decides the outcome, because its loop has no break
    /// and each non-matching entry restores the old texture.
    /// </summary>
    public int[] bgImgCutYin = {6}; 

    public int[] bgImgCutYang = {6}; 
    /// <summary>
    /// Index of the next line to play in both scripts; being public, its Inspector value sets which
    /// line the first click plays.
    /// </summary>
    public int count;

    private DialogueVertexAnimator dialogueVertexAnimator1;
    private DialogueVertexAnimator dialogueVertexAnimator2;

    public GameObject yinBg;
    public GameObject yangBg;

    public Texture yinOldBg;
    public Texture yangOldBg;
    public Texture yinNewBg;
    public Texture yangNewBg;
    /// <summary>
    /// Each animator is bound to its own box, so the two scripts type independently.
    /// </summary>
    void Awake() {
        dialogueVertexAnimator1 = new DialogueVertexAnimator(textBox1);
        dialogueVertexAnimator2 = new DialogueVertexAnimator(textBox2);
        yinUI = GameObject.Find("Yin");
        yangUI = GameObject.Find("Yang");
        scaleChange = new Vector3(.2f,.2f,.2f);
        positionChange = new Vector3 (0f, 20f, 0f);
        initScale = new Vector3(1f, 1f, 1f);
        BigScale = new Vector3(1.2f,1.2f,1.2f);
        initPosition = new Vector3(0f, 0f, 0f);
        BigPosition = new Vector3(0f, 0f, 0f);
    }
    /// <summary>
    /// Each index is checked against its own script, so a shorter script is simply skipped once it
    /// runs out.
    /// </summary>
    void PlayText(string[] text1, string[] text2, int i) {
            if (i < text1.Length) PlayDialogue1(text1[i]);
            if (i < text2.Length) PlayDialogue2(text2[i]);
    }

    Coroutine typeRoutine;
    Coroutine typeRoutine2;

    void PlayDialogue1(string message) {
        // Each box stops its own previous coroutine, so only one animation types into it.
        this.EnsureCoroutineStopped(ref typeRoutine);
        dialogueVertexAnimator1.textAnimating = false;

        var dialogueDisplayInformation = DialogueUtility.ProcessInputString(message, out string totalMessage);

        typeRoutine = StartCoroutine(dialogueVertexAnimator1.AnimateTextIn(dialogueDisplayInformation, totalMessage, typingClip));

    }

    
    void PlayDialogue2(string message) {
        this.EnsureCoroutineStopped(ref typeRoutine2);
        dialogueVertexAnimator2.textAnimating = false;

        var dialogueDisplayInformation = DialogueUtility.ProcessInputString(message, out string totalMessage);

        typeRoutine2 = StartCoroutine(dialogueVertexAnimator2.AnimateTextIn(dialogueDisplayInformation, totalMessage, typingClip));

    }

    void Update() {
        if(Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.Return)) {
            OnClick();
        }
    }

    public void OnClick() {
        // Both assets are re-read and split on every click; a trailing ';' yields an extra empty
        // final entry, which counts as a line.
        string myTxt1 = room1Text.ToString();
        char[] spearator = new char[1] { ';'};
        string[] strlist1 = myTxt1.Split(spearator);
        string myTxt2 = room2Text.ToString();
        string[] strlist2 = myTxt2.Split(spearator);
        // A script that has run out of lines leaves its box as it is.
        bool more1 = count < strlist1.Length;
        bool more2 = count < strlist2.Length;
        if (more1) Debug.Log(strlist1[count]);
        Debug.Log(count);
        if (more2) Debug.Log(strlist2[count]);
        
        // The same line is started twice, once through PlayText and once directly. The restart
        // stops each box's first coroutine.
        PlayText(strlist1, strlist2, count);
        if (more1) PlayDialogue1(strlist1[count]);
        if (more2) PlayDialogue2(strlist2[count]);
        
        // From here count is the number of lines started, which is what every array below is
        // matched against.
        count++;
        // The scene ends only when both scripts are exhausted. If one script is longer, the
        // clicks after the shorter one ends play it alone.
        if (count >= strlist1.Length && count >= strlist2.Length) {
            Debug.Log("End");
            Destroy(playDialogue1Button.gameObject);
            SceneManager.LoadScene(nextSceneName);
            // Returning skips the highlight and visibility updates, which would otherwise run for
            // a scene that is being replaced.
            return;
        }
        
        // Each non-matching entry highlights the brother; a match highlights Yin and breaks, so
        // Yin stays highlighted only when count is listed. With {1, 3, 5} and count 3: entry 1
        // sets the brother, entry 3 sets Yin and stops.
        foreach (int line in yinLines) {
            Debug.Log("" + count + "," + line);
            if (count.Equals(line)) {
                yinTalk.SetActive(true);
                brotherTalk.SetActive(false);
                yinUI.transform.localScale = BigScale;
                broUI.transform.localScale = initScale;
                break;
            } else {
                yinTalk.SetActive(false);
                brotherTalk.SetActive(true);
                yinUI.transform.localScale = initScale;
                broUI.transform.localScale = BigScale;
            }
        }

        // Same rule for the second box: with {2, 4}, Yang is highlighted at counts 2 and 4 and the
        // father at every other count.
        foreach (int line in yangLines) {
            Debug.Log("" + count + "," + line);
            if (count.Equals(line)) {
                yangTalk.SetActive(true);
                fatherTalk.SetActive(false);
                yangUI.transform.localScale = BigScale;
                fatherUI.transform.localScale = initScale;
                break;
            } else {
                yangTalk.SetActive(false);
                fatherTalk.SetActive(true);
                yangUI.transform.localScale = initScale;
                fatherUI.transform.localScale = BigScale;
            }
        }

        // At a matching count the background swaps and both figures hide; otherwise the old
        // background returns and Yin is shown again, while the brother is left as it was.
        foreach (int line in bgImgCutYin) {
            if (count.Equals(line)) {
                yinBg.transform.GetComponent<RawImage>().texture = yinNewBg;
                yinUI.SetActive(false);
                broUI.SetActive(false);
            } else {
                yinBg.transform.GetComponent<RawImage>().texture = yinOldBg;
                yinUI.SetActive(true);
            }
        }
        foreach (int line in bgImgCutYang) {
            if (count.Equals(line)) {
                yangBg.transform.GetComponent<RawImage>().texture = yangNewBg;
                yangUI.SetActive(false);
                fatherUI.SetActive(false);
            } else {
                yangBg.transform.GetComponent<RawImage>().texture = yangOldBg;
                yangUI.SetActive(true);
            }
        }

        // Runs after the speaker loops, so at narration counts both speech markers are hidden even
        // though one was just turned on.
        foreach (int line in narrationYin) {
            if (count.Equals(line)) {
                yinTalk.SetActive(false);
                brotherTalk.SetActive(false);
            }
        }
        foreach (int line in narrationYang) {
            if (count.Equals(line)) {
                yangTalk.SetActive(false);
                fatherTalk.SetActive(false);
            }
        }

        foreach (int line in broDisappear) {
            if (count.Equals(line)) {
                broUI.SetActive(false);
            }
        }

        foreach (int line in fatherDisappear) {
            if (count.Equals(line)) {
                fatherUI.SetActive(false);
            }
        }

        foreach (int line in yinDisappear) {
            if (count.Equals(line)) {
                yinUI.SetActive(false);
            }
        }

        foreach (int line in yangDisappear) {
            if (count.Equals(line)) {
                yangUI.SetActive(false);
            }
        }
        
    }
}
