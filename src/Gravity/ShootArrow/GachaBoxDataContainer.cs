/*
 * Holds the rarity settings list and the reward entry list for gacha boxes, both null until
 * assigned.
 */
using System.Collections.Generic;


namespace Gravity.ShootArrow
{
    public class GachaBoxDataContainer
    {
        public List<NewGachaBoxRarityConfig> RarityItems;
        public List<NewGachaBoxConfig> GachaBoxRewardItems;
    }
}
