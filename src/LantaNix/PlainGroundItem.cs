namespace LantaNix
{
    /// <summary>
    /// The piece types with no class of their own (VerticalRoad, VerticalStartRoad, Goal and the
    /// other plain types). Building only places the piece; a Goal piece raises the goal event
    /// through the base trigger.
    /// </summary>
    public class PlainGroundItem : GroundItem
    {
    }
}
