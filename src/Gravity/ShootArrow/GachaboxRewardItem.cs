/*
 * Five plain reward records. They cover free boxes claimed by count and time, boxes tied to a
 * daily win count, and battle boxes with a weight, a cooldown, an ad flag and a diamond cost. They
 * also cover day-by-day login rewards and free currency grants. Three of the records point at a
 * box through a gachaBoxID string. The login reward names its item with an ItemReferenceData.
 */
using Gravity.ExcelSerializer;

namespace Gravity.ShootArrow
{
    public class FreeGachaBox
    {
        [DisplayName("领取个数")]
        public int index;

        [DisplayName("时间")]
        public int time;

        [DisplayName("宝箱关联ID")]
        public string gachaBoxID;

    }

    public class DayBattleMissionGachaBox
    {
        [DisplayName("领取个数")]
        public int index;

        [DisplayName("胜利局数")]
        public int winCount;

        [DisplayName("宝箱关联ID")]
        public string gachaBoxID;
    }

    public class BattleGachaBox
    {
        [DisplayName("ID")]
        public string itemID;

        [DisplayName("权重")]
        public int weight;

        [DisplayName("冷却时间")]
        public int cd;

        [DisplayName("图片")]
        public string icon;

        [DisplayName("支持广告开始")]
        public bool supportAd;

        [DisplayName("钻石消耗")]
        public int diamond;

        [DisplayName("宝箱关联ID")]
        public string gachaBoxID;


    }

    public class DayLoginReward
    {

        [DisplayName("第几天")]
        public int day;

        [DisplayName("奖励物品")]
        public ItemReferenceData itemRef;

        [DisplayName("奖励个数")]
        public int count;

    }

    public class FreeGoldReward
    {
        [DisplayName("ID")]
        public string id;

        [DisplayName("名称")]
        public string name;

        [DisplayName("图片")]
        public string icon;

        [DisplayName("冷却时间")]
        public int cd;

        [DisplayName("广告获取")]
        public bool ad;

        [DisplayName("货币类型")]
        public CurrencyType Currency;

        [DisplayName("数量")]
        public int count;

    }

}
