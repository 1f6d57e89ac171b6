/*
 * A per-level mission row holding goods and people counts and a gold reward.
 */
using Gravity.ExcelSerializer;

namespace Gravity.ShootArrow
{
    public class LevelMissionItem
    {
        [DisplayName("关卡数")]
        public int level;

        [DisplayName("货物数量")]
        public int goodsNum;

        [DisplayName("人员数量")]
        public int peopleNum;

        [DisplayName("金币奖励")]
        public int rewardGold;

    }
}
