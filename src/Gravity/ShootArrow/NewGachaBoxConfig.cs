/*
 * Gacha box rarity settings and reward rows. A rarity config lists RewardItem entries, each a
 * gachaBoxId string with an int weight, plus a reward count and a currency amount Range. A
 * NewGachaBoxConfig row names one item, its count and a return amount.
 */
using Gravity.ExcelSerializer;
using System.Collections.Generic;


namespace Gravity.ShootArrow
{
    public class RewardItem
    {
        public string gachaBoxId;
        public int Weight;
    }

    public class NewGachaBoxRarityConfig
    {
        public string ItemID;

        [DisplayName("宝箱类型")]
        public GachaBoxType type;

        [DisplayName("宝箱图片")]
        public string icon;

        [DisplayName("宝箱模型类型")]
        public GachaBoxViewModel.GachaBoxType gachaBoxType;

        [DisplayName("品质等级")]
        public QualityLevel qualityLevel;

        [DisplayName("奖励物品池")]
        public List<RewardItem> rewardItems;

        [DisplayName("奖励个数")]
        public int rewardNum;


        [DisplayName("货币类型")]
        public CurrencyType CurrencyType;

        [DisplayName("货币数量")]
        public Range Amount;
    }

    public class NewGachaBoxConfig
    {
        public string ItemID;

        [DisplayName("奖励物品")]
        public ItemReferenceData ItemRef;

        [DisplayName("奖励个数")]
        public int Count;

        [DisplayName("返还金币")]
        public int ReturnSoulCount;
    }
}
