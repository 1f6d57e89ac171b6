/*
 * Declares a Unity view factory that creates and releases GameObject items, exposes a list of ints
 * and refreshes its view.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Gravity.DataBinding
{
    public interface IDynamicViewFactory
    {
        GameObject CreateViewItem();

        void ReleaseViewItem(GameObject view);

        List<int> GetDynamicList();

        void RefreshView();
    }
}
