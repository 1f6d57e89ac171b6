using Gravity.ShootArrow;
using UnityEngine;

/// <summary>
/// The gacha reward of the offline server.
/// </summary>
public partial class LocalServerService
{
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
