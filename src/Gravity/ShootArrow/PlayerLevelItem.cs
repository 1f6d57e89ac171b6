/*
 * A player level row: level number, rank description and the experience needed to level up.
 */
using Gravity.ExcelSerializer;

namespace Gravity.ShootArrow
{
    public class PlayerLevelItem
    {
        [DisplayName("玩家等级")]
        public int level;

        [DisplayName("段位描述")]
        public string detail;

        [DisplayName("升级经验值")]
        public int needEmpirical;

    }
}
