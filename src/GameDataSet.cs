using System.Collections.Generic;
using Gravity.ShootArrow;

/// <summary>
/// Plain singleton holding the game tables. Every table is read once, on first use of Instance,
/// from Resources/Data through DataManager, and kept in dictionaries by the key callers look up.
/// A lookup with an unknown key returns null. The gacha tables are in GameDataSet.Gacha.cs.
/// </summary>
public partial class GameDataSet
{
    #region Paths
    public const string CarShopPath = "CarShop";
    public const string LevelConfigPath = "LevelConfig";
    public const string LevelMissionPath = "LevelMission";
    public const string AdvertisementPath = "Advertisement";
    public const string AvatarMissionPath = "AvatarMission";
    public const string MissionPath = "Mission";
    public const string KPIPath = "KPI";
    public const string CurrencyItemPath = "CurrencyItem";
    public const string LevelPath = "Level";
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
        carShopDictionary = ToDictionary(carShopItems, item => item.id);

        var levelConfigs = dataManager.Load<LevelConfigContainer>(LevelConfigPath).items;
        roadLevelConfigDictionary = new Dictionary<int, LevelConfigItem>();
        for (int i = 0; i < levelConfigs.Count; i++)
        {
            roadLevelConfigDictionary.Add(i, levelConfigs[i]);
        }

        levelMissionDictionary = ToDictionary(dataManager.Load<LevelMissionContainer>(LevelMissionPath).items, item => item.level);
        advertisementDictionary = ToDictionary(dataManager.Load<AdvertisementContainer>(AdvertisementPath).AdvertisementItems, item => item.ItemID);
        avatarMissionDictionary = ToDictionary(dataManager.Load<AvatarMissionContainer>(AvatarMissionPath).AvatarMissions, item => item.MissionID);
        dailyMissionDictionary = ToDictionary(dataManager.Load<MissionContainer>(MissionPath).DailyMissions, item => item.MissionID);
        kpiConfigDictionary = ToDictionary(dataManager.Load<KPIContainer>(KPIPath).Configs, item => item.Type);
        currencyItemDictionary = ToDictionary(dataManager.Load<CurrencyItemContainer>(CurrencyItemPath).CurrencyItems, item => item.ItemID);
        levelDataDictionary = ToDictionary(dataManager.Load<LevelContainer>(LevelPath).LevelList, item => item.LevelID);
        LoadGachaBoxData(dataManager);
    }

    partial void LoadGachaBoxData(DataManager dataManager);

    static Dictionary<TKey, TValue> ToDictionary<TKey, TValue>(List<TValue> rows, System.Func<TValue, TKey> keyOf)
    {
        var dictionary = new Dictionary<TKey, TValue>();
        foreach (var row in rows)
        {
            // Add throws on a duplicate key, so each key may appear only once in a table.
            dictionary.Add(keyOf(row), row);
        }
        return dictionary;
    }

    static TValue Find<TKey, TValue>(Dictionary<TKey, TValue> dictionary, TKey key) where TValue : class
    {
        TValue value;
        dictionary.TryGetValue(key, out value);
        return value;
    }

    #region Lookups
    public CarShopItem GetCarShopItem(string carId)
    {
        return Find(carShopDictionary, carId);
    }

    /// <summary>
    /// Levels wrap over the mission table as they wrap over the road configs, so every level
    /// number has a mission.
    /// </summary>
    public LevelMissionItem GetLevelMissionItem(int level)
    {
        return Find(levelMissionDictionary, level % levelMissionDictionary.Count);
    }

    public LevelConfigItem GetLevelRoadConfigItem(int index)
    {
        return Find(roadLevelConfigDictionary, index);
    }

    public AdvertisementItem GetAdvertisementItemData(string id)
    {
        return Find(advertisementDictionary, id);
    }

    /// <summary>
    /// The ad row of a category; null when no row has it.
    /// </summary>
    public AdvertisementItem GetAdvertisementItemData(AdCategory category)
    {
        foreach (var item in advertisementDictionary.Values)
        {
            if (item.Category == category)
            {
                return item;
            }
        }
        return null;
    }

    public AvatarMissionData GetAvatarMissionData(int missionID)
    {
        return Find(avatarMissionDictionary, missionID);
    }

    public DailyMissionData GetDailyMissionData(int missionID)
    {
        return Find(dailyMissionDictionary, missionID);
    }

    public KPIConfig GetKPIConfig(KPIType type)
    {
        return Find(kpiConfigDictionary, type);
    }

    public CurrencyItemData GetCurrencyItemData(string itemID)
    {
        return Find(currencyItemDictionary, itemID);
    }

    public LevelData GetLevelData(int levelID)
    {
        return Find(levelDataDictionary, levelID);
    }
    #endregion
}
