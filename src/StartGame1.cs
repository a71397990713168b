/*
 * Runs the tutorial before a two-player round. Start shows the first tutorial page and loads a
 * blank scene additively, and NextButton swaps to the second page. StartButton sets the static
 * gameStarted flag the timer waits on, loads both player scenes additively and hides the tutorial.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class StartGame1 : MonoBehaviour
{
    public GameObject tutorial;
    private GameObject tut1;
    private GameObject tut2;
    public static bool gameStarted = false;
    public string scene1;
    public string scene2;
    public string sceneBlank;
    // Start is called before the first frame update
    void Start()
    {
        // Requires children named 1 and 2 under tutorial; Find returns null otherwise, and reading
        // .gameObject then throws.
        tut1 = tutorial.transform.Find("1").gameObject;
        tut2 = tutorial.transform.Find("2").gameObject;
        gameStarted = false;
        SceneManager.LoadScene(sceneBlank, LoadSceneMode.Additive);
        tut1.SetActive(true);
        tut2.SetActive(false);

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void NextButton(){
        tut1.SetActive(false);
        tut2.SetActive(true);
    }

    public void StartButton(){
        gameStarted = true;

        SceneManager.LoadScene(scene1, LoadSceneMode.Additive);
        SceneManager.LoadScene(scene2, LoadSceneMode.Additive);

        tutorial.SetActive(false);
    }

    /// <summary>
    /// Spends one of the two shared Energy slots like the collision scripts, returning false once
    /// both are used, without starting a wait.
    /// </summary>
    public bool EnergyLevel(){
    if(Energy.gameLost[0] == false){
            Energy.gameLost[0] = true;
            Debug.Log(Energy.gameLost[0].ToString() + ", " + Energy.gameLost[1].ToString());
            return true;
        } else if(Energy.gameLost[0] == true && Energy.gameLost[1] == false){
            Energy.gameLost[1] = true;
            Debug.Log(Energy.gameLost[0].ToString() + ", " + Energy.gameLost[1].ToString());
            return true;

        } else if(Energy.gameLost[0] == true && Energy.gameLost[1] == true){
            Debug.Log(Energy.gameLost[0].ToString() + ", " + Energy.gameLost[1].ToString());
            return false;
        }
        Debug.Log("energy error");
        return false;
    }

}
