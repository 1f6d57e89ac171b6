/*
 * Declares a leveled logger with format-string methods from Trace to Fatal, each taking params
 * arguments. Error and Fatal also have overloads that take an exception.
 */
namespace Gravity
{
    public interface ILogger
    {
        void Trace(string format, params object[] args);
        void Info(string format, params object[] args);
        void Debug(string format, params object[] args);
        void Warn(string format, params object[] args);
        void Error(string format, params object[] args);
        void Fatal(string format, params object[] args);

        void Error(System.Exception ex);
        void Fatal(System.Exception ex);
    }
}
