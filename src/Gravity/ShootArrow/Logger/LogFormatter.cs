namespace Gravity.ShootArrow.Logger
{
    /// <summary>
    /// Builds the text of a log line: the logger's tag in brackets, then the message. A format
    /// without arguments is taken as plain text, so braces in it need no escaping.
    /// </summary>
    public static class LogFormatter
    {
        public static string Format(string tag, string format, params object[] args)
        {
            string message = (args == null || args.Length == 0) ? format : string.Format(format, args);
            return string.Format("[{0}] {1}", tag, message);
        }
    }
}
