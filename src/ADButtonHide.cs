using System;
using System.Collections.Generic;

using UnityEngine;
using Gravity.ShootArrow;

public class ADButtonHide : MonoBehaviour
{
	/// <summary>
	/// Runs on every enable, so visibility is rechecked each time the object is shown. An ID with
	/// no ad item data is itself queried as a rewarded video.
	/// </summary>
	void OnEnable()
	{
		foreach (var item in hideList)
		{
			bool isEnble = false;
			var adItem = GameDataSet.Instance.GetAdvertisementItemData(item.ID);

			if (adItem == null)
			{
				isEnble = AdvertisementManager.Instance.IsRewardVideoAvailable(item.ID, AdsType.RewardedVideo);
			}
			else
			{
				isEnble = AdvertisementManager.Instance.IsRewardVideoAvailable(adItem.AndroidID, adItem.ItemAdsType);
			}

			item.SetEnable(isEnble);
		}
	}

	[System.Serializable]
	public class HideItem
	{
		public string ID;
		public List<GameObject> hideList;

		public void SetEnable(bool enbale)
		{
			foreach (var item in hideList)
			{
				item.gameObject.SetActive(enbale);
			}
		}
	}

	public List<HideItem> hideList;
}
