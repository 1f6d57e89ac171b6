/*
 * One lucky plate slot: its position index, a float weight, the rewarded item and its count.
 */
using Gravity.ExcelSerializer;

namespace Gravity.ShootArrow
{
    public class LuckyPlateItem
    {
        [DisplayName("位置下标")]
        public int index;

        [DisplayName("权重")]
        public float weight;

        [DisplayName("奖励物品")]
        public ItemReferenceData ItemRef;

        [DisplayName("数量")]
        public int count;
    }
}
