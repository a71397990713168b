using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Runs the other player's nine-slot bag with the same highlighting, pickup filling (from
/// Interactor), confirm-to-offer and requirement checks as BagSelectorYang, and it also completes
/// trades. When both classes have trading set, SwapItems takes Yang's offered clone as this side's
/// incoming item and gives Yang a fresh clone of this side's trade panel. It then sets both
/// tradeCfmed flags and clears both trading flags. ItemsSwapped writes the incoming item into this
/// side's highlighted slot in the same frame, while BagSelectorYang applies its half in its own
/// Update. unlockReqMet here is a separate static array from BagSelectorYang's.
/// </summary>
public class BagSelectorYin : MonoBehaviour
{
    public List<GameObject> itemObj = new List<GameObject>();

    public GameObject tradeObj;
    Image tradeObjSprite;
    Text tradeObjText;

    public KeyCode left;
    public KeyCode right;
    public KeyCode confirm;
    public KeyCode trade;

    Color32 selectedColor = new Color32(255, 0, 17, 255);
    Color32 unselectedColor = new Color32(200, 141, 39, 255);

    public int selected = 0;
    public Sprite selectedSprite;
    Component selector;
    Component previous;

    public List<Sprite> bagSprites = new List<Sprite>();
    public List<Sprite> requiredItems = new List<Sprite>();
    GameObject selectedObj;

    static public bool trading = false;
    /// <summary>
    /// Holds the clone received from BagSelectorYang until ItemsSwapped uses it.
    /// </summary>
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

        if (Interactor.newBagged == true)
        {
            NewBagItem(Interactor.imgSprite, Interactor.objName);
            Interactor.newBagged = false;

        }
        SelectForTrade();
        // Both sides must have an offer. SwapItems runs before ItemsSwapped, so the received item
        // is applied within this frame.
        if (BagSelectorYang.trading==true && trading == true)
        {
            SwapItems();
        }
        if (tradeCfmed == true)
        {
            ItemsSwapped();
        }

        CheckItems();
    }

    void Selection()
    {
        // Frozen while an item is on offer, so selectedObj still names the offered slot at swap
        // time.
        if (trading == false)
        {
            if (Input.GetKeyUp(right))
            {
                if (selected != 8)
                {
                print("right");
                // For example, selected 5 becomes 6: slot 6 gets the selected colour and slot 5
                // the unselected one. At 8 the key does nothing.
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
        // The latest entry of Interactor.bagged fills the slot with the same index, so the first
        // item goes to slot 0.
        int i = Interactor.bagged.Count -1;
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
                // No clone is made here; SwapItems clones tradeObj at exchange time, while it
                // still shows this offer.
                trading = true;
            }

        }
    }

    void SwapItems()
    {
        // Yang's clone carries its offered item, and this side's tradeObj, still showing its own
        // offer, is cloned for Yang to apply.
        cfmTradeObj = BagSelectorYang.cfmTradeObj;
        BagSelectorYang.cfmTradeObj = Instantiate(tradeObj);
        BagSelectorYang.tradeCfmed=true;
        BagSelectorYang.trading = false;
        print("swapped");
        print(BagSelectorYang.cfmTradeObj.transform.Find("ItemIcon").gameObject.GetComponent<Image>().sprite.name);

        tradeCfmed = true;
        trading = false;
    }

    void ItemsSwapped()
    {
        // Cleared first so the swap is applied once; afterwards the trade panel goes back to
        // showing no icon and the text "Item".
        tradeCfmed = false;
        selectedObj.transform.Find("ItemIcon").gameObject.GetComponent<Image>().sprite = cfmTradeObj.transform.Find("ItemIcon").gameObject.GetComponent<Image>().sprite;
        selectedObj.transform.Find("ItemName").gameObject.GetComponent<Text>().text = cfmTradeObj.transform.Find("ItemName").gameObject.GetComponent<Text>().text;
        tradeObjSprite.sprite = null;
        tradeObjText.text = "Item";
        print("items swapped");
        Destroy(cfmTradeObj);
        cfmTradeObj = null;
        
    }

    void InventorySprites()
    {
        for (int i = 0; i < itemObj.Count; i++)
        {
            // bagSprites must hold at least as many entries as itemObj, because its elements are
            // assigned by index.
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
                    // A match sets the flag and ends the scan. Each earlier non-empty slot that
                    // doesn't match sets it false. If all slots are empty, the flag keeps its
                    // previous value.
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

        // Unused requirement indices count as met; with two required sprites, entries 2 to 8 stay
        // true.
        for (int y = requiredItems.Count; y < unlockReqMet.Length; y++)
        {
            unlockReqMet[y] = true;
        }

    }
}
