/*
 * Keeps a scene-wide registry of ViewPool objects, indexed both by item prefab and by pool name.
 * The lookup tables are built in Awake from the pools array. The static Instance is found lazily
 * with FindObjectOfType and cleared in OnDisable. Lookups of unknown keys log a warning and yield
 * null, which the item helpers turn into a null result or no action.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Gravity.DataBinding
{
	public class ViewPoolManager : MonoBehaviour 
	{
		public ViewPool[] pools;

        Dictionary<GameObject, ViewPool> poolDictionary;
        Dictionary<string, ViewPool> poolNameDictionary;

		private static ViewPoolManager instance;

		public static ViewPoolManager Instance
		{
			get
			{
				if( instance == null )
                {
					// Only runs when no instance is cached, for example after OnDisable cleared
					// it; a null result is logged and returned.
					instance = FindObjectOfType( typeof( ViewPoolManager ) ) as ViewPoolManager;
										
					if( instance == null )
                    {
						Debug.Log( "Can not find ViewPoolManager instance" );
                    }
				}
				
				return instance;
			}
		}
		
		void OnDisable()
		{
			instance = null;
		}
		
		void Awake()
		{
			instance = this;
            poolDictionary = new Dictionary<GameObject, ViewPool>();
            poolNameDictionary = new Dictionary<string, ViewPool>();
            // Dictionary.Add throws on a repeated prefab or pool name, so each pool needs a unique
            // prefab and name.
            foreach (ViewPool pool in pools)
            {
                poolDictionary.Add(pool.itemPrefab, pool);
                poolNameDictionary.Add(pool.name, pool);
            }
		}

		public ViewPool GetPool( GameObject prefab )
		{            
            ViewPool pool;
            if(poolDictionary.TryGetValue(prefab, out pool))
            {
                return pool;
            }
            else
            {
                Debug.LogWarningFormat("Unregistered prefab {0}", prefab.name);
                return null;
            }
		}
		
		public ViewPool GetPool( string poolName )
		{
            ViewPool pool;
            if (poolNameDictionary.TryGetValue(poolName, out pool))
            {
                return pool;
            }
            else
            {
                Debug.LogWarningFormat("Unregistered prefab {0}", poolName);
                return null;
            }
		}

        public GameObject GetViewItem( string poolName )
		{
            ViewPool pool = GetPool(poolName);
            // An unregistered name yields null here instead of an item.
            if(pool != null)
            {
                return pool.GetViewItem();
            }
            return null;
		}

		public void RelaseViewItem( string poolName, GameObject viewItem )
		{
            ViewPool pool = GetPool(poolName);
            // An unregistered name means the item is neither pooled nor destroyed.
            if(pool != null)
            {
                pool.ReleaseViewItem(viewItem);
            }
		}
	}
}
