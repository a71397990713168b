/*
 * Attaches one Item data asset to a scene object.
 */
using UnityEngine;

public class ItemController : MonoBehaviour
{
    public Item Item;
}
