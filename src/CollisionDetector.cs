/*
 * Handles the player's trigger hits in the shared-goal obstacle mode and publishes the result
 * through static flags that the character and UI scripts read. GameSetup resets those flags, hides
 * the result panels and enables whichever spawner sits on the spawn object. Hitting an obstacle
 * sets the single collided flag, which stops both players. Reaching a win bar records which side
 * won, found from the spawner above the bar. Retry reloads the scene and spends one of two energy
 * slots.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;

public class CollisionDetector : MonoBehaviour
{
    public GameObject gameOverUI;
    public GameObject gameWonUI;
    CharControl controller;
    public GameObject spawn;
    /// <summary>
    /// Static, so for each spawner type this holds whatever the last GameSetup stored;
    /// OnTriggerEnter disables the spawner through this field.
    /// </summary>
    public static Spawner spawner;
    public static Spawner1 spawner1;

    public static bool yinWin = false;
    public static bool yangWin = false;
    public static bool collided = false;
    [SerializeField] private TextMeshProUGUI scoreText;
    void Start() => GameSetup();

    public void GameSetup(){
        yinWin = false;
        yangWin = false;
        collided = false;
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
            collided = true;
        }

        if(collision.gameObject.CompareTag("MG1WinBar"))
        {
            Debug.Log(gameObject.transform.root.name + ", " + collision.gameObject.transform.parent.name);
            // GetComponentInParent searches the bar and its ancestors, so a bar built by Spawner
            // marks a Yin win. Resetting the counter and disabling the spawner stops further steps
            // on that side.
            if(collision.gameObject.GetComponentInParent<Spawner>()){

                Spawner.counter = 0;
                spawner.enabled = false;
                yinWin = true;
                Debug.Log(gameObject.transform.parent.name + ", " + yinWin.ToString() + ", " + collided.ToString());

            }

            if(collision.gameObject.GetComponentInParent<Spawner1>()){
                Spawner1.counter = 0;
                spawner1.enabled = false;
                yangWin = true;
                Debug.Log(gameObject.transform.parent.name + ", " + yangWin.ToString() + ", " + collided.ToString());

            }

        }


    }

    public void RetryClicked(){
        // LoadScene takes effect after this frame, so EnergyLevel still runs here.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        EnergyLevel();
    }

    void EnergyLevel(){
    if(Energy.gameLost[0] == false){
            Energy.gameLost[0] = true;
            Debug.Log(Energy.gameLost[0].ToString() + ", " + Energy.gameLost[1].ToString());
        } else if(Energy.gameLost[0] == true && Energy.gameLost[1] == false){
            Energy.gameLost[1] = true;
            Debug.Log(Energy.gameLost[0].ToString() + ", " + Energy.gameLost[1].ToString());

        } else if(Energy.gameLost[0] == true && Energy.gameLost[1] == true){
            Debug.Log(Energy.gameLost[0].ToString() + ", " + Energy.gameLost[1].ToString());
            Debug.Log("no energy");
            // WaitSec only logs after ten real-time seconds, unaffected by Time.timeScale.
            StartCoroutine(WaitSec(10));
        }
    }

    IEnumerator WaitSec(float time)
    {
        yield return new WaitForSecondsRealtime(time);
        Debug.Log("done");
    }

}
