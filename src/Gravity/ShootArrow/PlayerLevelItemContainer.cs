/*
 * Holds a list of PlayerLevelItem rows, which is null until assigned.
 */
using System.Collections.Generic;

namespace Gravity.ShootArrow
{
    public class PlayerLevelItemContainer
    {
        public List<PlayerLevelItem> levelItems;
    }
}
