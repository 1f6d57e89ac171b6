/*
 * An ad provider that forwards checks, opens and closes to the Android service provider and turns
 * its callbacks into AdsResult values raised through CloseEvent. A rewarded-video Show records the
 * scene ID with state Ask. An open result of success moves that state to Success, and SendReward
 * then raises Finished; a closed or other result raises Skipped or Failed instead. Each path
 * clears the pending ID and state before raising, so later callbacks for the same ad raise
 * nothing. The coin callback raises Finished or Failed without looking at the pending record.
 */
using System;

using DG.Tweening;

using UnityEngine;

public class CalriTorProvider : IAdProvider
{
	private bool enableDebug = false;

	/// <summary>
	/// Values run from Loading = 1 to Closed = 9, then the open results 0 and 1, and CloseSound =
	/// -1; they are compared as ints with the service's status and result fields.
	/// </summary>
	private enum ADItemStatus
	{
		ADItemStaus_Loading = 1,
		ADItemStaus_LoadUnknow,
		ADItemStaus_LoadSuccess,
		ADItemStaus_LoadFail,

		ADItemStaus_PreOpening,
		ADItemStaus_Opening,
		ADItemStaus_Opened,
		ADItemStaus_Closing,
		ADItemStaus_Closed,

		ADOpenResult_Success = 0,
		ADOpenResult_Fail = 1,

		ADItemStaus_CloseSound = -1
	};

	private enum AdsState
	{
		None = -2,
		Ask = -1,
		Success = 0,
		Failed = 1,
		Cancel = 2,
	}

	/// <summary>
	/// Always true; availability per ad is checked in Show and IsRewardVideoAvailable instead.
	/// </summary>
	public bool IsReady
	{
		get { return true; }
	}

	public CalriTorProvider()
	{
		if (enableDebug)
		{
			UnityEngine.Debug.Log("==> CalriTorProvider");
		}

		serviceProvider = Gravity.Platform.Android.WBServiceProvider.Instance;

		serviceProvider.AdsStatusChangeEvent += OnAdsStatusChangeEvent;
		serviceProvider.RequestAdsAddGameCoinEvent += OnRequestAdsAddGameCoinEvent;
		serviceProvider.AdsOpenResultEvent += OnAdsOpenResultEvent;
	}

	// 開始廣告 > 確認廣告存在 > 看完 > (回來) > 跑動畫要至少1秒 > (回來) > 跑通知結果(成功、失敗、取消) > 看結果
	public void Show(string adSceneID, AdsType adsType)
	{
		// Empty scene IDs, and ads the service reports as not ready, raise NotReady through
		// CloseEvent without opening anything.
		if (string.IsNullOrEmpty(adSceneID))
		{
			CloseEvent(AdsResult.NotReady);
			return;
		}

		bool isReady = serviceProvider.CheckAdIsReady(adSceneID, adsType);
		if (enableDebug) { UnityEngine.Debug.LogFormat("serviceProvider.CheckAdIsReady = {0}, {1}", adSceneID, isReady); }

		if (!isReady)
		{
			CloseEvent(AdsResult.NotReady);
			return;
		}
		// 收記錄
		if (adsType == AdsType.RewardedVideo)
		{
			// Only rewarded videos are tracked, so for other ad types the open-result and status
			// callbacks raise nothing.
			pendingRewardADOpenState = AdsState.Ask;
			pendingRewardADSceneID = adSceneID;
		}
		serviceProvider.OpenAds(adSceneID, adsType);
	}

	public void ShowImmediately(string adSceneID, AdsType adsType)
	{
		serviceProvider.OpenAds(adSceneID, adsType);
	}

	public void CloseImmediately(string adSceneID, AdsType adsType)
	{
		serviceProvider.CloseAds(adSceneID, adsType);
	}

	public void CloseImmediately(string adSceneID)
	{
	}

