using System;

namespace Gravity
{
    /// <summary>
    /// Marks a delta message whose members follow the generated pattern: properties that call
    /// SetProperty with their bit index, and Serialize/Deserialize that test the same bits. Every
    /// message passes (true, true).
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public class MessageCodeGenerationAttribute : Attribute
    {
        public bool Serialization { get; private set; }

        public bool Notification { get; private set; }

        public MessageCodeGenerationAttribute(bool serialization, bool notification)
        {
            this.Serialization = serialization;
            this.Notification = notification;
        }
    }
}
