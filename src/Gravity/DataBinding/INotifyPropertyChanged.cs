/*
 * Declares a PropertyChanged event that passes the sender and a string.
 */
using System;

namespace Gravity.DataBinding
{
    public interface INotifyPropertyChanged
    {
        event Action<object, string> PropertyChanged;
    }
}
