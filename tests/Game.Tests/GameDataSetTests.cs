/*
 * Checks GameDataSet's lookups against the shipped tables, by ID, enum and index. This includes
 * colour conversion and level indices that wrap past the end of the table. Unknown keys give null.
 */
using Gravity.ShootArrow;
using UnityEngine;
using Xunit;

public class GameDataSetTests
{
    [Fact]
    public void ShippedTablesAnswerEveryLookupAndUnknownKeysGiveNull()
    {
        Engine.Reset();
        var data = GameDataSet.Instance;

        Assert.Equal(6, data.GetCarShopItem("1002").goodsNum);
        // GetColor gives channels from 0 to 1, so a stored 210 comes back as 210/255.
        Assert.Equal(210 / 255f, data.GetCarShopItem("1001").prefabs[0].GetColor().g);
        Assert.Equal("VerticalRoad", data.GetLevelRoadConfigItem(data.roadLevelConfigDictionary.Count - 1).config[0].type.ToString());
        // Levels past the table wrap over it, like the road configs.
        Assert.Same(data.GetLevelMissionItem(1), data.GetLevelMissionItem(1 + data.roadLevelConfigDictionary.Count));
        Assert.Equal("rv_unlock_skin", data.GetAdvertisementItemData("UnlockSkinRV").AndroidID);
        Assert.Equal("ResurgenceRV", data.GetAdvertisementItemData(AdCategory.ResurgenceRV).ItemID);
        Assert.Equal(10, data.GetAvatarMissionData(1).TargetValue);
        Assert.Equal(KPICategory.Daily, data.GetKPIConfig(data.GetDailyMissionData(2).Type).Category);
        Assert.Equal(CurrencyType.Diamond, data.GetCurrencyItemData("Diamond").CurrencyType);
        Assert.Equal(1, data.GetLevelData(101).LevelIndex);

        Assert.Null(data.GetCarShopItem("nope"));
        Assert.Null(data.GetAdvertisementItemData("nope"));
        Assert.Null(data.GetAdvertisementItemData(AdCategory.Banner));
        // Level data is found by IDs such as 101, so 1 finds nothing.
        Assert.Null(data.GetLevelData(1));
        Assert.Null(data.GetKPIConfig(KPIType.WatchAd));
    }
}
