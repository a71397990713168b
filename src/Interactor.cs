/*
 * Handles the player's trigger contacts. OnTriggerEnter records the touched object and shows a
 * prompt with its name when its tag is handled; on F release, Update acts by tag: picking up
 * items, trying doors, talking to NPCs or choosing a minigame. Results go out through static
 * fields that other scripts read, and the pickup list and scene flag are reset in Start, since
 * statics keep their values across scene loads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class Interactor : MonoBehaviour
{

    public TextMeshProUGUI button;
    public GameObject buttonUI;
    public GameObject doorLockedUI;
    public GameObject noticeUI;
    public GameObject waitUI;

    public float timeUI = 3f;

    private GameObject collidedObj;

    public static Sprite imgSprite;
    public static string objName;
    public static bool yinNextScene = false;

    /// <summary>
    /// Picked-up objects, with newBagged raised after each pickup for a reader elsewhere to
    /// consume.
    /// </summary>
    public static List<GameObject> bagged = new List<GameObject>();
    public static bool newBagged = false;

    public static bool lumberjackStart = false;
    public static bool mahjongStart = false;
    public static bool rhythmStart = false;
    // Start is called before the first frame update
    void Start()
    {
        doorLockedUI.SetActive(false);
        noticeUI.SetActive(false);
        waitUI.SetActive(false);
        // Statics persist between scenes, so both are reset when this scene starts.
        yinNextScene = false;
        bagged.Clear();
    }

    // Update is called once per frame
    void Update()
    {
        // The prompt being active implies collidedObj was set by OnTriggerEnter, so each branch
        // tests the prompt first.
        if ((buttonUI.activeSelf) && (Input.GetKeyUp(KeyCode.F)) && (collidedObj.CompareTag("interactable"))) {
            Debug.Log(button.text);
            collidedObj.SetActive(false);
            buttonUI.SetActive(false); 
            bagged.Add(collidedObj);
            // The picked object must have a SpriteRenderer, since its sprite is published for
            // display elsewhere.
            imgSprite = collidedObj.transform.GetComponent<SpriteRenderer>().sprite;
            objName = collidedObj.name;
            newBagged = true;
        }

        else if ((buttonUI.activeSelf) && (Input.GetKeyUp(KeyCode.F)) && (collidedObj.CompareTag("Door"))) {
            // A wait popup appears when every requirement is met but the other side has not moved
            // on; the lock check below still runs either way.
            if (CheckForUnlock() && !InteractorYang.yangNextScene) {
                StartCoroutine(WaitUIPopup(timeUI));
            }
            if (UnlockRoom.roomUnlock) {
                yinNextScene = true;
            }
            else if (!UnlockRoom.roomUnlock) {
                StartCoroutine(DoorLockedUIPopup(timeUI));
            }
        }

        else if ((buttonUI.activeSelf) && (Input.GetKeyUp(KeyCode.F)) && (collidedObj.CompareTag("NPC"))) {
            StartCoroutine(NoticeLockedUIPopup(timeUI));
            // Talking to any NPC marks every unlock requirement as met.
            for (int i = 0; i < BagSelectorYin.unlockReqMet.Length; i++) {
                BagSelectorYin.unlockReqMet[i] = true;
            }
        }

        else if ((buttonUI.activeSelf) && (Input.GetKeyUp(KeyCode.F)) && (collidedObj.CompareTag("StartMinigame"))) {
            // Minigames are told apart by object name. The three start flags are exclusive:
            // choosing one clears the other two, and choosing the same one again only shows the
            // wait popup.
            if (collidedObj.name == "Avoid the Obstacles") {
                if (lumberjackStart) {
                    StartCoroutine(WaitUIPopup(timeUI));
                }
                else {
                    lumberjackStart = true;
                    mahjongStart = false;
                    rhythmStart = false;
                }
            }
            if (collidedObj.name == "Mahjong Memory") {
                if (mahjongStart) {
                    StartCoroutine(WaitUIPopup(timeUI));
                }
                else {
                    mahjongStart = true;
                    lumberjackStart = false;
                    rhythmStart = false;
                    
                }
            }

            if (collidedObj.name == "Rhythm Game") {
                if (rhythmStart) {
                    StartCoroutine(WaitUIPopup(timeUI));
                }
                else {
                    rhythmStart = true;
                    lumberjackStart = false;
                    mahjongStart = false;
                    
                }
            }
        }
    }

    private void OnTriggerEnter(Collider collider) {
        Debug.Log("collided");
        // Minigame starters get a prompt only while EnergyLevel allows it; the other three tags
        // always do.
        if ((collider.CompareTag("interactable")) || (collider.CompareTag("Door")) || (collider.CompareTag("NPC")) || ((collider.CompareTag("StartMinigame")) && (EnergyLevel()))) {
            button.text = collider.gameObject.name;
            buttonUI.SetActive(true);
            collidedObj = collider.gameObject;
        }
    }

    /// <summary>
    /// The prompt closes when any collider leaves, while collidedObj keeps the last object touched.
    /// </summary>
    private void OnTriggerExit(Collider collider) {
        Debug.Log("exit");
        if ((buttonUI.activeSelf)) {
            Debug.Log("close ui");
            buttonUI.SetActive(false);
        }
        
    }

    IEnumerator DoorLockedUIPopup(float time) {
        doorLockedUI.SetActive(true);
        // WaitForSeconds uses scaled time, so these popups stay open while the time scale is zero.
        yield return new WaitForSeconds(time);
        doorLockedUI.SetActive(false);
    }

    IEnumerator NoticeLockedUIPopup(float time) {
        noticeUI.SetActive(true);
        yield return new WaitForSeconds(time);
        noticeUI.SetActive(false);
    }

    IEnumerator WaitUIPopup(float time) {
        waitUI.SetActive(true);
        yield return new WaitForSeconds(time);
        waitUI.SetActive(false);
    }

    /// <summary>
    /// True when every entry is set, and also for an empty array.
    /// </summary>
    bool CheckForUnlock() { 
        for (int i = 0; i < BagSelectorYin.unlockReqMet.Length; i++) {
            if (!BagSelectorYin.unlockReqMet[i]) {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// True unless both entries are set: {false,false} is two bars and {true,false} one, while
    /// {true,true} returns false.
    /// </summary>
    public bool EnergyLevel() {
        if (!Energy.gameLost[1] && !Energy.gameLost[0]) { //if 2 bars
            return true;
        }
        else if (Energy.gameLost[0] != Energy.gameLost[1]) { //if 1 bar
            return true;
        }
        else if (Energy.gameLost[0] && Energy.gameLost[1]) { //if no bar
            Debug.Log("no energy");
            
            WaitSec(10f);
            return false;
        }
        else {
            Debug.Log("energy error");
            return false;
        }
    }

    IEnumerator WaitSec(float time) {
        yield return new WaitForSecondsRealtime(time);
        Debug.Log("done");
    }

}
