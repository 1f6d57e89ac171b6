/*
 * A test provider that treats every ad as ready and raises Finished for each Show after a delay of
 * three times a random value.
 */
using System;

using DG.Tweening;

using UnityEngine;

public class DummyProvider : IAdProvider
{
	public bool IsReady
	{
		get { return true; }
	}

	public void Show(string adSceneID, AdsType adsType)
	{

		Utils.DelayCallBack(() =>
		{
			if (Utils.Random01() < 0.5f)
			{
				CloseEvent(AdsResult.Finished);
			}
			else
			{
				CloseEvent(AdsResult.Finished);
			}
		}, Utils.Random01() * 3);
	}

	public void ShowImmediately(string adGroupID, AdsType adsType)
	{
	}


	public void CloseImmediately(string adSceneID)
	{

	}

	public bool IsRewardVideoAvailable(string adGroupID, AdsType adsType)
	{
		// Availability depends only on the network link state, not on the ID or the ad type.
		if (!Utils.NetworkLinkState())
		{
			return false;
		}
		return true;
	}

	public event Action<AdsResult> CloseEvent;
}
