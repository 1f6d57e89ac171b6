/*
 * An item key made of an ItemType and an ItemID, both set only in the constructor, with value
 * equality. Two instances are equal when both parts match, and the hash mixes both parts, so the
 * key fits dictionaries and sets. The == and != operators use object.Equals when either side is
 * null, and use Equals otherwise.
 */
using System;
using Gravity.ExcelSerializer;

namespace Gravity.ShootArrow
{
    /// <summary>
    /// 物品数据引用
    /// </summary>
    public class ItemReferenceData : IItemData, IEquatable<ItemReferenceData>
    {
        ItemType itemType;

        string itemID;

        /// <summary>
        /// 物品大类
        /// </summary>
        public ItemType ItemType
        {
            get { return itemType; }
        }

        /// <summary>
        /// 物品ID
        /// </summary>
        public string ItemID
        {
            get { return itemID; }
        }

        public ItemReferenceData(ItemType itemType, string itemID)
        {
            this.itemType = itemType;
            this.itemID = itemID;
        }

        #region IEquatable<ItemReferenceData> 成员

        public bool Equals(ItemReferenceData other)
        {
            if (other == null)
            {
                return false;
            }
            else if (this.itemType.Equals(other.itemType) && this.itemID.Equals(other.itemID))
            {
                return true;
            }
            return false;
        }

        #endregion

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            ItemReferenceData other = obj as ItemReferenceData;
            if (other == null)
            {
                return false;
            }
            return Equals(other);
        }

        public override int GetHashCode()
        {
            // XOR of both hashes, so itemID must be non-null here as well. Equal instances always
            // produce equal hashes.
            return itemType.GetHashCode() ^ itemID.GetHashCode();
        }

        public static bool operator ==(ItemReferenceData lhs, ItemReferenceData rhs)
        {
            if (((object)lhs) == null || ((object)rhs) == null)
            {
                // object.Equals gives true when both sides are null and false when only one side
                // is.
                return object.Equals(lhs, rhs);
            }

            return lhs.Equals(rhs);
        }

        public static bool operator !=(ItemReferenceData lhs, ItemReferenceData rhs)
        {
            if (((object)lhs) == null || ((object)rhs) == null)
            {
                return !object.Equals(lhs, rhs);
            }

            return !(lhs.Equals(rhs));
        }

        public override string ToString()
        {
            return string.Format("[ItemReferenceData: ItemType={0}, ItemID={1}]", itemType, itemID);
        }
    }
}
