/*
 * Wraps a List and raises one CollectionChanged notice after each change, with the list already
 * updated. Each notice gives the affected index, so a listener can mirror positions. Add, Remove
 * and AddRange reduce to Insert, RemoveAt and the inner AddRange.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace Gravity.DataBinding
{
    /// <summary>
    /// A list that reports every change through CollectionChanged, so a CollectionBinding can keep
    /// one view per item. The System action enum is written in full: this namespace has its own
    /// NotifyCollectionChangedAction.
    /// </summary>
    public class ObservableList<T> : IList<T>, INotifyCollectionChanged
    {
        private readonly List<T> items = new List<T>();

        public event Action<object, NotifyCollectionChangedEventArgs> CollectionChanged;

        public int Count
        {
            get { return this.items.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public T this[int index]
        {
            get { return this.items[index]; }
            set
            {
                // An out-of-range index throws here, before anything changes or any notice is
                // raised.
                T old = this.items[index];
                this.items[index] = value;
                // Replace is raised even when the new value equals the old one.
                this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(System.Collections.Specialized.NotifyCollectionChangedAction.Replace, value, old, index));
            }
        }

        public void Add(T item)
        {
            // Appending is an Insert at Count. For a list of 3 items, Add reports index 3.
            this.Insert(this.items.Count, item);
        }

        /// <summary>
        /// Raises one Add notice carrying all the new items, with the index of the first.
        /// </summary>
        public void AddRange(IEnumerable<T> collection)
        {
            // The input is enumerated once into a new list. An empty input returns with no notice.
            var added = new List<T>(collection);
            if (added.Count == 0)
            {
                return;
            }

            // The index is taken before the append. For 2 existing items plus 3 new ones, the
            // notice gives index 2, and the new items sit at 2 to 4.
            int index = this.items.Count;
            this.items.AddRange(added);
            this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(System.Collections.Specialized.NotifyCollectionChangedAction.Add, (IList)added, index));
        }

        public void Insert(int index, T item)
        {
            this.items.Insert(index, item);
            this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(System.Collections.Specialized.NotifyCollectionChangedAction.Add, item, index));
        }

        public bool Remove(T item)
        {
            // Only the first equal item is removed. In [a, b, a], Remove(a) removes index 0 and
            // keeps the later a.
            int index = this.items.IndexOf(item);
            if (index < 0)
            {
                return false;
            }

            this.RemoveAt(index);
            return true;
        }

        public void RemoveAt(int index)
        {
            // The item is read before removal, because the Remove notice must carry it.
            T item = this.items[index];
            this.items.RemoveAt(index);
            this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(System.Collections.Specialized.NotifyCollectionChangedAction.Remove, item, index));
        }

        /// <summary>
        /// Raises a Reset notice, which carries no items: listeners drop everything they hold for
        /// this list.
        /// </summary>
        public void Clear()
        {
            this.items.Clear();
            // Reset is raised even when the list was already empty.
            this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(System.Collections.Specialized.NotifyCollectionChangedAction.Reset));
        }

        public bool Contains(T item)
        {
            return this.items.Contains(item);
        }

        public int IndexOf(T item)
        {
            return this.items.IndexOf(item);
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            this.items.CopyTo(array, arrayIndex);
        }

        public IEnumerator<T> GetEnumerator()
        {
            return this.items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        protected void OnCollectionChanged(NotifyCollectionChangedEventArgs args)
        {
            // The delegate is read once into a local, so the null test and the call use the same
            // delegate.
            Action<object, NotifyCollectionChangedEventArgs> handler = this.CollectionChanged;
            if (handler != null)
                handler(this, args);
        }
    }
}
