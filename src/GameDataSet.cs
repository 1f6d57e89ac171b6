using System.Collections.Generic;
using System.Linq;
using Gravity.ShootArrow;

/// <summary>
/// Plain singleton holding the game tables. Every table is read once, on first use of Instance,
/// from Resources/Data through DataManager, and kept in dictionaries by the key callers look up
/// (each key once per table).
/// A lookup with an unknown key returns null.
/// </summary>
public class GameDataSet
{
    #region Paths
    const string CarShopPath = "CarShop";
    const string LevelConfigPath = "LevelConfig";
    const string LevelMissionPath = "LevelMission";
    const string AdvertisementPath = "Advertisement";
    const string AvatarMissionPath = "AvatarMission";
    const string MissionPath = "Mission";
    const string KPIPath = "KPI";
    const string CurrencyItemPath = "CurrencyItem";
    const string LevelPath = "Level";
    const string GachaBoxPath = "GachaBox";
    #endregion

    #region Tables
    /// <summary>
    /// Cars in table order; the first one is the car a new player owns.
    /// </summary>
    public List<CarShopItem> carShopItems;

    /// <summary>
    /// Keyed by position in the table, so the keys run 0..Count-1 and any level number taken
    /// modulo Count finds a config.
    /// </summary>
    public Dictionary<int, LevelConfigItem> roadLevelConfigDictionary;

    public Dictionary<int, LevelData> levelDataDictionary;

    Dictionary<string, CarShopItem> carShopDictionary;
    Dictionary<int, LevelMissionItem> levelMissionDictionary;
    Dictionary<string, AdvertisementItem> advertisementDictionary;
    Dictionary<int, AvatarMissionData> avatarMissionDictionary;
    Dictionary<int, DailyMissionData> dailyMissionDictionary;
    Dictionary<KPIType, KPIConfig> kpiConfigDictionary;
    Dictionary<string, CurrencyItemData> currencyItemDictionary;
    Dictionary<string, NewGachaBoxRarityConfig> gachaBoxRarityDictionary;
    Dictionary<string, NewGachaBoxConfig> gachaBoxItemDictionary;
    #endregion

    static class Nested
    {
        internal static readonly GameDataSet instance = new GameDataSet();
    }

    public static GameDataSet Instance
    {
        get { return Nested.instance; }
    }

    private GameDataSet()
    {
        var dataManager = DataManager.Instance;

        carShopItems = dataManager.Load<CarShopContainer>(CarShopPath).items;
        carShopDictionary = carShopItems.ToDictionary(item => item.id);

        var levelConfigs = dataManager.Load<LevelConfigContainer>(LevelConfigPath).items;
        roadLevelConfigDictionary = new Dictionary<int, LevelConfigItem>();
        for (int i = 0; i < levelConfigs.Count; i++)
        {
            roadLevelConfigDictionary.Add(i, levelConfigs[i]);
        }

        levelMissionDictionary = dataManager.Load<LevelMissionContainer>(LevelMissionPath).items.ToDictionary(item => item.level);
        advertisementDictionary = dataManager.Load<AdvertisementContainer>(AdvertisementPath).AdvertisementItems.ToDictionary(item => item.ItemID);
        avatarMissionDictionary = dataManager.Load<AvatarMissionContainer>(AvatarMissionPath).AvatarMissions.ToDictionary(item => item.MissionID);
        dailyMissionDictionary = dataManager.Load<MissionContainer>(MissionPath).DailyMissions.ToDictionary(item => item.MissionID);
        kpiConfigDictionary = dataManager.Load<KPIContainer>(KPIPath).Configs.ToDictionary(item => item.Type);
        currencyItemDictionary = dataManager.Load<CurrencyItemContainer>(CurrencyItemPath).CurrencyItems.ToDictionary(item => item.ItemID);
        levelDataDictionary = dataManager.Load<LevelContainer>(LevelPath).LevelList.ToDictionary(item => item.LevelID);

        var gachaBoxData = dataManager.Load<GachaBoxDataContainer>(GachaBoxPath);
        gachaBoxRarityDictionary = gachaBoxData.RarityItems.ToDictionary(item => item.ItemID);
        gachaBoxItemDictionary = gachaBoxData.GachaBoxRewardItems.ToDictionary(item => item.ItemID);
    }

    #region Lookups
    public CarShopItem GetCarShopItem(string carId)
    {
        return carShopDictionary.GetValueOrDefault(carId);
    }

    /// <summary>
    /// Levels wrap over the mission table as they wrap over the road configs, so every level
    /// number has a mission.
    /// </summary>
    public LevelMissionItem GetLevelMissionItem(int level)
    {
        return levelMissionDictionary.GetValueOrDefault(level % levelMissionDictionary.Count);
    }

    public LevelConfigItem GetLevelRoadConfigItem(int index)
    {
        return roadLevelConfigDictionary.GetValueOrDefault(index);
    }

    public AdvertisementItem GetAdvertisementItemData(string id)
    {
        return advertisementDictionary.GetValueOrDefault(id);
    }

    /// <summary>
    /// The ad row of a category; null when no row has it.
    /// </summary>
    public AdvertisementItem GetAdvertisementItemData(AdCategory category)
    {
        return advertisementDictionary.Values.FirstOrDefault(item => item.Category == category);
    }

    public AvatarMissionData GetAvatarMissionData(int missionID)
    {
        return avatarMissionDictionary.GetValueOrDefault(missionID);
    }

    public DailyMissionData GetDailyMissionData(int missionID)
    {
        return dailyMissionDictionary.GetValueOrDefault(missionID);
    }

    public KPIConfig GetKPIConfig(KPIType type)
    {
        return kpiConfigDictionary.GetValueOrDefault(type);
    }

    public CurrencyItemData GetCurrencyItemData(string itemID)
    {
        return currencyItemDictionary.GetValueOrDefault(itemID);
    }

    public LevelData GetLevelData(int levelID)
    {
        return levelDataDictionary.GetValueOrDefault(levelID);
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
    #endregion
}
