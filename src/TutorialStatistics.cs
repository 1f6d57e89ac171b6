/// <summary>
/// Payloads naming the item ID of an obtained character, road or tail avatar.
/// </summary>
public struct GetCharacterAvater
{
	public string itemID;
}

public struct GetRoadAvater
{
	public string itemID;
}

public struct GetTailAvater
{
	public string itemID;
}
