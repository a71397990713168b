/*
 * Shows the result of the score comparison round once both players have hit an obstacle; the side
 * with more steps wins. Retry reloads the scene and clears the static collision flags and
 * counters, which a reload alone would keep.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;
public class UIControlShowcase : MonoBehaviour
{
   private Spawner spawner;
   private Spawner1 spawner1;
   public GameObject gameWonUI;
   public GameObject gameOverUI;
   private GameObject gameOverYin;
   private GameObject gameOverYang;
   [SerializeField] private TextMeshProUGUI winnerText;

    // Start is called before the first frame update
    void Start()
    {
        Debug.Log(CollisionDetector.yinWin.ToString() + ", " + CollisionDetector.yangWin.ToString());
        gameWonUI.SetActive(false);
        gameOverYin = gameOverUI;
        gameOverYang = gameOverUI;

    }

    // Update is called once per frame
    void Update()
    {
        if(CollisionDetector1.yincollided && CollisionDetector1.yangcollided){
            // For example, Spawner.counter 12 and Spawner1.counter 9 show Yin Won, and equal
            // counts show a draw. The text and panel are set again every frame while both flags
            // hold.
            if(Spawner.counter > Spawner1.counter){
                winnerText.text = "Yin Won";
                Debug.Log("Yin win");
            } else if(Spawner1.counter > Spawner.counter){
                winnerText.text = "Yang Won";
                Debug.Log("Yang win");
            } else if(Spawner.counter == Spawner1.counter){
                winnerText.text = "It's a Draw";
                Debug.Log("Draw");
            }
            gameWonUI.SetActive(true);
        }  
    }

    public void RetryClicked(){
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        Debug.Log("restart");
        CollisionDetector1.yincollided = false;
        CollisionDetector1.yangcollided = false;
        Spawner.counter = 0;
        Spawner1.counter = 0;
    }
}
