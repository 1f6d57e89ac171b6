/*
 * Holds a list of CarShopItem entries, which is null until assigned.
 */
using System.Collections.Generic;

namespace Gravity.ShootArrow
{
    public class CarShopContainer
    {
        public List<CarShopItem> items;
    }
}
