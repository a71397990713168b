/*
 * Drives the shared-goal round's result and countdown. Once both win flags are set it reports the
 * minigame cleared. While the round runs it counts remainingTime down and declares game over
 * through the shared collided flag at zero. Retry reloads the scene and spends an energy slot.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;
public class UIControl : MonoBehaviour
{
   private Spawner spawner;
   private Spawner1 spawner1;
   public GameObject gameWonUI;
   public GameObject gameOverUI;
   [SerializeField] private string lumberjackScene;
   [SerializeField] private TextMeshProUGUI timerText;
   [SerializeField] private float remainingTime;
    // Start is called before the first frame update
    void Start()
    {
        Debug.Log(CollisionDetector.yinWin.ToString() + ", " + CollisionDetector.yangWin.ToString());
    }

    // Update is called once per frame
    void Update()
    {
        if(CollisionDetector.yinWin && CollisionDetector.yangWin)
        {
            gameWonUI.SetActive(true);
            GameWon.GameCleared("lumberjack");
            // Clearing both flags makes the clear report fire once rather than every frame.
            CollisionDetector.yinWin = false;
            CollisionDetector.yangWin = false;
        } 

        // The timer runs only after StartGame1 has started the round and before a win or
        // collision. Otherwise the text is blanked, so the frame after time runs out shows a blank
        // rather than 00:00.
        if(!gameWonUI.activeSelf && !CollisionDetector.collided && StartGame1.gameStarted)
        {
            if(remainingTime > 0){
                remainingTime -= Time.deltaTime;
            }
            if (remainingTime <= 0){
                remainingTime = 0;
                gameOverUI.SetActive(true);
                CollisionDetector.collided = true;
                timerText.color = Color.red;
            }
            // For example, 125.9 seconds gives 2 minutes and 5 seconds, shown as 02:05.
            int minutes = Mathf.FloorToInt(remainingTime / 60);
            int seconds = Mathf.FloorToInt(remainingTime % 60);
            timerText.text = string.Format("{0:00}:{1:00}", minutes, seconds);
        } else{
            timerText.text = " ";
        }
        
    }

    public void RetryClicked(){
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        // Runs before the reload takes effect, since LoadScene finishes after this frame.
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
            StartCoroutine(WaitSec(10));
        }
    }

    IEnumerator WaitSec(float time)
    {
        yield return new WaitForSecondsRealtime(time);
        Debug.Log("done");
    }
}