	public bool IsRewardVideoAvailable(string adSceneID, AdsType adsType)
	{
		return serviceProvider.CheckAdIsReady(adSceneID, adsType);
	}

	public event Action<AdsResult> CloseEvent;

	private string pendingRewardADSceneID;
	private AdsState pendingRewardADOpenState;

	private void SendReward()
	{
		// Success is required, so the status callback raises nothing until an open result of
		// success has set it; the fields are reset before raising, so this fires once.
		if (pendingRewardADOpenState == AdsState.Success && !string.IsNullOrEmpty(pendingRewardADSceneID))
		{
			pendingRewardADSceneID = string.Empty;
			pendingRewardADOpenState = AdsState.None;

			CloseEvent(AdsResult.Finished);
		}
	}

	#region 事件

	/// <summary>
	/// 廣告開啟關閉結果 > 跑動畫要至少1秒
	/// </summary>
	/// <param name="result"></param>
	private void OnAdsOpenResultEvent(Gravity.Platform.Android.AdsOpenResult result)
	{
		if (enableDebug) { UnityEngine.Debug.LogFormat("OnAdsOpenResultEvent result = {0}, status = {1}", result.result, result.status); }

		if (result.result == (int)ADItemStatus.ADOpenResult_Success)
		{
			if (enableDebug) { UnityEngine.Debug.LogFormat("pendingRewardADOpenState = {0}, pendingRewardADSceneID = {1}", pendingRewardADOpenState, pendingRewardADSceneID); }
			// 廣告看完了
			if (pendingRewardADOpenState == AdsState.Ask && !string.IsNullOrEmpty(pendingRewardADSceneID))
			{
				pendingRewardADOpenState = AdsState.Success;
				SendReward();
			}
		}
		else
		{
			// A result equal to Closed (9) is treated as the ad being skipped.
			if (result.result == (int)CalriTorProvider.ADItemStatus.ADItemStaus_Closed)
			{
				// skip 廣告被跳過
				if (pendingRewardADOpenState == AdsState.Ask && !string.IsNullOrEmpty(pendingRewardADSceneID))
				{
					pendingRewardADSceneID = string.Empty;
					pendingRewardADOpenState = AdsState.None;

					CloseEvent(AdsResult.Skipped);
				}
			}
			else
			{
				if (pendingRewardADOpenState == AdsState.Ask && !string.IsNullOrEmpty(pendingRewardADSceneID))
				{
					pendingRewardADSceneID = string.Empty;
					pendingRewardADOpenState = AdsState.None;

					CloseEvent(AdsResult.Failed);
				}
			}
		}
	}


	/// <summary>
	/// 廣告關閉事件
	/// </summary>
	/// <param name="result"></param>
	private void OnAdsStatusChangeEvent(Gravity.Platform.Android.AdsStatusChanged result)
	{
		// Only status Closed (9) acts here, and it raises Finished only if a pending rewarded ad
		// has already reached Success.
		if (result.status == (int)ADItemStatus.ADItemStaus_Closed)
		{
			if (enableDebug) { UnityEngine.Debug.LogFormat("pendingRewardADOpenState = {0}, pendingRewardADSceneID = {1}", pendingRewardADOpenState, pendingRewardADSceneID); }
			SendReward();
		}
	}

	/// <summary>
	/// 看完廣告得到廣告幣 > 跑廣告動畫 > 跑動畫要至少1秒
	/// </summary>
	/// <param name="result"></param>
	private void OnRequestAdsAddGameCoinEvent(Gravity.Platform.Android.RequestAdsAddGameCoinResult result)
	{
		// Result 0 counts as success; any other value raises Failed.
		if (result.result == (int)ADItemStatus.ADOpenResult_Success)
		{
			CloseEvent(AdsResult.Finished);
		}
		else
		{
			CloseEvent(AdsResult.Failed);
		}
	}
	#endregion

	private Gravity.Platform.Android.WBServiceProvider serviceProvider;

}
