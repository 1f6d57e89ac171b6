using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using UnityEngine;

namespace Gravity.DataBinding
{
    /// <summary>
    /// Keeps one view per item of the collection at collectionPath. Views are created and released
    /// through the factory as the collection changes, and each view's IDataContext gets its item
    /// as Source. When the path yields another collection, the views of the old one are released
    /// and views are made for the new one.
    /// </summary>
    public class CollectionBinding : IBinding
    {
        readonly IViewFactory factory;
        readonly Binding collectionBinding;

        /// <summary>
        /// The items shown and their views, in the collection's order.
        /// </summary>
        readonly List<object> items = new List<object>();
        readonly List<GameObject> views = new List<GameObject>();
        IEnumerable collection;

        public CollectionBinding(string collectionPath, IViewFactory factory)
        {
            this.factory = factory;
            collectionBinding = new Binding(collectionPath, this, "Collection");
            collectionBinding.Flags = Binding.ControlFlags.ResetTargetValue;
        }

        public bool IsBound
        {
            get { return collectionBinding.IsBound; }
        }

        /// <summary>
        /// Written by collectionBinding; Unbind resets it to null, which releases every view.
        /// </summary>
        IEnumerable Collection
        {
            set
            {
                if (ReferenceEquals(collection, value))
                {
                    return;
                }
                var notifier = collection as INotifyCollectionChanged;
                if (notifier != null)
                {
                    notifier.CollectionChanged -= OnCollectionChanged;
                }
                ReleaseAll();

                collection = value;
                if (collection == null)
                {
                    return;
                }
                notifier = collection as INotifyCollectionChanged;
                if (notifier != null)
                {
                    notifier.CollectionChanged += OnCollectionChanged;
                }
                AddViews(collection, 0);
            }
        }

        public void Bind(object source)
        {
            collectionBinding.Bind(source);
        }

        public void Unbind()
        {
            collectionBinding.Unbind();
        }

        void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // The System enum: this namespace declares one of the same name.
            switch (e.Action)
            {
                case System.Collections.Specialized.NotifyCollectionChangedAction.Add:
                    AddViews(e.NewItems, e.NewStartingIndex < 0 ? views.Count : e.NewStartingIndex);
                    break;
                case System.Collections.Specialized.NotifyCollectionChangedAction.Remove:
                    RemoveViews(e.OldItems, e.OldStartingIndex);
                    break;
                case System.Collections.Specialized.NotifyCollectionChangedAction.Replace:
                    // The views stay; they show the new items. A replace without a position looks
                    // each old item up.
                    for (int i = 0; i < e.NewItems.Count; i++)
                    {
                        int at = e.NewStartingIndex < 0 ? items.IndexOf(e.OldItems[i]) : e.NewStartingIndex + i;
                        items[at] = e.NewItems[i];
                        SetItem(views[at], e.NewItems[i]);
                    }
                    break;
                case System.Collections.Specialized.NotifyCollectionChangedAction.Move:
                    var movedItems = items.GetRange(e.OldStartingIndex, e.OldItems.Count);
                    var movedViews = views.GetRange(e.OldStartingIndex, e.OldItems.Count);
                    items.RemoveRange(e.OldStartingIndex, e.OldItems.Count);
                    views.RemoveRange(e.OldStartingIndex, e.OldItems.Count);
                    items.InsertRange(e.NewStartingIndex, movedItems);
                    views.InsertRange(e.NewStartingIndex, movedViews);
                    break;
                default:
                    ReleaseAll();
                    AddViews(collection, 0);
                    break;
            }
        }

        void AddViews(IEnumerable newItems, int index)
        {
            foreach (var item in newItems)
            {
                var view = factory.CreateViewItem();
                SetItem(view, item);
                items.Insert(index, item);
                views.Insert(index, view);
                index++;
            }
        }

        /// <summary>
        /// A remove without a position looks each item up.
        /// </summary>
        void RemoveViews(IList oldItems, int index)
        {
            foreach (var item in oldItems)
            {
                int at = index < 0 ? items.IndexOf(item) : index;
                if (at >= 0)
                {
                    RemoveAt(at);
                }
            }
        }

        void RemoveAt(int index)
        {
            var view = views[index];
            items.RemoveAt(index);
            views.RemoveAt(index);
            Release(view);
        }

        void ReleaseAll()
        {
            while (views.Count > 0)
            {
                RemoveAt(views.Count - 1);
            }
        }

        void Release(GameObject view)
        {
            // A pooled view must not keep following the item it showed.
            SetItem(view, null);
            factory.ReleaseViewItem(view);
        }

        static void SetItem(GameObject view, object item)
        {
            if (view == null)
            {
                return;
            }
            var dataContext = view.GetComponent<IDataContext>();
            if (dataContext == null)
            {
                Debug.LogError("View item need IDataContext component", view);
                return;
            }
            dataContext.Source = item;
        }
    }
}
