/*
 * Runs a two-part puzzle screen. On start it loads a blank scene additively and shows the first
 * tutorial page; the start button then loads the two puzzle scenes additively on top and schedules
 * the skip button. Each frame it checks the static won flags of the yin and yang puzzles and shows
 * the win UI while both are set. Continue and skip both load the same next scene in single mode,
 * which replaces every loaded scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

public class StartPuzzle : MonoBehaviour
{
    public GameObject tutorial;

	public string scene1;
	public string scene2;
    public string sceneBlank;

    public GameObject gameWonUI;
    public string nextScene;

    public GameObject skipBtn;
    public float skipDelay = 300;
    private GameObject tut1;
    private GameObject tut2;
    
    
    /// <summary>
    /// Static, so it is shared by every instance and readable from other scripts, and Start resets
    /// it to false each time this object starts.
    /// </summary>
    public static bool gameStarted;

    // Start is called before the first frame update
    void Start()
    {
        tut1 = tutorial.transform.Find("1").gameObject;
        tut2 = tutorial.transform.Find("2").gameObject;
        gameStarted = false;
        SceneManager.LoadScene(sceneBlank, LoadSceneMode.Additive);
        tut1.SetActive(true);
        tut2.SetActive(false);
        skipBtn.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (CheckGameWon()){
            gameWonUI.SetActive(true);
        }
    }


    public void NextButton()
    {
        tut1.SetActive(false);
        tut2.SetActive(true);
    }

    public void StartButton()
    {
        // Starting needs gameLost[1] unset. When it is set, nothing loads, and the log line
        // appears only if gameLost[0] is also set.
        if (!Energy.gameLost[1]){
            gameStarted = true;
            SceneManager.LoadScene(scene1, LoadSceneMode.Additive);
            SceneManager.LoadScene(scene2, LoadSceneMode.Additive);
            tutorial.SetActive(false);
            StartCoroutine(SkipShowup(skipDelay));
        }
        else if (Energy.gameLost[1] && Energy.gameLost[0]){
            Debug.Log("No Energy");
        }   
    }

    public bool CheckGameWon(){
        if (MovePiecesYang.yangPuzzleWon && MovePieces.yinPuzzleWon){
            return true;
        }
        return false;
    }

    public void ContinueClicked(){
        SceneManager.LoadScene(nextScene);
    }

    public void SkipClicked(){
        SceneManager.LoadScene(nextScene);
    }

    IEnumerator SkipShowup(float time){
        print("skip start");
        yield return new WaitForSeconds(time);
        skipBtn.SetActive(true);
    }


}
