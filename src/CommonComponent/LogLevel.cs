/*
 * Log severity levels, numbered from Error (0) to Info (2).
 */
namespace CommonComponent
{
    public enum LogLevel
    {
        Error,
        Warning,
        Info,
    }
}
