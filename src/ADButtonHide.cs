/*
 * When the object is enabled, each group of objects is shown or hidden depending on whether the ad
 * its ID names can currently be played.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using Gravity.ShootArrow;

public class ADButtonHide : MonoBehaviour
{
	void OnEnable()
	{
		foreach (var item in hideList)
		{
			bool isEnabled = false;
			// IDs found in the data set are checked by their Android ID and ad type; unknown IDs
			// are checked directly as rewarded videos.
			var adItem = GameDataSet.Instance.GetAdvertisementItemData(item.ID);

			if (adItem == null)
			{
				isEnabled = AdvertisementManager.Instance.IsRewardVideoAvailable(item.ID, AdsType.RewardedVideo);
			}
			else
			{
				isEnabled = AdvertisementManager.Instance.IsRewardVideoAvailable(adItem.AndroidID, adItem.ItemAdsType);
			}

			item.SetEnable(isEnabled);
		}
	}

	[System.Serializable]
	public class HideItem
	{
		public string ID;
		public List<GameObject> hideList;

		public void SetEnable(bool enable)
		{
			foreach (var item in hideList)
			{
				item.gameObject.SetActive(enable);
			}
		}
	}

	public List<HideItem> hideList;
}
