/*
 * Holds a list of LevelConfigItem rows, which is null until assigned.
 */
using System.Collections.Generic;

namespace Gravity.ShootArrow
{
    public class LevelConfigContainer
    {
        public List<LevelConfigItem> items;
    }
}
