/*
 * Equipment rows with buffs, upgrade costs and shop pricing, plus records for a buff's values and
 * its allowed Range. The only logic is two price helpers that read DefaultPrice and Currency.
 */
using UnityEngine;
using Gravity.ExcelSerializer;
using System;

namespace Gravity.ShootArrow
{
    public class EquipmentItemData
    {

        [DisplayName("ID")]
        public string id;

        [DisplayName("装备类型")]
        public Enum_EquipType type;
        
        [DisplayName("品质")]
        public EquipmentQuality quality;

        [DisplayName("预制体资源路径")]
        public string prefab;

        [DisplayName("buff 效果")]
        public BuffItem[] buff;

        [DisplayName("升级所需材料数量")]
        public int[] upgradeNeedMats;

        [DisplayName("升级所需金币数量")]
        public int[] upgradeNeedGolds;

        [DisplayName("图片")]
        public string iconName;

        [DisplayName("描述")]
        public string detail;

        [DisplayName("类型")]
        public ShopType Type;

        [DisplayName("货币类型")]
        public CurrencyType Currency;

        [DisplayName("默认售价($)")]
        public decimal DefaultPrice;

        //IOS专属
        public string ProductID;

        [DisplayName("默认")]
        public bool isDefault;

        internal int IntPrice
        {
            // The cast truncates toward zero, so 4.99 becomes 4.
            get { return (int)DefaultPrice; }
        }

        internal string PriceDesc
        {
            get
            {
                // CNY always shows two decimals, so 5 becomes "5.00". Any other currency uses the
                // "#" format, which rounds to a whole number, so 4.99 becomes "5" and 0 becomes an
                // empty string.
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

    public class BuffItem {
        public BuffType buffType;
        public float[] buffValues;
    }

    public class BuffItemData {

        public BuffType type;

        public string detail;

        public string icon;

        [DisplayName("取值范围")]
        public Range range;
    }
}
