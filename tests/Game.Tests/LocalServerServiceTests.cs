/*
 * Checks LocalServerService's car shop and gacha reward paths against the shared player profile
 * and inventory. Each test collects ModifyResult replies through ClientService events and changes
 * profile values. In finally, each test unsubscribes and restores gold, diamonds, the car model
 * and the unlocked items, since these singletons outlive the test. The first test covers unlocking
 * and skin selection. The second covers currency rewards from gacha boxes.
 */
using System;
using System.Collections.Generic;
using Gravity.GameEvent;
using Gravity.ShootArrow;
using Xunit;

public class LocalServerServiceTests
{
    [Fact]
    public void UnlocksForGoldAndSelectsOnlyOwnedSkinsSwappingTheCar()
    {
        var player = PlayerCharacter.Instance.PlayerMsg;
        var unlocked = BagManager.Instance.InventoryMsg.CarShopUnlockItems;
        var purchases = new List<ModifyResult>();
        var selections = new List<ModifyResult>();
        int carChanges = 0;
        Action<ModifyResult> onPurchase = purchases.Add, onSelect = selections.Add;
        Action<OnChangeCarModelEvent> onCarChange = e => carChanges++;
        ClientService.Instance.RelayPurchaseEquipmentEvent += onPurchase;
        ClientService.Instance.RelaySelectedCarSkinEvent += onSelect;
        EventManager.Instance.AddListener(onCarChange);
        var gold = player.Gold;
        try
        {
            // With 250 gold, the first paid unlock of 1002 succeeds and leaves 50, so it cost 200.
            // The second paid unlock fails with gold unchanged. The unknown id nope fails even as
            // a free unlock.
            player.Gold = 250;
            LocalServerService.Instance.UnlockCarModel("1002", false);
            LocalServerService.Instance.UnlockCarModel("1002", false);
            LocalServerService.Instance.UnlockCarModel("nope", true);
            Assert.Equal(new[] { ModifyResult.Success, ModifyResult.Failed, ModifyResult.Failed }, purchases);
            Assert.Equal(50, player.Gold);
            // A fresh unlock owns only skin 0. Skin holds the owned indexes as a comma-separated
            // string.
            Assert.Equal("0", unlocked["1002"].Skin);

            // Skin 1 is not owned yet, so selection fails and no car change event fires.
            LocalServerService.Instance.SelectedCarSkin("1002", 1);
            Assert.Equal(0, carChanges);
            // Owning 0 and 1 lets index 1 be selected. That sets the player's car model and skin
            // and fires one car change event. Index 2 is not owned and fails.
            unlocked["1002"].Skin = "0,1";
            LocalServerService.Instance.SelectedCarSkin("1002", 1);
            LocalServerService.Instance.SelectedCarSkin("1002", 2);
            Assert.Equal(new[] { ModifyResult.Failed, ModifyResult.Success, ModifyResult.Failed }, selections);
            Assert.Equal("1002", PlayerCharacter.Instance.CarModelID);
            Assert.Equal(1, PlayerCharacter.Instance.CarModelSkinIndex);
            Assert.Equal(1, carChanges);

            // Too little gold changes nothing; a free unlock costs nothing.
            unlocked.Remove("1002");
            player.Gold = 10;
            LocalServerService.Instance.UnlockCarModel("1002", false);
            Assert.False(unlocked.ContainsKey("1002"));
            LocalServerService.Instance.UnlockCarModel("1002", true);
            Assert.Equal(10, player.Gold);
        }
        finally
        {
            ClientService.Instance.RelayPurchaseEquipmentEvent -= onPurchase;
            ClientService.Instance.RelaySelectedCarSkinEvent -= onSelect;
            EventManager.Instance.RemoveListener(onCarChange);
            unlocked.Remove("1002");
            player.CarModelID = GameDataSet.Instance.carShopItems[0].id;
            player.CarModelSkinIndex = 0;
            player.Gold = gold;
        }
    }

    [Fact]
    public void GachaCurrencyRewardsGoToTheProfile()
    {
        var player = PlayerCharacter.Instance.PlayerMsg;
        var results = new List<ModifyResult>();
        Action<ModifyResult> onMoney = results.Add;
        ClientService.Instance.ReplyModifyMoneyEvent += onMoney;
        long gold = player.Gold, diamond = player.Diamond;
        try
        {
            // Boxes 3 and 4 together add 300 gold and 5 diamonds, and each replies Success. A
            // Character reward is not currency, so it replies Failed and changes neither balance.
            LocalServerService.Instance.AddByNewGachaBoxConfig(GameDataSet.Instance.GetGachaBoxItemData("3"));
            LocalServerService.Instance.AddByNewGachaBoxConfig(GameDataSet.Instance.GetGachaBoxItemData("4"));
            LocalServerService.Instance.AddByNewGachaBoxConfig(new NewGachaBoxConfig { ItemRef = new ItemReferenceData(ItemType.Character, "7"), Count = 1 });

            Assert.Equal(gold + 300, player.Gold);
            Assert.Equal(diamond + 5, player.Diamond);
            Assert.Equal(new[] { ModifyResult.Success, ModifyResult.Success, ModifyResult.Failed }, results);
        }
        finally
        {
            ClientService.Instance.ReplyModifyMoneyEvent -= onMoney;
            player.Gold = gold;
            player.Diamond = diamond;
        }
    }
}
