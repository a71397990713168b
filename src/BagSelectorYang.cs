/*
 * Runs one player's nine-slot bag. The configured left and right keys move a highlight between
 * slots, and items newly picked up through InteractorYang fill the next slot. The confirm key puts
 * the highlighted item on the trade panel and clones that panel into cfmTradeObj. BagSelectorYin
 * completes the trade by taking that clone, handing back a clone of its own panel and setting
 * tradeCfmed. ItemsSwapped then writes the received item into the still-highlighted slot. Every
 * frame the slot icons are copied into bagSprites and compared with requiredItems to fill
 * unlockReqMet.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class BagSelectorYang : MonoBehaviour
{
    public List<GameObject> itemObj= new List<GameObject>();

    public GameObject tradeObj;
    Image tradeObjSprite;
    Text tradeObjText;

    public KeyCode left;
    public KeyCode right;
    public KeyCode confirm;
    public KeyCode trade;

    Color32 selectedColor = new Color32(255, 0, 17, 255);
    Color32 unselectedColor = new Color32(200, 141, 39, 255);

    /// <summary>
    /// Index of the highlighted slot, kept between 0 and 8, so itemObj needs at least nine entries.
    /// </summary>
    public int selected = 0;
    Component selector;
    Component previous;

    public List<Sprite> bagSprites = new List<Sprite>();
    public List<Sprite> requiredItems = new List<Sprite>();
    GameObject selectedObj;

    /// <summary>
    /// BagSelectorYin reads and writes this trade state: trading means an item is on offer,
    /// cfmTradeObj holds the clone being exchanged, and tradeCfmed means a received item is waiting
    /// to be written.
    /// </summary>
    static public bool trading = false;
    static public GameObject cfmTradeObj;
    static public bool tradeCfmed = false;
    static public bool[] unlockReqMet = new bool[9];

    void Start()
    {
        itemObj[0].gameObject.transform.Find("Selector").GetComponent<Image>().color = selectedColor;
        selectedObj = itemObj[0];

        tradeObjSprite = tradeObj.transform.Find("ItemIcon").GetComponent<Image>();
        tradeObjText = tradeObj.transform.Find("ItemName").GetComponent<Text>();

        for (int i = 0; i < unlockReqMet.Length; i++)
        {
            unlockReqMet[i] = false;
        }
    }

    void Update()
    {
        InventorySprites();
        Selection();

        if (InteractorYang.newBagged == true)
        {
            NewBagItem(InteractorYang.imgSprite, InteractorYang.objName);
            InteractorYang.newBagged = false;
        }
        SelectForTrade();
        // BagSelectorYin.SwapItems sets this once both sides have offered an item.
        if (tradeCfmed == true)
        {
            ItemsSwapped();
        }

        CheckItems();
    }

    void Selection()
    {
        // Movement is frozen while an item is on offer, so selectedObj still points at the offered
        // slot when the swap lands.
        if (trading == false)
        {
            if (Input.GetKeyUp(right))
            {
                if (selected != 8)
                {
                print("right");
                // For example, selected 3 becomes 4: slot 4 gets the selected colour and slot 3
                // goes back to the unselected one.
                selected++;
                selector = itemObj[selected].gameObject.transform.Find("Selector").GetComponent<Image>();
                previous = itemObj[selected - 1].gameObject.transform.Find("Selector").GetComponent<Image>();
                selectedObj = itemObj[selected];

                selector.GetComponent<Image>().color = selectedColor;
                previous.GetComponent<Image>().color = unselectedColor;
                }
            }
            else if (Input.GetKeyUp(left))
            {
                if (selected != 0)
                {
                print("left");
                selected--;
                selector = itemObj[selected].gameObject.transform.Find("Selector").GetComponent<Image>();
                previous = itemObj[selected + 1].gameObject.transform.Find("Selector").GetComponent<Image>();
                selectedObj = itemObj[selected];

                selector.GetComponent<Image>().color = selectedColor;
                previous.GetComponent<Image>().color = unselectedColor;
                }
            }
        }
    }

    public void NewBagItem(Sprite imgSprite, string name)
    {
        // The newest entry in InteractorYang.bagged goes to the slot with the same index, so the
        // third bagged item fills slot 2.
        int i = InteractorYang.bagged.Count - 1;
        itemObj[i].transform.Find("ItemIcon").GetComponent<Image>().sprite = imgSprite;
        itemObj[i].transform.Find("ItemName").GetComponent<Text>().text = name;
    }

    void SelectForTrade()
    {
        if (Input.GetKeyUp(confirm))
        {
            print("cfm");
            if (selectedObj.transform.Find("ItemIcon").gameObject.GetComponent<Image>().sprite != null)
            {
                print(selectedObj.transform.Find("ItemIcon").gameObject.GetComponent<Image>().sprite.name);
                tradeObjSprite.sprite = selectedObj.transform.Find("ItemIcon").gameObject.GetComponent<Image>().sprite;
                tradeObjText.text = selectedObj.transform.Find("ItemName").gameObject.GetComponent<Text>().text;
                trading = true;
                // Any earlier clone is discarded, so only the latest offer is exchanged.
                Destroy(cfmTradeObj);
                cfmTradeObj = Instantiate(tradeObj);
            }
        }
    }

    void ItemsSwapped()
    {
        print(cfmTradeObj.gameObject.name);
        // By now cfmTradeObj holds the other side's offered item, placed there by BagSelectorYin.
        selectedObj.transform.Find("ItemIcon").gameObject.GetComponent<Image>().sprite = cfmTradeObj.transform.Find("ItemIcon").gameObject.GetComponent<Image>().sprite;
        selectedObj.transform.Find("ItemName").gameObject.GetComponent<Text>().text = cfmTradeObj.transform.Find("ItemName").gameObject.GetComponent<Text>().text;
        
        tradeObjSprite.sprite = null;
        tradeObjText.text = "Item";
        print("items swapped Yang");
        tradeCfmed = false;
        Destroy(cfmTradeObj);
        cfmTradeObj = null;
    }

    void InventorySprites()
    {
        for (int i = 0; i < itemObj.Count; i++)
        {
            // bagSprites must already have at least as many entries as itemObj, because its
            // elements are assigned by index.
            bagSprites[i] = itemObj[i].transform.Find("ItemIcon").gameObject.GetComponent<Image>().sprite;
        }
    }

    void CheckItems()
    {
        for (int i = 0; i < requiredItems.Count; i++)
        {
            for (int x = 0; x < bagSprites.Count; x++)
            {
                if (bagSprites[x] != null)
                {
                // A match sets the flag and stops the scan. Each non-empty slot before it that
                // doesn't match sets the flag to false. If every slot is empty, the flag keeps its
                // old value.
                if (bagSprites[x] == requiredItems[i])
                {
                    unlockReqMet[i] = true;
                    break;
                }
                else
                {
                    unlockReqMet[i] = false;
                }
                }
            }
            
        }

        // Indices past requiredItems count as met, so with three required sprites, entries 3 to 8
        // are always true.
        for (int y = requiredItems.Count; y < unlockReqMet.Length; y++)
        {
            unlockReqMet[y] = true;
        }
        
    }
}
