/*
 * Serializable records for in-app purchases and ad placements. ProductData links a product ID to
 * its App Store and Google Play IDs, a default price and a ProductDataRef. The ProductDataRef
 * points at a shop item or an avatar by category plus item ID. IAPData ties an ID to an item
 * reference. AdvertisementItem describes an ad placement with Android and iOS IDs, an optional
 * countdown, an optional daily limit and its reward items.
 */
using Gravity.ShootArrow;
using System;
using System.Collections.Generic;

namespace Gravity.ShootArrow
{
    [Serializable]
    public class IAPData
    {
        public string ID;
        public ItemReferenceData Item;
    }

    [Serializable]
    public class ProductDataRef
    {
        public enum Category
        {
            ShopItem,
            Avatar,
        }

        /// <summary>
        /// category says whether itemID names a shop item or an avatar. The same itemID string can
        /// mean different things under the two categories.
        /// </summary>
        public Category category;
        public string itemID;
    }

    [Serializable]
    public class ProductData
    {
        // 商品ID
        public string productID;
        // 商品名称
        public string productName;
        // 商店ID
        public string appleAppStoreID;
        // 谷歌ID
        public string googlePlayID;
        // 物品ID
        [Gravity.ExcelSerializer.DisplayName("物品引用")]
        public ProductDataRef itemRef;
        // 商品备注
        [Gravity.ExcelSerializer.DisplayName("商品备注")]
        public string comment;
        // 商品默认价格
        [Gravity.ExcelSerializer.DisplayName("默认价格")]
        public decimal defaultPrice;

        public int CalriTorPayCode;
    }

    [Serializable]
    public class AdvertisementItem
    {
        public string ItemID;
        public AdCategory Category;
        [Gravity.ExcelSerializer.DisplayName("广告类型")]
        public AdsType ItemAdsType;
        [Gravity.ExcelSerializer.DisplayName("Android_ID")]
        public string AndroidID;
        [Gravity.ExcelSerializer.DisplayName("IOS_ID")]
        public string IosID;
        public string ItemIcon;
        [Gravity.ExcelSerializer.DisplayName("是否启用倒计时")]
        public bool EnableCountdown;
        [Gravity.ExcelSerializer.DisplayName("CD时间")]
        public TimeSpan CountDown;
        [Gravity.ExcelSerializer.DisplayName("是否启用每日次数限制")]
        public bool EnableDailyCount;
        [Gravity.ExcelSerializer.DisplayName("每天可用次数")]
        public int DailyCount;
        [Gravity.ExcelSerializer.DisplayName("奖励物品")]
        public List<Reward> RewardItems;
        [Gravity.ExcelSerializer.DisplayName("描述")]
        public string Description;
    }
}
