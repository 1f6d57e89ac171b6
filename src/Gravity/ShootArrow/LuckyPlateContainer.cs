/*
 * Holds a list of LuckyPlateItem rows, which is null until assigned.
 */
using System.Collections.Generic;

namespace Gravity.ShootArrow
{
    public class LuckyPlateContainer
    {
        public List<LuckyPlateItem> items;
        
    }
}
