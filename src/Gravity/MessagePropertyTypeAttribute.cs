using System;

namespace Gravity
{
    /// <summary>
    /// Names the type a field is sent as when it is held in memory as another type (an ObscuredLong
    /// is sent as a long).
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class MessagePropertyTypeAttribute : Attribute
    {
        public Type WireType { get; private set; }

        public MessagePropertyTypeAttribute(Type wireType)
        {
            this.WireType = wireType;
        }
    }
}
