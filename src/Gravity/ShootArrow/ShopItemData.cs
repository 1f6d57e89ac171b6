/*
 * A shop item row with category, shop type, currency, decimal price and item reference, plus the
 * same two price helpers as EquipmentItemData.
 */
using System;
using Gravity.ExcelSerializer;

namespace Gravity.ShootArrow
{
    public class ShopItemData
    {
        [DisplayName("商品分类")]
        public ItemType Category;

        [DisplayName("类型")]
        public ShopType Type;

        [DisplayName("货币类型")]
        public CurrencyType Currency;

        [DisplayName("默认售价($)")]
        public decimal DefaultPrice;

        [DisplayName("物品引用")]
        public ItemReferenceData ItemRef;

        //IOS专属
        public string ProductID;

        internal int IntPrice
        {
            get { return (int)DefaultPrice; }
        }

        internal string PriceDesc
        {
            get
            {
                // CNY prints two decimals, so 6 becomes "6.00". Other currencies round to a whole
                // number with "#", so 0.99 becomes "1" and 0 becomes an empty string.
                if (Currency == CurrencyType.CNY)
                {
                    return DefaultPrice.ToString("0.00");
                }
                else
                {
                    return DefaultPrice.ToString("#");
                }
            }
        }
    }
}
