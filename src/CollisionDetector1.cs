/*
 * Handles obstacle collisions per player for the score comparison mode, tracking each hit
 * separately in yincollided and yangcollided. The score text's object name decides which side a
 * hit belongs to, and that side's step counter is written into it. Retry is gated by EnergyLevel,
 * which spends one of two shared Energy slots; GameSetup and the counter resets run only when a
 * slot was spent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;

public class CollisionDetector1 : MonoBehaviour
{
    public GameObject gameOverUI;
    public GameObject gameWonUI;
    CharControl controller;
    public GameObject spawn;
    /// <summary>
    /// Static and shared by both player instances. Each GameSetup fills only the field matching its
    /// own spawn object, so both are set once each player has started.
    /// </summary>
    public static Spawner spawner;
    public static Spawner1 spawner1;

    public static bool yinWin = false;
    public static bool yangWin = false;
    public static bool yincollided = false;
    public static bool yangcollided = false;
    [SerializeField] private TextMeshProUGUI scoreText;
    void Start() => GameSetup();

    public void GameSetup(){
        yinWin = false;
        yangWin = false;
        yincollided = false;
        yangcollided = false;
        gameOverUI.SetActive(false);
        gameWonUI.SetActive(false);
        controller = GetComponent<CharControl>();
        if (spawn.GetComponent<Spawner>() != null)
        {
            spawner = spawn.GetComponent<Spawner>();
            spawner.enabled = true;

        } else if (spawn.GetComponent<Spawner1>() != null)
        {
            spawner1 = spawn.GetComponent<Spawner1>();
            spawner1.enabled = true;

        }
        Debug.Log(yinWin.ToString() + ", " + yangWin.ToString());
    }

    void OnTriggerEnter(Collider collision)
    {
        Debug.Log("Collided");
        

        if(collision.gameObject.CompareTag("MG1Obstacle"))
        {
            Debug.Log("Game Over");
            gameOverUI.SetActive(true);
            // A hit freezes that side. For example, Yin with Spawner.counter at 14 gets its
            // spawner disabled, so no more steps count, and its text shows 14.
            if(scoreText.name == "YinScore"){
                spawner.enabled = false;
                scoreText.text = Spawner.counter.ToString();
                yincollided = true;
            } else if(scoreText.name == "YangScore"){
                spawner1.enabled = false;
                scoreText.text = Spawner1.counter.ToString();
                yangcollided = true;
            }
            
        }

        if(collision.gameObject.CompareTag("MG1WinBar"))
        {
            Debug.Log(gameObject.transform.root.name + ", " + collision.gameObject.transform.parent.name);
            // Unlike the obstacle branch, a win bar neither resets nor prints the counter.
            if(collision.gameObject.GetComponentInParent<Spawner>()){

                spawner.enabled = false;
                yinWin = true;
                Debug.Log(gameObject.transform.parent.name + ", " + yinWin.ToString() + ", " + yincollided.ToString());

            }

            if(collision.gameObject.GetComponentInParent<Spawner1>()){
                spawner1.enabled = false;
                yangWin = true;
                Debug.Log(gameObject.transform.parent.name + ", " + yangWin.ToString() + ", " + yangcollided.ToString());

            }

        }
    }

    public void RetryClicked(){
        // Statics survive the reload, so GameSetup and the counter resets clear them here.
        // LoadScene applies after this frame, so these lines run on the old scene's object first.
        if (EnergyLevel()){
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
            Debug.Log("restart");
            GameSetup();
            Spawner.counter = 0;
            Spawner1.counter = 0;
        } else
        {
            // With no energy left the scene is not reloaded; EnergyLevel has already started its
            // own ten-second wait.
            StartCoroutine(WaitSec(2));
        } 
    }

    /// <summary>
    /// Returns true and uses a slot while one is free, for example (false,false) becomes
    /// (true,false) and (false,true) becomes (true,true).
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
            Debug.Log("no energy");
            StartCoroutine(WaitSec(10));
            return false;
        }
        Debug.Log("energy error");
        return false;
    }

    IEnumerator WaitSec(float time)
    {
        yield return new WaitForSecondsRealtime(time);
        Debug.Log("done");
    }

    void Update(){
        // Once both players have hit an obstacle, the game-over panel is hidden; the showcase UI
        // shows its result panel in that same state.
        if(yincollided && yangcollided){
            gameOverUI.SetActive(false);
        }
    }

}
