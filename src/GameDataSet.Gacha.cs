using System.Collections.Generic;
using System.Linq;
using Gravity.ShootArrow;

/// <summary>
/// The gacha box tables of GameDataSet: box rarities and the reward rows they draw from.
/// </summary>
public partial class GameDataSet
{
    const string GachaBoxPath = "GachaBox";

    Dictionary<string, NewGachaBoxRarityConfig> gachaBoxRarityDictionary;
    Dictionary<string, NewGachaBoxConfig> gachaBoxItemDictionary;

    partial void LoadGachaBoxData(DataManager dataManager)
    {
        var gachaBoxData = dataManager.Load<GachaBoxDataContainer>(GachaBoxPath);
        gachaBoxRarityDictionary = gachaBoxData.RarityItems.ToDictionary(item => item.ItemID);
        gachaBoxItemDictionary = gachaBoxData.GachaBoxRewardItems.ToDictionary(item => item.ItemID);
    }

    public NewGachaBoxRarityConfig GetGachaBoxRarityItemData(string id)
    {
        return gachaBoxRarityDictionary.GetValueOrDefault(id);
    }

    /// <summary>
    /// Returns the shared row, not a copy: "0" is the diamond row and "1" the other currency
    /// row, whose Count the gacha panel writes before showing it.
    /// </summary>
    public NewGachaBoxConfig GetGachaBoxItemData(string id)
    {
        return gachaBoxItemDictionary.GetValueOrDefault(id);
    }
}
