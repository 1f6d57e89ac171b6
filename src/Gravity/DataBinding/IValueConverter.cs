/*
 * Declares a named converter that converts a value to a target type and converts it back.
 */
using System;

namespace Gravity.DataBinding
{
    public interface IValueConverter
    {
        string Name { get; }

        object Convert(object value, Type targetType);

        object ConvertBack(object value, Type targetType);
    }
}
