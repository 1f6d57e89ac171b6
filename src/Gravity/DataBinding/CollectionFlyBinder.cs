using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Gravity.DataBinding
{
	/// <summary>
	/// Collection fly binder.
	/// Bind CollectionFlyItem to collection
	/// </summary>
	[Binder]
	[AddComponentMenu("Gravity/DataBinding/Binder/Collection/CollectionFlyBinder")]
	public class CollectionFlyBinder : MonoBehaviour, IViewFactory
	{
		/// <summary>
		/// Path of the collection property
		/// </summary>
		public string collectionPath;
		/// <summary>
		/// The config that provides the target position for flying.
		/// </summary>
		public Transform[] flyConfig;
		/// <summary>
		/// Template of the view item.
		/// </summary>
		public CollectionFlyItem viewTemplate;
		/// <summary>
		/// Container of the view item.
		/// </summary>
		public Transform container;		
		
		/// <summary>
		/// When true, items fly one at a time, and each waits until the previous one reports
		/// FlyDown. When false, all pending items fly together in a single frame.
		/// </summary>
		public bool useQueue;
		public bool usePool;
				
		public LayoutGroup layoutGroup;
		
		CollectionBinding collectionBinding;
		List<IBinding> bindingList;
		IDataContext dataContext;

		ViewPool viewPool;

		/// <summary>
		/// Items created and not released, kept in creation order; in queue mode each leaves as it
		/// flies. Item i flies to flyConfig[i], so flyConfig needs at least as many entries as items.
		/// </summary>
		Queue<CollectionFlyItem> flyItems;
		bool addFlyItemFlag;
		CollectionFlyItem currentFlyItem;
		int currentIndex;
		
		void Start()
		{
			flyItems = new Queue<CollectionFlyItem>();
			addFlyItemFlag = false;
			
			if (viewTemplate.GetComponent<IDataContext>() == null)
			{
				Debug.LogError("ViewTemplate need IDataContext component", gameObject);
				return;
			}

			if (usePool)
			{
				viewPool = ViewPoolManager.Instance.GetPool(viewTemplate.gameObject);
			}
			
			CreateBinding();
		}

		void Update()
		{
			DoFly();
		}

		void OnDestroy()
		{
			BindingUtility.RemoveBinding(bindingList, dataContext);
		}

		void DoFly()
		{
			if (addFlyItemFlag == false)
			{
				return;
			}
			
			if (useQueue == false)
			{
				if (layoutGroup != null)
				{
					// Slots up to the item count are shown, those beyond it hidden, and the layout is
					// rebuilt at once, so slot positions are final before they are read.
					InvisibleUnuseChild(flyItems.Count);
					 LayoutRebuilder.ForceRebuildLayoutImmediate(layoutGroup.transform as RectTransform);
				}
				
				int count = 0;
				foreach(CollectionFlyItem item in flyItems)
				{
					item.gameObject.SetActive(true);
					item.DoFly(flyConfig[count].position);
					count++;
				}
				addFlyItemFlag = false;
			}
			else
			{
				if (flyItems.Count == 0)
				{
					addFlyItemFlag = false;
					// The next batch goes on from the slot after the items that have flown.
					return;
				}	
				
				if (currentFlyItem == null || (currentFlyItem != null && currentFlyItem.FlyDown))
				{
					currentFlyItem = flyItems.Dequeue();
					currentFlyItem.gameObject.SetActive(true);
					currentFlyItem.DoFly(flyConfig[currentIndex].position);
					currentIndex++;
				}
			}
		}

		public void CreateBinding()
		{
			bindingList = new List<IBinding>();

			collectionBinding = new CollectionBinding( collectionPath, this );
			bindingList.Add( collectionBinding );
			BindingUtility.AddBinding(bindingList, transform, out dataContext);
		}

		public GameObject CreateViewItem()
		{
			GameObject item = null;
			if (viewPool != null)
			{
				item = viewPool.GetViewItem();
 			}
			else
			{
				item = Instantiate(viewTemplate.gameObject);
				if (item.activeSelf)
				{
					item.SetActive(false);
				}
			}

			CollectionFlyItem flyItem = item.GetComponent<CollectionFlyItem>();
			if (flyItem != null)
			{
				flyItems.Enqueue(flyItem);
			}

			// Flying waits for the next Update, so every item the collection adds in this frame is
			// queued first.
			addFlyItemFlag = true;
			
			item.transform.SetParent( container, false );
			return item;
		}

		public void ReleaseViewItem( GameObject viewItem )
		{
			if (viewPool != null)
			{
				viewPool.ReleaseViewItem(viewItem);
			}
			else
			{
				Destroy(viewItem);
			}
			
			// A release drops only the released item: one still pending leaves the queue, one that
			// has flown frees its slot.
			int pendingCount = flyItems.Count;
			flyItems = new Queue<CollectionFlyItem>(flyItems.Where(item => item.gameObject != viewItem));
			if (flyItems.Count == pendingCount && currentIndex > 0)
			{
				currentIndex--;
			}
		}

		private void InvisibleUnuseChild(int count)
		{
			int flyConfigLength = flyConfig.Length;
			// Slots hidden earlier for a smaller batch are shown again.
			for (int i = 0; i < count && i < flyConfigLength; i++)
			{
				flyConfig[i].gameObject.SetActive(true);
			}
			if (count >= flyConfigLength)
			{
				return;
			}

			for (int i = count; i < flyConfigLength; i++)
			{
				flyConfig[i].gameObject.SetActive(false);
			}
		}	
	}
}
