/*
 * Shows or hides the bag panel: it starts hidden in Start, and each release of the B key flips
 * whether it is active.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class BagFunctions : MonoBehaviour
{
    public GameObject bagUI;
    static public bool unlock = false;

    void Start()
    {
        bagUI.SetActive(false);
    }

    void Update()
    {
       if (Input.GetKeyUp(KeyCode.B))
       {
            OpenCloseBag();
       }
    }

    void OpenCloseBag()
    {
        if (!bagUI.activeSelf)
        {
            bagUI.SetActive(true);
        }
        else if (bagUI.activeSelf)
        {
            bagUI.SetActive(false);
        }
    }
}
