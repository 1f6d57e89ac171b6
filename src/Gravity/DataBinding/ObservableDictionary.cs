/*
 * Wraps a Dictionary and raises CollectionChanged once after each change made through the indexer
 * setter, Add, Remove or Clear, always with the dictionary already updated. Reads pass straight to
 * the inner dictionary. The notices carry KeyValuePair items and no index.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace Gravity.DataBinding
{
    /// <summary>
    /// A dictionary that reports every change through CollectionChanged; the items in the notices
    /// are KeyValuePairs. The System action enum is written in full: this namespace has its own
    /// NotifyCollectionChangedAction.
    /// </summary>
    public class ObservableDictionary<TKey, TValue> : IDictionary<TKey, TValue>, INotifyCollectionChanged
    {
        /// <summary>
        /// Changes made to this dictionary by any path other than this class's methods would reach
        /// no listener.
        /// </summary>
        private readonly Dictionary<TKey, TValue> items = new Dictionary<TKey, TValue>();

        public event Action<object, NotifyCollectionChangedEventArgs> CollectionChanged;

        public int Count
        {
            get { return this.items.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        /// <summary>
        /// A live view of the inner dictionary's keys, not a copy, so it reflects later changes.
        /// </summary>
        public ICollection<TKey> Keys
        {
            get { return this.items.Keys; }
        }

        public ICollection<TValue> Values
        {
            get { return this.items.Values; }
        }

        /// <summary>
        /// Setting a new key raises Add; setting an existing one raises Replace with the old pair.
        /// </summary>
        public TValue this[TKey key]
        {
            get { return this.items[key]; }
            set
            {
                TValue old;
                // TryGetValue both tests for the key and captures the old value that the Replace
                // notice carries. Setting a value equal to the stored one still raises Replace.
                if (this.items.TryGetValue(key, out old))
                {
                    this.items[key] = value;
                    this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(System.Collections.Specialized.NotifyCollectionChangedAction.Replace,
                        new KeyValuePair<TKey, TValue>(key, value), new KeyValuePair<TKey, TValue>(key, old)));
                }
                else
                {
                    // A new key goes through Add, so one Add notice is raised, not Replace.
                    this.Add(key, value);
                }
            }
        }

        public void Add(TKey key, TValue value)
        {
            // A duplicate or null key makes the inner Add throw before any notice, so listeners
            // never hear of a failed add.
            this.items.Add(key, value);
            this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(System.Collections.Specialized.NotifyCollectionChangedAction.Add,
                new KeyValuePair<TKey, TValue>(key, value)));
        }

        public void Add(KeyValuePair<TKey, TValue> item)
        {
            this.Add(item.Key, item.Value);
        }

        public bool Remove(TKey key)
        {
            TValue old;
            // A missing key returns false and raises no notice.
            if (!this.items.TryGetValue(key, out old))
            {
                return false;
            }

            this.items.Remove(key);
            // The removed pair carries the old value read above, which listeners can no longer
            // look up.
            this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(System.Collections.Specialized.NotifyCollectionChangedAction.Remove,
                new KeyValuePair<TKey, TValue>(key, old)));
            return true;
        }

        public bool Remove(KeyValuePair<TKey, TValue> item)
        {
            // The pair must match on key and value. With {a:1}, Remove((a,2)) returns false and
            // leaves the entry in place.
            return this.Contains(item) && this.Remove(item.Key);
        }

        public void Clear()
        {
            this.items.Clear();
            // Reset is raised even when the dictionary was already empty.
            this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(System.Collections.Specialized.NotifyCollectionChangedAction.Reset));
        }

        public bool ContainsKey(TKey key)
        {
            return this.items.ContainsKey(key);
        }

        public bool TryGetValue(TKey key, out TValue value)
        {
            return this.items.TryGetValue(key, out value);
        }

        public bool Contains(KeyValuePair<TKey, TValue> item)
        {
            return ((ICollection<KeyValuePair<TKey, TValue>>)this.items).Contains(item);
        }

        public void CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex)
        {
            ((ICollection<KeyValuePair<TKey, TValue>>)this.items).CopyTo(array, arrayIndex);
        }

        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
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
            // delegate. The sender passed to handlers is this dictionary.
            Action<object, NotifyCollectionChangedEventArgs> handler = this.CollectionChanged;
            if (handler != null)
                handler(this, args);
        }
    }
}
