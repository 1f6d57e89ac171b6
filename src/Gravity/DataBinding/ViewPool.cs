using System;
using System.Collections.Generic;
using UnityEngine;

namespace Gravity.DataBinding
{
    /// <summary>
    /// A pool of instances of one prefab, found by ViewPoolManager through itemPrefab or name.
    /// Released instances are deactivated and handed out again before new ones are made.
    /// </summary>
    [Serializable]
    public class ViewPool
    {
        public string name;
        public GameObject itemPrefab;

        Stack<GameObject> freeItems = new Stack<GameObject>();

        /// <summary>
        /// Returns an active instance: a released one when there is one, otherwise a new one.
        /// Released instances destroyed since (with their parent, for example) are skipped.
        /// </summary>
        public GameObject GetViewItem()
        {
            GameObject item = null;
            while (item == null && freeItems.Count > 0)
            {
                item = freeItems.Pop();
            }
            if (item == null)
            {
                item = UnityEngine.Object.Instantiate(itemPrefab);
            }
            item.SetActive(true);
            return item;
        }

        public void ReleaseViewItem(GameObject item)
        {
            if (item == null || freeItems.Contains(item))
            {
                return;
            }
            item.SetActive(false);
            freeItems.Push(item);
        }
    }
}
