/// <summary>
/// The game values an IDataModifier changes; nothing implements IDataModifier yet.
/// </summary>
public class GameDataSourceModel
{
}
