/*
 * Declares a CollectionChanged event that passes the sender and System.Collections.Specialized
 * event arguments, plus a local enum of five change actions.
 */
using System;
using System.Collections.Specialized;

namespace Gravity.DataBinding
{
    public enum NotifyCollectionChangedAction
    {
        Add,
        Remove,
        Replace,
        Move,
        Reset,
    }

    public interface INotifyCollectionChanged
    {
        event Action<object, NotifyCollectionChangedEventArgs> CollectionChanged;
    }
}
