/*
 * Play-mode tests for MergeScene, where both players share the two rooms. They cover picking items
 * up into the bag, selection and trading, door unlocking, minigame choice gated by cleared games
 * and energy, energy refill timing and bag toggling. "move" puts a player at an object; F and
 * Return are Yin's and Yang's interact keys. PickUpBoth gives Yin the lantern and Yang the teapot,
 * and the trade and unlock tests build on that.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class RoomTests : PlayTest
{
    /// <summary>Both players pick up their room's item.</summary>
    void PickUpBoth()
    {
        Start("MergeScene");
        Do("move Yin Lantern", "press F", "move Yang Teapot", "press Return");
    }

    [Fact]
    public void PickingUpFillsTheNextBagSlot()
    {
        Start("MergeScene");
        Do("move Yin Lantern");
        // Before pickup, the prompt names the item in reach.
        Assert.Contains("\"Lantern\"", Show("YinPromptText"));
        // B opens the bag so that the slots can be shown. Each pickup fills slot 1 and leaves slot
        // 2 empty.
        Do("press F", "move Yang Teapot", "press Return", "press B");
        Assert.False(Active("Lantern") || Active("Teapot"));
        Assert.False(Active("YinPrompt"));
        Assert.Contains("ItemIcon [lantern]", Show("YinSlot1"));
        Assert.Contains("ItemName \"Lantern\"", Show("YinSlot1"));
        Assert.Contains("ItemIcon [teapot]", Show("YangSlot1"));
        Assert.DoesNotContain("ItemIcon [", Show("YinSlot2"));
    }

    [Fact]
    public void SelectorMovesWithinTheBagAndConfirmsSwapTheOfferedItems()
    {
        PickUpBoth();
        Color selected = new Color32(255, 0, 17, 255), unselected = new Color32(200, 141, 39, 255);
        // Q at slot 0 stays at 0, and E then moves to slot 1.
        Do("press Q", "press E");
        Assert.Equal(1, Get<BagSelectorYin>("Canvas").selected);
        var slots = Get<BagSelectorYin>("Canvas").itemObj;
        Assert.Equal(selected, slots[1].transform.Find("Selector").GetComponent<Image>().color);
        Assert.Equal(unselected, slots[0].transform.Find("Selector").GetComponent<Image>().color);
        // R on the empty second slot does not start a trade.
        Do("press R");
        Assert.False(BagSelectorYin.trading);
        Do("press Q", "press Q");
        Assert.Equal(0, Get<BagSelectorYin>("Canvas").selected);
        // R on the filled slot starts trading, and E then leaves the selection in place.
        Do("press R");
        Assert.True(BagSelectorYin.trading);
        Do("press E");
        Assert.Equal(0, Get<BagSelectorYin>("Canvas").selected);
        // K finishes the swap. The trade slot goes back to "Item" and both trading flags are
        // cleared.
        Do("press K", "press B");
        Assert.Contains("ItemIcon [teapot]", Show("YinSlot1"));
        Assert.Contains("ItemName \"Teapot\"", Show("YinSlot1"));
        Assert.Contains("ItemIcon [lantern]", Show("YangSlot1"));
        Assert.Contains("ItemName \"Item\"", Show("YinTrade"));
        Assert.False(BagSelectorYin.trading || BagSelectorYang.trading);
    }

    [Fact]
    public void TradedBagsUnlockTheRoomAndBothAtTheDoorLeave()
    {
        Start("MergeScene");
        Do("move Yin YinDoor", "press F");
        Assert.True(Active("YinDoorLocked"));
        // The locked-door notice is gone after three seconds.
        Do("wait 3");
        Assert.False(Active("YinDoorLocked"));
        Do("move Yang Father", "press Return");
        Assert.True(Active("YangNotice"));
        // Talking to Father shows a notice and meets every unlock requirement, yet the next line
        // still finds Yang's door locked.
        Assert.All(BagSelectorYang.unlockReqMet, Assert.True);
        Do("move Yang YangDoor", "press Return");
        Assert.True(Active("YangDoorLocked") && Active("YangWait"));

        PickUpBoth();
        // Trading the two items sets roomUnlock.
        Do("press R K");
        Assert.True(UnlockRoom.roomUnlock);
        Do("move Yin YinDoor", "press F");
        Assert.True(Active("YinWait") && !Active("YinDoorLocked"));
        Do("move Yang YangDoor", "press Return");
        // Once Yin is waiting at the open door, Yang reaching its door loads Puzzle.
        Assert.Equal("Puzzle", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void BothChoosingAMinigameStartsItUnlessClearedOrOutOfEnergy()
    {
        Start("MergeScene");
        Do("move Yin YinRoom/Avoid the Obstacles", "press F");
        // One F press marks the choice but keeps the room up; a second press shows Yin's wait.
        Assert.True(Interactor.lumberjackStart);
        Assert.True(Active("YinRoom"));
        Do("press F");
        Assert.True(Active("YinWait"));
        Do("move Yang YangRoom/Avoid the Obstacles", "press Return");
        Assert.True(Active("LumberjackManager/Tutorial") && Active("Loader"));
        Assert.False(Active("YinRoom") || Active("YangRoom") || Active("Canvas"));
        Assert.Equal("Lumberjack", UnlockRoom.gamePlaying);

        Start("MergeScene");
        // With the lumberjack already won, both choosing it shows GameCleared and starts nothing.
        GameWon.gamesWon[0] = true;
        Do("move Yin YinRoom/Avoid the Obstacles", "press F", "move Yang YangRoom/Avoid the Obstacles", "press Return");
        Assert.True(Active("GameCleared") && Active("YinRoom"));
        Assert.False(Interactor.lumberjackStart || InteractorYang.lumberjackStart);

        Start("MergeScene");
        // With both energy points used, the prompt is replaced by NoEnergy and neither player can
        // start.
        Energy.gameLost[0] = Energy.gameLost[1] = true;
        Do("move Yin YinRoom/Mahjong Memory");
        Assert.True(Active("NoEnergy"));
        Assert.False(Active("YinPrompt"));
        Do("move Yang YangRoom/Mahjong Memory", "press Return", "press F");
        Assert.False(InteractorYang.mahjongStart);
        Assert.True(Active("YangRoom"));

        Start("MergeScene");
        // One point left is enough to start a game.
        Energy.gameLost[1] = true;
        Do("move Yin YinRoom/Avoid the Obstacles", "press F", "move Yang YangRoom/Avoid the Obstacles", "press Return");
        Assert.Equal("Lumberjack", UnlockRoom.gamePlaying);
    }

    [Fact]
    public void UsedEnergyGreysItsBarAndRefillsAfterThirtySeconds()
    {
        Start("MergeScene");
        Energy.gameLost[0] = true;
        Do("wait 1");
        Assert.True(Active("EnergyGrey1") && !Active("EnergyGrey2"));
        Energy.gameLost[1] = true;
        Do("wait 1");
        Assert.True(Active("EnergyGrey2") && Active("EnergyGrey"));
        // Each point refills 30 seconds after it was used. Index 0 was used at t = 0 and index 1
        // at t = 1, so at t = 30 only index 0 has refilled, and at t = 31 both have.
        Do("wait 28");
        Assert.True(!Energy.gameLost[0] && !Active("EnergyGrey1") && Energy.gameLost[1] && Active("EnergyGrey2"));
        Do("wait 1");
        Assert.False(Energy.gameLost[0] || Energy.gameLost[1]);
        Assert.False(Active("EnergyGrey1") || Active("EnergyGrey2") || Active("EnergyGrey"));
    }

    [Fact]
    public void BKeyShowsAndHidesTheBag()
    {
        Start("MergeScene");
        Assert.False(Active("Bag"));
        Do("press B");
        Assert.True(Active("Bag"));
        Do("press B");
        Assert.False(Active("Bag"));
    }

    [Fact]
    public void ClickedItemGoesAndTheChestKnowsWhenThePlayerIsNear()
    {
        Start("MergeScene");
        Assert.Equal("Coin", Get<ItemController>("Coin").Item.itemName);
        // Clicking the item removes it from the scene.
        Do("click Coin");
        Assert.False(Active("Coin"));
        var chest = Get<InteractableObject>("Chest");
        // The chest logs on approach and on leaving.
        Do("move Yin Chest");
        Assert.True(chest.IsPlayerNear());
        Assert.Contains("Character is near the object. Interaction started!", Printed);
        Do("move Yin YinDoor");
        Assert.False(chest.IsPlayerNear());
        Assert.Contains("Character moved away from the object. Interaction ended!", Printed);
    }

    /// <summary>OpenInventory's caller: calls ActivateObject every frame.</summary>
    class InventoryCaller : MonoBehaviour
    {
        public OpenInventory inventory;
        void Update() => inventory.ActivateObject();
    }

    [Fact]
    public void InventoryCalledEveryFrameTogglesOnB()
    {
        Start("MergeScene");
        // The caller takes OpenInventory from the Canvas object and calls ActivateObject every
        // frame.
        new GameObject("Caller").AddComponent<InventoryCaller>().inventory = Get<OpenInventory>("Canvas");
        Do("press B");
        Assert.True(Active("Inventory") && Active("Canvas"));
        Do("press B");
        Assert.False(Active("Inventory"));
    }
}
