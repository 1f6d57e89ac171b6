/*
 * Contract for an ad backend: readiness, showing or closing ads by group and type, checking
 * rewarded video availability, and a close event that reports an AdsResult.
 */
using System;
using UnityEngine;

public enum AdsResult
{
    Finished,
    Skipped,
    Failed,
    NotReady,
    NetworkNotReachable,
}

public interface IAdProvider
{
    bool IsReady { get; }

    event Action<AdsResult> CloseEvent;

    void Show(string adGroupID, AdsType adsType);

    void ShowImmediately(string adGroupID, AdsType adsType);

    void CloseImmediately(string adSceneID);

    bool IsRewardVideoAvailable(string adGroupID, AdsType adsType);
}

public enum AdsType
{
    None,
    InterstitialAds,
    RewardedVideo,
    BannerAds,
    NativeAd,
}
