using Gravity.ShootArrow;

/// <summary>
/// Plain singleton holding the player's state message (chapters, levels, missions).
/// </summary>
public class GameStateManager
{
    private StateMessage stateMsg;

    public StateMessage StateMsg
    {
        get { return stateMsg; }
    }

    static class Nested
    {
        internal static readonly GameStateManager instance = new GameStateManager();
    }

    public static GameStateManager Instance
    {
        get { return Nested.instance; }
    }

    private GameStateManager()
    {
        stateMsg = new StateMessage();
    }

    /// <summary>
    /// A model over the avatar mission's live message; null while the state holds no such
    /// mission.
    /// </summary>
    public AvatarMissionItemModel GetAvatarMissionItem(int missionID)
    {
        MissionMessage missionMsg;
        if (!stateMsg.AvatarMissions.TryGetValue(missionID, out missionMsg))
        {
            return null;
        }
        return new AvatarMissionItemModel(missionMsg);
    }

    /// <summary>
    /// Null while the state holds nothing for the level.
    /// </summary>
    public LevelChapterState GetLevelChapterState(int levelID)
    {
        LevelChapterState state;
        stateMsg.LevelChapterStates.TryGetValue(levelID, out state);
        return state;
    }
}
