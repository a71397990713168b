using System.Collections;
using UnityEngine;

/// <summary>
/// Two-point energy bar shared across scenes through the static gameLost array. Index 1 is the
/// first point lost and index 0 the second, and each refills refillTime seconds after being greyed.
/// </summary>
public class Energy : MonoBehaviour
{
    private GameObject grey1, grey2, grey; //grey: overlay color for energy bar
    /// <summary>
    /// Static arrays keep their value across scene loads, so energy lost in one scene still shows
    /// in the next.
    /// </summary>
    public static bool[] gameLost = new bool[2]; //length of games available
    private string isEmpty = "isEmpty";
    private float refillTime = 30f; //how many seconds to refill energy by 1 point

    private Animator animator;

    void Start() {
        //finding the 2 coloured images and the grey framing of energy bar
        grey2 = gameObject.transform.Find("EnergyGrey2").gameObject;
        grey1 = gameObject.transform.Find("EnergyGrey1").gameObject;
        grey = gameObject.transform.Find("EnergyGrey").gameObject;

        Debug.Log(gameLost[0]+", "+gameLost[1]);
    }

    void Update() {
        ResetArray();
    }

    //reset array: refill energy after some time
    void ResetArray() {
        //if 1st game lost
        if (gameLost[1] && !grey2.activeSelf) {
            Debug.Log("1st");
            //overlay gray on 1st image
            grey2.SetActive(true);
            grey.SetActive(true);
            StartCoroutine(WaitTurnOff(refillTime));

            Debug.Log(gameLost[0]+", "+gameLost[1]);
            //refill gameLost[1] = false back to green
        }
        //if 2nd game lost (1st game already refilled/not lost)
        // and 2nd orange bar still available
        else if (!gameLost[1] && gameLost[0] && !grey1.activeSelf) {
            Debug.Log("2nd");
            //overlay orange with gray
            grey1.SetActive(true);
            StartCoroutine(WaitTurnOff2(refillTime));

            Debug.Log(gameLost[0]+", "+gameLost[1]);
        }
    }

    //coroutine for 1st bar
    IEnumerator WaitTurnOff(float time) {
        Debug.Log(time.ToString()+"turnoff");
        // Realtime waiting keeps refilling when Time.timeScale is zero.
        yield return new WaitForSecondsRealtime(time);
        Debug.Log("done");
        grey.SetActive(false);
        grey2.SetActive(false);
        gameLost[1] = false;
    }

    //coroutine for 2nd orange
    IEnumerator WaitTurnOff2(float time) {
        Debug.Log(time.ToString()+"turnoff");
        yield return new WaitForSecondsRealtime(time);
        Debug.Log("done");
        grey1.SetActive(false);
        gameLost[0] = false;
    }
    
}
