namespace Gravity.ShootArrow
{
    /// <summary>
    /// Rows of LadderTournamentContainer. Nothing reads the ladder tables yet, so the rows hold
    /// only their group.
    /// </summary>
    public class LadderGroupData
    {
        public LadderTournamentGroup Group;
    }

    public class LadderRewardData
    {
        public LadderTournamentGroup Group;
    }

    public class LadderMissionData
    {
        public LadderTournamentGroup Group;
    }
}
