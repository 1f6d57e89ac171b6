/*
 * Serializable character entry that implements IItemData. It holds asset and icon names, a display
 * name, a grade, an unlock type and a Payment price, plus optional product, mission, ad and
 * road-colour identifiers.
 */
using System;

namespace Gravity.ShootArrow
{
    [Serializable]
    public class CharacterItemData : IItemData
    {
        [Gravity.ExcelSerializer.DisplayName("图标名")]
        public string IconName;
        [Gravity.ExcelSerializer.DisplayName("资源名")]
        public string AssetName;
        [Gravity.ExcelSerializer.DisplayName("角色名")]
        public string Name;
        [Gravity.ExcelSerializer.DisplayName("角色等级")]
        public CharacterGrade Grade;
        [Gravity.ExcelSerializer.DisplayName("解锁方式")]
        public CharacterUnlockType UnlockType;
        [Gravity.ExcelSerializer.DisplayName("购买花费")]
        public Payment Payment;
      
        /// <summary>
        /// ProductID, MissionID and RoadColorItemID have no DisplayName attribute, unlike most of
        /// the fields around them.
        /// </summary>
        public string ProductID;

        public int MissionID;
        [Gravity.ExcelSerializer.DisplayName("广告ID")]
        public string AdItemID;
        public string RoadColorItemID;
        /// <summary>
        /// These are auto-properties rather than fields. Unity's built-in serializer skips
        /// properties, so they are not filled by it the way the public fields are.
        /// </summary>
        public ItemType ItemType { get; set; }
        public string ItemID { get; set; }
    }


}
