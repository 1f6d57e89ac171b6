/*
 * Serializable wrapper classes, each giving one configuration table or a group of related tables a
 * named top-level field, so the whole table can be read as one object. LanguageContainer splits
 * translations into seven named lists. MissionContainer and LadderTournamentContainer each hold
 * several related lists. ShopItemContainer is the only one that keys its entries by string in a
 * Dictionary instead of a List.
 */
using System;
using System.Collections.Generic;

namespace Gravity.ShootArrow
{
	[Serializable]
	public class CurrencyItemContainer
	{
		public List<CurrencyItemData> CurrencyItems;
	}

	[Serializable]
	public class LanguageContainer
	{
		public List<Translation> Menu;
        public List<Translation> Game;
        public List<Translation> Tutorial;
        public List<Translation> Hint;
        public List<Translation> Enum;
        public List<Translation> Data;
        public List<Translation> Store;
    }
    [Serializable]
    public class TranslationKeyContainer
    {
        public List<TranslationKey> Keys;
    }
    [Serializable]
    public class TranslationValueContainer
    {
        public List<TranslationValue> Values;
    }
    [Serializable]
    public class KPIContainer
    {
        public List<KPIConfig> Configs;
    }

    [Serializable]
	public class CharacterItemContainer
	{
		public List<CharacterItemData> CharacterItems;
	}
    [Serializable]
    public class LevelContainer
    {
        public List<LevelData> LevelList;
    }

    [Serializable]
	public class FragmentItemContainer
	{
		public List<FragmentItemData> FragmentItems;
	}

	[Serializable]
	public class ShopItemContainer
	{
		/// <summary>
		/// Keyed by string, so two shop items with the same key cannot both be held. Unity's own
		/// serializer does not handle Dictionary fields.
		/// </summary>
		public Dictionary<string, ShopItemData> ShopItems;
    }

    [Serializable]
	public class ProductContainer
	{
		public List<ProductData> Products;
	}

	[Serializable]
	public class PackageItemContainer
	{
		public List<PackageItemData> PackageItems;
	}

	[Serializable]
	public class AdvertisementContainer
	{
		public List<AdvertisementItem> AdvertisementItems;
    }

    [Serializable]
	public class AvatarMissionContainer
	{
		public List<AvatarMissionData> AvatarMissions;
    }

    [Serializable]
    public class DailyRewardContainer
    {
        public List<DailyRewardData> DailyRewards;
    }
    [Serializable]
    public class MissionContainer
    {
        public List<DailyMissionData> DailyMissions;
        public List<AchievementMissionData> AchievementMissions;
    }

    [Serializable]
	public class LadderTournamentContainer
	{
		public List<LadderGroupData> Groups;
        public List<LadderRewardData> Rewards;
        public List<LadderMissionData> Missions;
    }
}
