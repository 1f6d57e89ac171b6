/*
 * Declares a collection view with a predicate Filter, a two-argument Sort function returning an
 * int, a Refresh call and a ViewChanged event, plus an item type with a settable Index.
 */
using System;

namespace Gravity.DataBinding
{
    public interface ICollectionView
    {
        event Action ViewChanged;

        int Count { get; }

        Predicate<object> Filter { get; set; }

        Func<object, object, int> Sort {  get; set; }

        void Refresh();
    }

    public interface ICollectionViewItem
    {
        int Index { get; set; }
    }
}
