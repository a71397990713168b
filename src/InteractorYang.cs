/*
 * Lets the Yang player interact with nearby objects. Entering a trigger on a tagged object
 * remembers it and shows its name on a button, and releasing Return while the button shows acts on
 * it by tag. Items are hidden and added to a static bag for other scripts. Doors check the shared
 * unlock state, NPCs mark every unlock requirement met, and minigame starters select one minigame.
 * Static flags carry the results across scripts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

//take key input
//show button ui
//3d interactable
//notice "you cannot leave yet" box at the bottom instead of locked ui
//waiting ui
public class InteractorYang : MonoBehaviour
{
 
    public float timeUI = 3f; //UI show for 3 secs

    public static bool yangNextScene = false;
    public TextMeshProUGUI button; //item name that shows on button ui
    public GameObject buttonUI; //show when item is in highlight
    public GameObject doorLockedUI;
    public GameObject noticeUI;
    public GameObject waitUI;

    private GameObject collidedObj; //collided item
    public static Sprite imgSprite;
    public static string objName;

    /// <summary>
    /// Static, so the list and flags outlive scene loads. Start clears the bag and yangNextScene,
    /// but leaves the three minigame flags as they are.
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
        yangNextScene = false;
        bagged.Clear();
    }

    // Update is called once per frame
    void Update()
    {

        // An object has one tag, so at most one Return branch below can match. This one also hides
        // the button, which blocks the rest for this frame.
        if (buttonUI.activeSelf && Input.GetKeyUp(KeyCode.Return) && collidedObj.CompareTag("interactable"))
        {
            Debug.Log(button.text);
            collidedObj.SetActive(false);
            buttonUI.SetActive(false);

            //returning the info to other script
            bagged.Add(collidedObj);

            //to unlock doors in rooms
            imgSprite = collidedObj.transform.GetComponent<SpriteRenderer>().sprite;
            objName = collidedObj.name;
            newBagged = true;

        }
        

        if(buttonUI.activeSelf && Input.GetKeyUp(KeyCode.Return) && collidedObj.CompareTag("Door")){
            // The waiting panel shows when every requirement is met and Yin has not moved on. The
            // door itself opens only if UnlockRoom.roomUnlock is set; otherwise the locked panel
            // shows.
            if(CheckForUnlock() && !Interactor.yinNextScene){
                StartCoroutine(WaitUIPopup(timeUI));
            }
            if (UnlockRoom.roomUnlock)
            {
                yangNextScene = true;
            } else if (!UnlockRoom.roomUnlock)
            {
                StartCoroutine(DoorLockedUIPopup(timeUI));
            }

        }

        if(buttonUI.activeSelf && Input.GetKeyUp(KeyCode.Return) && collidedObj.CompareTag("NPC"))
        {
            StartCoroutine(NoticeLockedUIPopup(timeUI));
            // Marking every requirement met lets the next door check pass CheckForUnlock.
            for (int i = 0; i < BagSelectorYang.unlockReqMet.Length; i++)
            {
                BagSelectorYang.unlockReqMet[i] = true;
            }
        }

        if (buttonUI.activeSelf && Input.GetKeyUp(KeyCode.Return) && collidedObj.CompareTag("StartMinigame"))
        {
            if (collidedObj.name == "Avoid the Obstacles")
            {
                // Choosing the minigame already selected shows the waiting panel. Choosing another
                // selects it and clears the other two.
                if (lumberjackStart)
                {
                    StartCoroutine(WaitUIPopup(timeUI));

                } else
                {

                    lumberjackStart = true;
                    mahjongStart = false;
                    rhythmStart = false;
                }
            }
            if (collidedObj.name == "Mahjong Memory")
            {
                if (mahjongStart)
                {
                    StartCoroutine(WaitUIPopup(timeUI));

                } else
                {
                    mahjongStart = true;
                    lumberjackStart= false;
                    rhythmStart= false;
                }
            }

            if (collidedObj.name == "Rhythm Game")
            {
                if (rhythmStart)
                {
                    StartCoroutine(WaitUIPopup(timeUI));
                } else
                {
                    rhythmStart = true;
                    lumberjackStart = false;
                    mahjongStart = false;
                }
            }
        }
    }

    void OnTriggerEnter(Collider collider){
        Debug.Log("collided");

        if(collider.CompareTag("interactable") || collider.CompareTag("Door") || collider.CompareTag("NPC") || collider.CompareTag("StartMinigame")){
            button.text = collider.gameObject.name;
            buttonUI.SetActive(true);
            collidedObj = collider.gameObject; //get copy of collided obj to manipulate in script
        }
    }

    /// <summary>
    /// collidedObj is kept after exit, but the Return branches stay off because the button is
    /// hidden.
    /// </summary>
    void OnTriggerExit(Collider collider){
        Debug.Log("exit");
        //when leaves collider
        if (buttonUI.activeSelf)
        {
            Debug.Log("close ui");
            buttonUI.SetActive(false);
        }
    }
    IEnumerator DoorLockedUIPopup(float time)
    {
        doorLockedUI.SetActive(true);
        // Uses scaled time, so a paused game delays the hide. A second popup started before the
        // first ends is hidden when the first finishes: with 3 seconds, starts at 0 and 2 hide at
        // 3, then again at 5.
        yield return new WaitForSeconds(time);
        doorLockedUI.SetActive(false);
    }

    IEnumerator NoticeLockedUIPopup(float time)
    {
        noticeUI.SetActive(true);
        yield return new WaitForSeconds(time);
        noticeUI.SetActive(false);
    }

    IEnumerator WaitUIPopup(float time)
    {
        waitUI.SetActive(true);
        yield return new WaitForSeconds(time);
        waitUI.SetActive(false);
    }
    bool CheckForUnlock()
    {
        // Returns true only when every entry is true, and also for an empty array.
        for (int i = 0; i < BagSelectorYang.unlockReqMet.Length; i++)
        {
            if (!BagSelectorYang.unlockReqMet[i]) return false;
        }
        return true;
    }

}
