/// <summary>
/// Level outcome payloads, each carrying the level's ID.
/// </summary>
public struct LevelSuccess
{
    public string levelID;
}

public struct LevelFailed
{
    public string levelID;
}
