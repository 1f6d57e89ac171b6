using System;

namespace Gravity.ExcelSerializer
{
    /// <summary>
    /// Marks an enum whose sheet values are not checked against its declared members.
    /// </summary>
    [AttributeUsage(AttributeTargets.Enum)]
    public class IgnoreEnumValidationAttribute : Attribute
    {
    }
}
