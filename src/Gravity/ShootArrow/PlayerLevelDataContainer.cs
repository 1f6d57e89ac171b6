/*
 * Holds the player level and player mission lists, both null until assigned.
 */
using System.Collections.Generic;

namespace Gravity.ShootArrow
{
    public class PlayerLevelDataContainer
    {
        public List<PlayerLevelData> PlayerLevels;
        public List<PlayerMissionData> PlayerMissions;
    }
}
