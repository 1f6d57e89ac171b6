using System;

namespace Gravity.ExcelSerializer
{
    /// <summary>
    /// The sheet column heading a field is read from.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class DisplayNameAttribute : Attribute
    {
        public string ColumnHeading { get; private set; }

        public DisplayNameAttribute(string columnHeading)
        {
            this.ColumnHeading = columnHeading;
        }
    }
}
