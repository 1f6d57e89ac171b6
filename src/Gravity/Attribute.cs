/*
 * Declares empty marker attributes based on Unity's PropertyAttribute, a product catalogue keyed
 * by product ID, and a scene singleton that routes store, rating, forum, recording and exit
 * requests to one service provider. Awake builds the catalogue and obtains the provider, and Init
 * then hands the provider this manager as its listener along with the catalogue. The provider
 * reports results through the listener's On* methods, which re-raise them as C# events for game
 * code.
 */
using UnityEngine;

namespace Gravity
{
	/// <summary>
	/// None of these attributes has members, so only the attribute's type marks the field it is
	/// placed on.
	/// </summary>
	public class RotationAttribute : PropertyAttribute
	{
	}

	public class EnumFlagAttribute : PropertyAttribute
	{
	}

	public class TagAttribute : PropertyAttribute
	{
	}

	public class SortingLayerAttribute : PropertyAttribute
	{
	}

	public class WeaponAttributeNameAttribute : PropertyAttribute
	{
	}

	public class IgnoreInspectorAttribute : PropertyAttribute
	{

	}

}

namespace Gravity
{
	namespace Platform
	{
		using UnityEngine;
		using Gravity.Platform.Android;
		using UnityEngine.SceneManagement;
		using System.Collections.Generic;
		using System.Linq;
        using Gravity.ShootArrow;

        public class ProductDataCollection
		{
			private Dictionary<string, ProductData> products;

            public Dictionary<string, ProductData> Products
            {
                get { return products; }
            }

			
            public ProductDataCollection()
			{
                products = new Dictionary<string, ProductData>();
			}

            public void AddProductData(ProductData data)
			{
				// Dictionary.Add throws an ArgumentException when two products share a productID,
				// and throws on a null productID.
				products.Add(data.productID, data);
			}

            public ProductData GetProductDataByProductID(string productID)
			{
				ProductData result;
				// On a miss this logs a warning and returns null, so callers must check the
				// result.
				if (!products.TryGetValue(productID, out result))
				{
					Debug.LogWarningFormat("Invalid product ID {0}", productID);
				}
				return result;
			}

			public ProductData GetProductDataByIOSProductID(string productIOSID)
			{
                // Scans every value linearly; if several products share an Apple ID, the first one
                // in dictionary enumeration order wins.
                ProductData result = (from x in products.Values where x.appleAppStoreID == productIOSID select x).FirstOrDefault();
				if (result == null)
				{
					Debug.LogWarningFormat("Invalid product ID {0}", productIOSID);
				}
				return result;
			}


		}

		public class ServiceProviderManager : MonoBehaviour, IServiceProviderListener
		{
            public event System.Action<PurchaseArgs> PurchaseSucceeded;
            public event System.Action<PurchaseArgs, string> PurchaseFailed;
            public event System.Action<PurchaseArgs> RestoreProductItem;
			public event System.Action StoreInitCompleted;
			public event System.Action<bool> StartRecordComplete;
			public event System.Action<bool> StopRecordComplete;
			public event System.Action<bool> OnGameExitComplete;
			public event System.Action OnShowGameExitComplete;

			private IServiceProvider currentSP;
			private ProductDataCollection products;
			/// <summary>
			/// Set in Awake and cleared in OnDisable; the Instance getter refills it lazily.
			/// </summary>
			private static ServiceProviderManager instance;

            public  IServiceProvider CurrentSP
            {
                get
                {
					return currentSP;
                }
            }

			public ProductDataCollection Products
			{
				get
				{
					return products;
				}
			}

			#region singleton

			public static ServiceProviderManager Instance
			{
				get
				{
					// Unity's bool conversion treats a destroyed object as false. The scene search
					// covers the time before Awake or after OnDisable, and the getter still
					// returns null after logging if nothing is found.
					if (!instance)
					{
						instance = FindObjectOfType (typeof(ServiceProviderManager)) as ServiceProviderManager;
						
						if (!instance) {
							Debug.Log ("Can not find PlatformManager instance");
						}
					}
					
					return instance;
				}
			}

			#endregion

			void OnDisable()
			{
				// Clearing here makes the next Instance access search the scene again, and that
				// search skips inactive objects.
				instance = null;
			}

			void Awake()
			{
				// Assigned without a check, so a second manager's Awake replaces the first one as
				// the instance.
				instance = this;
                products = new ProductDataCollection();
				currentSP = CreateServiceProvider();
				
			}

			private IServiceProvider CreateServiceProvider()
			{

				return WBServiceProvider.Instance;

			}

			public void Init()
			{
				// Must run after Awake, which sets currentSP and products; before that this call
				// throws a NullReferenceException.
				currentSP.Setup(this, products);
			}

			public void OnInitialized()
			{
				if (StoreInitCompleted != null)
				{
					StoreInitCompleted();
				}
			}

			public void Purchase(PurchaseArgs product)
			{
                // When the provider is not ready, the failure goes out through the same
                // PurchaseFailed event with a localized message. Subscribers therefore handle
                // store-not-ready and provider failures in one place.
                if (!currentSP.IsReady)
                {
                    var message = Localization.Instance.Get(TranslationID.Store_NotReady);
                    Debug.Log(message);
                    OnPurchaseFailed(product, message);
                    return;
                }

				currentSP.Purchase(product);
			}

            public void RestorePurchases()
			{
				currentSP.RestorePurchases();
			}
		
		    public void RateGame()
			{
				currentSP.RateGame();
			}

            public void ShowForum()
            {
                currentSP.ShowForum();
            }

			public void StartRecord()
			{
				currentSP.StartRecord();
			}

			public void StopRecording()
			{
				currentSP.StopRecording();
			}

			public string GetLocalizedPriceString(string productID)
			{
				return currentSP.GetLocalizedPriceString(productID);
			}

            public void ExitGame()
            {
                currentSP.ExitGame();
            }

		    /// <summary>
		    /// The provider calls this and the other On* callbacks; each one raises its event only
		    /// when it has subscribers.
		    /// </summary>
		    public  void OnPurchaseFailed(PurchaseArgs product, string error)
			{
                if (PurchaseFailed != null)
                {
                    PurchaseFailed(product, error);
                }
			}

            public void OnPurchaseSucceeded(PurchaseArgs product)
			{
                if (PurchaseSucceeded != null)
                {
                    PurchaseSucceeded(product);
                }
			}

            public void OnRestoreProductItem(PurchaseArgs product)
			{
                if (RestoreProductItem != null)
                {
                    RestoreProductItem(product);
                }
			}

			public void OnStartRecord(bool success)
			{
				if (StartRecordComplete != null)
				{
					StartRecordComplete(success);
				}
			}
			public void OnStopRecord(bool success)
			{
				if (StopRecordComplete != null)
				{
					StopRecordComplete(success);
				}
			}

			public void OnGameExit(bool isExit)
			{
				if(OnGameExitComplete != null)
				{
					OnGameExitComplete(isExit);
				}
			}

			public void OnShowGameExit()
			{
				if(OnShowGameExitComplete != null)
				{
					OnShowGameExitComplete();
				}
			}

		}
	}
}
