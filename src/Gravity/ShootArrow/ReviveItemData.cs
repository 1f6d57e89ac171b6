/*
 * A revive item row with a general payment, an iOS payment and an iOS product ID.
 */
using Gravity.ExcelSerializer;

namespace Gravity.ShootArrow
{
    public class ReviveItemData
    {
        public int ItemID;


        [DisplayName("通用消耗货币")]
        public Payment GeneralItemPayment;

        [DisplayName("IOS消耗货币")]
        public Payment IOSItemPayment;


        //IOS专属
        public string ProductID;

        internal Payment ItemPayment
        {
            get
            {
                // This always returns GeneralItemPayment; IOSItemPayment is not read here.
                return GeneralItemPayment;
            }
        }

    }
}
