/*
 * Two serializable price records that pair a currency with an amount: an integer amount in Payment
 * and a float amount in FloatPayment.
 */
using System;
using Gravity.ExcelSerializer;
using Gravity.ShootArrow;

namespace Gravity.ShootArrow
{
    [Serializable]
    public class Payment
    {
        public CurrencyType Currency;
        public int Price;

    }
    [Serializable]
	public class FloatPayment
    {
        public CurrencyType Currency;
        public float Price;
    }
}
