/*
 * A lazily created singleton that forwards ad availability checks and show requests to one current
 * provider from a list. For a shown ad it keeps the caller's callback, and after every provider
 * close it moves on to the next provider. Show opens a loading panel for rewarded videos. The
 * close handler passes the result to the stored callback once, closes that panel and restores
 * audio.
 */
using System;
using System.Collections.Generic;

using Gravity.ShootArrow;

using UnityEngine;

/// <summary>
/// 广告管理器，统一管理广告出现
/// </summary>
public class AdvertisementManager
{
	#region app相关广告
	public bool enableDebug;
	public static AdvertisementManager Instance { get { return Nested.instance; } }
	private List<IAdProvider> providerList;
	private IAdProvider currentProvider;
	private int currentProviderIndex;

	public bool IsReady { get { return currentProvider.IsReady; } }
	public enum AdProviderType
	{
		YoMob = 0,
	}

	public AdProviderType CurrentProviderType
	{
		get
		{
			// The index doubles as the enum value, so the provider order in the list must match
			// AdProviderType.
			return (AdProviderType)currentProviderIndex;
		}
	}

	/// <summary>
	/// The empty static constructor keeps the instance from being built before Instance is first
	/// read.
	/// </summary>
	private class Nested
	{
		static Nested()
		{ }
		internal static readonly AdvertisementManager instance = new AdvertisementManager();
	}

	private AdvertisementManager()
	{
		providerList = new List<IAdProvider>();

		var provider = new CalriTorProvider();
		provider.CloseEvent += OnCloseEvent;

		providerList.Add(provider);

		currentProviderIndex = 0;
		currentProvider = providerList[currentProviderIndex];


		if (enableDebug)
		{
			Debug.LogFormat("Current provider {0}", CurrentProviderType);
		}
	}

	// 其他狀態可能進來, 切下個ID
	private void OnCloseEvent(AdsResult result)
	{
		// The callback is cleared after one use, so a later close event does not reach the same
		// caller again.
		if (callback != null)
		{
			callback(result);
			callback = null;
			MessageBoxManager.Instance.Close("LoadingViewModelPanel", true);

			GameAudioManager.Instance.ADOpenAllAudio ();
		}

		ChooseNextProvider();
	}

	private void ChooseNextProvider()
	{
		// With one provider the modulo keeps the index at 0, for example (0 + 1) % 1 = 0.
		currentProviderIndex = (++currentProviderIndex) % providerList.Count;
		currentProvider = providerList[currentProviderIndex];

		if (enableDebug)
		{
			Debug.LogFormat("Current provider {0}", CurrentProviderType);
		}
	}

	public bool IsRewardVideoAvailable(string adGroupID, AdsType adType)
	{
		return currentProvider.IsRewardVideoAvailable(adGroupID, adType);
	}

	private System.Action<AdsResult> callback;
	public void Show(string adSceneID, AdsType adType, System.Action<AdsResult> callback)
	{

		NetworkReachability mode = Application.internetReachability;

		if (mode == NetworkReachability.NotReachable)
		{
			Utils.SafeInvoke(callback, AdsResult.NetworkNotReachable);
			return;
		}

		if (!currentProvider.IsReady)
		{ // no video ad available, fail fast
			Utils.SafeInvoke(callback, AdsResult.NotReady);
			return;
		}

		if (adType == AdsType.RewardedVideo)
		{
			MessageBoxManager.Instance.Open("LoadingViewModelPanel");
		}

		// The callback is stored only after both checks pass; early failures call the given
		// callback directly and leave any earlier stored callback in place.
		this.callback = callback;
		currentProvider.Show(adSceneID, adType);
	}

	public void ShowImmediately(string adSceneID, AdsType adType)
	{
		NetworkReachability mode = Application.internetReachability;

		if (mode == NetworkReachability.NotReachable)
		{
			return;
		}

		if (!currentProvider.IsReady)
		{ // no video ad available, fail fast
			return;
		}

		currentProvider.ShowImmediately(adSceneID, adType);
	}

	public void CloseImmediately(string adSceneID)
	{
		currentProvider.CloseImmediately(adSceneID);
	}
	#endregion



}
