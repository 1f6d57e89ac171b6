/*
 * A special item row with a nested Category enum, display text and an ExtraValue that carries one
 * int and one float. ItemType and ItemID are settable auto-properties for IItemData.
 */
using Gravity.ExcelSerializer;


namespace Gravity.ShootArrow
{
    public class SpecialItemData : IItemData
    {
        public enum Category
        {
            /// <summary>
            /// None is the first member, so a new record's ItemCategory defaults to None.
            /// </summary>
            None,
            LastAvatar
        }
        public Category ItemCategory;

        public string IconName;

        [DisplayName("名字")]
        public string Name;

        [DisplayName("背包描述")]
        public string BagDescription;

        [DisplayName("描述")]
        public string Description;

        [DisplayName("附加信息")]
        public ExtraValue ExtraInfo;

        #region IItemData
        public Gravity.ShootArrow.ItemType ItemType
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

    public class ExtraValue
    {
        public int IntValue;
        public float FloatValue;
    }
}
