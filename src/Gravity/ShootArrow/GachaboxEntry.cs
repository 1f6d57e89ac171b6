/*
 * Weighted random draws. Each box constructor walks its entries once, keeps a running sum of
 * Weight and stores that sum on each entry as TotalWeight. DrawNormalItem returns the first entry
 * whose sum exceeds the caller's roll, which should lie in the range 0 to TotalWeight minus 1.
 */
using System.Collections.Generic;
using Gravity.ExcelSerializer;

namespace Gravity.ShootArrow
{
    public class GachaboxEntry
    {
		[DisplayName("抽奖权重")]
        public int Weight;

        public ItemType ItemType;

        public string ItemID;

		public int Amount;

		internal int TotalWeight;

    }

	public class AdGachaboxEntry
	{
		[DisplayName("抽奖权重")]
		public int Weight;

		public ItemType ItemType;

		public string ItemID;

		public int Amount;

		public int GachaboxItemIndex;

		public bool IsNeedShowAd;

		internal int TotalWeight;
	}

	public class AdsGachabox
	{
		List<AdGachaboxEntry> entryList;
		int totalWeight;
		public List<AdGachaboxEntry> EntryList { get { return entryList; } }

		public int TotalWeight { get { return totalWeight; } }

		public AdsGachabox(List<AdGachaboxEntry> list)
		{
			entryList = list;
			totalWeight = 0;
			foreach(var item in entryList)
			{
				totalWeight += item.Weight;
				// The same running-sum step as in Gachabox below. It writes into the passed-in
				// entry objects.
				item.TotalWeight = totalWeight;
			}
		}

		public AdGachaboxEntry DrawNormalItem(int roll)
		{
			foreach(var item in entryList)
			{
				if(roll < item.TotalWeight)
				{
					return item;
				}
			}
			return null;
		}
	}

	public class Gachabox
    {
        List<GachaboxEntry> entryList;

        int totalWeight;

        GachaboxConfig config;

        public List<GachaboxEntry> EntryList { get { return entryList; } }

        public GachaboxConfig Config { get { return config; } }

        public int TotalWeight { get { return totalWeight; } }

        public Gachabox(List<GachaboxEntry> list, GachaboxConfig config)
        {
            entryList = list;
            this.config = config;

            totalWeight = 0;
            foreach (var item in entryList)
            {
                totalWeight += item.Weight;
                // For example, weights 3, 5 and 2 give running sums 3, 8 and 10, and a total of
                // 10. Rolls 0 to 2 pick the first entry, 3 to 7 the second and 8 to 9 the third.
                item.TotalWeight = totalWeight;
            }
        }

        public GachaboxEntry DrawNormalItem(int roll)
        {
            foreach (var item in entryList)
            {
                if (roll < item.TotalWeight)
                {
                    return item;
                }
            }

            // A roll at or above the total, or an empty list, gives null. A zero-weight entry is
            // never picked, because its sum equals the sum of the entry before it.
            return null;
        }
    }
}
