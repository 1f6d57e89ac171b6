namespace Gravity.ShootArrow
{
    /// <summary>
    /// Rows of LadderTournamentContainer. Nothing reads the ladder tables yet, so the rows carry
    /// nothing.
    /// </summary>
    public class LadderGroupData
    {
    }

    public class LadderRewardData
    {
    }

    public class LadderMissionData
    {
    }
}
