/*
 * Groups the free box, daily login and free gold reward lists; each list is null until assigned.
 */
using System.Collections.Generic;

namespace Gravity.ShootArrow
{
    public class GachaBoxTypeContainer
    {
        public List<FreeGachaBox> freeItems;
        public List<DayLoginReward> dayLoginRewards;
        public List<FreeGoldReward> freeGoldRewards;
    }
}
