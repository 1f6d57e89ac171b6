/*
 * A fragment collectible row with icon, name, description and unlock text. Its ItemType and ItemID
 * are settable auto-properties for IItemData and carry no DisplayName label.
 */
using Gravity.ExcelSerializer;

namespace Gravity.ShootArrow
{
    public class FragmentItemData:IItemData
    {
        [DisplayName("图标名")]
        public string IconName;
       
        [DisplayName("收集物名称")]
        public string Name;
        
        [DisplayName("收集物描述")]
        public string Description;
        
        [DisplayName("解锁描述")]
        public string UnlockDesc;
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
