/*
 * Declares a factory that creates and releases Unity GameObject view items.
 */
using UnityEngine;

namespace Gravity.DataBinding
{
    public interface IViewFactory
    {
        GameObject CreateViewItem();

        void ReleaseViewItem(GameObject view);
    }
}
