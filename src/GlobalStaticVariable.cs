/// <summary>
/// Texts shared by several screens.
/// </summary>
public static class GlobalStaticVariable
{
    /// <summary>
    /// The toast shown when a rewarded ad did not play to its end.
    /// </summary>
    public const string ADFail = "AD FAILED";
}
