/*
 * Holds a list of LevelMissionItem rows, which is null until assigned.
 */
using System.Collections.Generic;

namespace Gravity.ShootArrow
{
    public class LevelMissionContainer
    {
        public List<LevelMissionItem> items;
    }
}
