using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the win animation on the map whose object name matches the side that won.
/// </summary>
public class WinAnim : MonoBehaviour
{

    string gameWon = "gameWon";
    Animator animator;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // The trigger is set again every frame while the flag holds; the exact names "YinMap" and
        // "YangMap" are what tie this to a side.
        if (MovePieces.yinPuzzleWon && this.gameObject.transform.name == "YinMap"){
            this.gameObject.GetComponent<Animator>().SetTrigger(this.gameWon);
        }else if (MovePiecesYang.yangPuzzleWon && this.gameObject.transform.name == "YangMap"){
            this.gameObject.GetComponent<Animator>().SetTrigger(this.gameWon);
        }
    }
}
