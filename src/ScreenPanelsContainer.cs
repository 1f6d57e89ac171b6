/// <summary>
/// Shared arguments for the screen panels.
/// </summary>
public static class ScreenPanelsContainer
{
    /// <summary>
    /// Empty arguments for a panel that shows no message box text and answers nothing.
    /// </summary>
    public static readonly MessageBoxManager.MessageBoxArgs DummyMsgBoxArgs = new MessageBoxManager.MessageBoxArgs();
}
