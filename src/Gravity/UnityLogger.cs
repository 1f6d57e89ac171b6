using System;
using Gravity.ShootArrow.Logger;

namespace Gravity
{
    /// <summary>
    /// ILogger over UnityEngine.Debug. Each line is tagged with the name of the type the logger was
    /// made for; Trace, Debug and Info go to Log, Warn to LogWarning, Error and Fatal to LogError.
    /// </summary>
    public class UnityLogger : ILogger
    {
        private readonly string tag;

        public UnityLogger(Type type)
        {
            this.tag = type.Name;
        }

        public void Trace(string format, params object[] args)
        {
            UnityEngine.Debug.Log(LogFormatter.Format(this.tag, format, args));
        }

        public void Debug(string format, params object[] args)
        {
            UnityEngine.Debug.Log(LogFormatter.Format(this.tag, format, args));
        }

        public void Info(string format, params object[] args)
        {
            UnityEngine.Debug.Log(LogFormatter.Format(this.tag, format, args));
        }

        public void Warn(string format, params object[] args)
        {
            UnityEngine.Debug.LogWarning(LogFormatter.Format(this.tag, format, args));
        }

        public void Error(string format, params object[] args)
        {
            UnityEngine.Debug.LogError(LogFormatter.Format(this.tag, format, args));
        }

        public void Fatal(string format, params object[] args)
        {
            UnityEngine.Debug.LogError(LogFormatter.Format(this.tag, format, args));
        }

        public void Error(Exception ex)
        {
            UnityEngine.Debug.LogError(LogFormatter.Format(this.tag, ex.ToString()));
        }

        public void Fatal(Exception ex)
        {
            UnityEngine.Debug.LogError(LogFormatter.Format(this.tag, ex.ToString()));
        }
    }
}
