/*
 * A package item row: category, display text, a repeat-purchase flag, an optional validity window
 * and the list of rewards the package holds. ItemType and ItemID are settable auto-properties for
 * IItemData and carry no DisplayName label.
 */
using Gravity.ExcelSerializer;
using System;
using System.Collections.Generic;

namespace Gravity.ShootArrow
{
    /// <summary>
    /// 表格中“PackageItem”的项目的数据定义
    /// </summary>
    public class PackageItemData:IItemData
    {
        [DisplayName("分类")]
        public PackageCategoryFlag ItemCategory;

        /// <summary>
        /// 图标名
        /// </summary>
        [DisplayName("图标名")]
        public string IconName;

        /// <summary>
        /// 物品名
        /// </summary>
        [DisplayName("物品名")]
        public string Name;

        /// <summary>
        /// 描述
        /// </summary>
        [DisplayName("描述")]
        public string Description;

        [DisplayName("是否可重复购买")]
        public bool IsRepeatBuy;

        /// <summary>
        /// This is a flag separate from Period. Period is a reference-type field, so it is null
        /// unless set.
        /// </summary>
        [DisplayName("是否使用有效期")]
        public bool EnablePeriod;
        [DisplayName("有效期")]
        public ValidityPeriod Period;

        public List<Reward> Data;


        public class ValidityPeriod
        {
            /// <summary>
            /// DateTime is a value type, so an unset date is DateTime.MinValue rather than null.
            /// </summary>
            public DateTime StartDate;
            public DateTime EndDate;
        }

        #region IItemData
        public ItemType ItemType
        {
            get;
            set;
        }

        public string ItemID
        {
            get;
            set;
        }

        
        #endregion
 
    }

    
}
