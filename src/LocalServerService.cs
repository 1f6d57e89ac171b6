using Gravity.GameEvent;
using Gravity.ShootArrow;
using UnityEngine;

/// <summary>
/// Plain singleton: the offline server for the garage and the gacha rewards. Each call changes the
/// local profile (PlayerCharacter, BagManager) at once and answers through the matching
/// ClientService reply event, as a server reply would.
/// </summary>
public class LocalServerService
{
    static class Nested
    {
        internal static readonly LocalServerService instance = new LocalServerService();
    }

    public static LocalServerService Instance
    {
        get { return Nested.instance; }
    }

    private LocalServerService()
    {
    }

    /// <summary>
    /// Adds the car, with its skin 0, to the unlocked cars and takes its price from the gold
    /// unless the unlock is free. An unknown or owned car, or too little gold, changes nothing.
    /// </summary>
    public void UnlockCarModel(string carId, bool isFreeUnlock)
    {
        var carItem = GameDataSet.Instance.GetCarShopItem(carId);
        var unlockItems = BagManager.Instance.InventoryMsg.CarShopUnlockItems;
        var playerMsg = PlayerCharacter.Instance.PlayerMsg;
        if (carItem == null || unlockItems.ContainsKey(carId) || (!isFreeUnlock && playerMsg.Gold < carItem.price))
        {
            Debug.LogWarningFormat("UnlockCarModel refused: {0}", carId);
            ClientService.Instance.RaiseRelayPurchaseEquipmentEvent(ModifyResult.Failed);
            return;
        }

        if (!isFreeUnlock)
        {
            playerMsg.Gold -= carItem.price;
        }
        unlockItems.Add(carId, new CarShopUnlockItem { ItemID = carId, Skin = "0" });
        ClientService.Instance.RaiseRelayPurchaseEquipmentEvent(ModifyResult.Success);
    }

    /// <summary>
    /// Selects an unlocked skin of an unlocked car and raises OnChangeCarModelEvent so the car in
    /// the scene is swapped. Anything else changes nothing.
    /// </summary>
    public void SelectedCarSkin(string carId, int skinIndex)
    {
        var carItem = GameDataSet.Instance.GetCarShopItem(carId);
        CarShopUnlockItem unlockItem;
        if (carItem == null || skinIndex < 0 || skinIndex >= carItem.prefabs.Count
            || !BagManager.Instance.InventoryMsg.CarShopUnlockItems.TryGetValue(carId, out unlockItem)
            || System.Array.IndexOf(unlockItem.Skin.Split(','), skinIndex.ToString()) < 0)
        {
            Debug.LogWarningFormat("SelectedCarSkin refused: {0} skin {1}", carId, skinIndex);
            ClientService.Instance.RaiseRelaySelectedCarSkinEvent(ModifyResult.Failed);
            return;
        }

        var playerMsg = PlayerCharacter.Instance.PlayerMsg;
        playerMsg.CarModelID = carId;
        playerMsg.CarModelSkinIndex = skinIndex;
        ClientService.Instance.RaiseRelaySelectedCarSkinEvent(ModifyResult.Success);
        EventManager.Instance.TriggerEvent(new OnChangeCarModelEvent());
    }

    /// <summary>
    /// Grants a currency reward: Count of the row's currency is added to the profile. Rewards of
    /// other item kinds are not held by this profile and are refused.
    /// </summary>
    public void AddByNewGachaBoxConfig(NewGachaBoxConfig config)
    {
        var currencyItem = config.ItemRef.ItemType == ItemType.Currency
            ? GameDataSet.Instance.GetCurrencyItemData(config.ItemRef.ItemID)
            : null;
        var playerMsg = PlayerCharacter.Instance.PlayerMsg;
        if (currencyItem != null && currencyItem.CurrencyType == CurrencyType.Gold)
        {
            playerMsg.Gold += config.Count;
        }
        else if (currencyItem != null && currencyItem.CurrencyType == CurrencyType.Diamond)
        {
            playerMsg.Diamond += config.Count;
        }
        else
        {
            Debug.LogWarningFormat("AddByNewGachaBoxConfig refused: {0}", config.ItemRef);
            ClientService.Instance.RaiseReplyModifyMoneyEvent(ModifyResult.Failed);
            return;
        }
        ClientService.Instance.RaiseReplyModifyMoneyEvent(ModifyResult.Success);
    }
}
