/*
 * Settings for one gacha type: single-draw and multi-draw prices, the count per multi-draw, a draw
 * count for a guaranteed hit, a TimeSpan between free draws and a fixed reward.
 */
using System;
using Gravity.ExcelSerializer;

namespace Gravity.ShootArrow
{
    public class GachaboxConfig
    {
        [DisplayName("抽奖类型")]
        public GachaboxType Type;

        [DisplayName("单次花费")]
        public Payment OncePrice;

        [DisplayName("多次花费")]
        public Payment MultiplePrice;

        [DisplayName("连抽计数")]
        public int MultipleCount;

        [DisplayName("必中抽奖累计次数")]
        public int SpecialCount;

        [DisplayName("免费抽奖间隔")]
        public TimeSpan FreeInterval;

        [DisplayName("固定产出")]
        public Reward FixedReward;
    }
}
