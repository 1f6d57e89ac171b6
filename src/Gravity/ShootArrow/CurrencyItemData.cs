/*
 * Serializable entry for a purchasable currency pack. It gives the currency type and amount, an
 * extra item by ItemID, and display text.
 */
using System;

namespace Gravity.ShootArrow
{
	[Serializable]
	public class CurrencyItemData : IItemData
	{
		[Gravity.ExcelSerializer.DisplayName("货币类型")]
		public CurrencyType CurrencyType;
		[Gravity.ExcelSerializer.DisplayName("货币数量")]
		public int Amount;
		[Gravity.ExcelSerializer.DisplayName("额外赠送(填ItemID)")]
		public string Extra;
		[Gravity.ExcelSerializer.DisplayName("图标名")]
		public string IconName;
		[Gravity.ExcelSerializer.DisplayName("物品名")]
		public string Name;
		[Gravity.ExcelSerializer.DisplayName("描述")]
		public string Description;

        /// <summary>
        /// Auto-properties, not fields, so Unity's built-in serializer does not fill them.
        /// </summary>
        public ItemType ItemType { get;  set; }
        public string ItemID { get;  set; }
    }
}
