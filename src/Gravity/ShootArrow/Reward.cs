/*
 * A reward of an item type, an item ID and an amount, convertible to and from ItemReferenceData.
 */
using Gravity.ExcelSerializer;

namespace Gravity.ShootArrow
{
    /// <summary>
    /// 奖品定义
    /// </summary>
    public class Reward
    {
        /// <summary>
        /// 物品类型
        /// </summary>
        public ItemType ItemType;

        /// <summary>
        /// 物品ID
        /// </summary>
        public string ItemID;

        /// <summary>
        /// 数量
        /// </summary>
        public int Amount;


        /// <summary>
        /// This builds a new key on each call, so results should be compared by value, for which
        /// ItemReferenceData supports == and Equals.
        /// </summary>
        public ItemReferenceData GetItemRef()
        {
            return new ItemReferenceData(ItemType, ItemID);
        }

        /// <summary>
        /// Leaves the fields at their defaults: a null ID and a zero amount.
        /// </summary>
        public Reward()
        {

        }

        public Reward(ItemType itemType, string itemID, int amount)
        {
            this.ItemType = itemType;
            this.ItemID = itemID;
            this.Amount = amount;
        }

        /// <summary>
        /// Copies both parts out of itemRef, so a null itemRef throws NullReferenceException.
        /// </summary>
        public Reward(ItemReferenceData itemRef, int amount)
        {
            this.ItemType = itemRef.ItemType;
            this.ItemID = itemRef.ItemID;
            this.Amount = amount;
        }
    }
}
