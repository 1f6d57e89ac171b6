using System;
using DG.Tweening;
using Gravity.ShootArrow;
using UnityEngine;

/// <summary>
/// Small helpers shared by the game scripts.
/// </summary>
public static class Utils
{
    /// <summary>
    /// Calls cb once, seconds from now (scaled game time). Killing the returned sequence first
    /// cancels the call.
    /// </summary>
    public static Sequence DelayCallBack(TweenCallback cb, float seconds)
    {
        return DOTween.Sequence().AppendInterval(seconds).AppendCallback(cb);
    }

    /// <summary>
    /// A random value in [0, 1).
    /// </summary>
    public static float Random01()
    {
        return UnityEngine.Random.Range(0f, 1f) % 1f;
    }

    public static void SafeInvoke<T>(Action<T> action, T value)
    {
        if (action != null)
        {
            action(value);
        }
    }

    /// <summary>
    /// Vibrates the phone unless the player turned vibration off in the settings (on until the
    /// settings are first saved).
    /// </summary>
    public static void Vibrate()
    {
        if (PlayerPrefs.HasKey(GameSettingViewModel.VibrationSwitchString)
            && !GameSettingViewModel.PlayerPrefsGetBool(GameSettingViewModel.VibrationSwitchString))
        {
            return;
        }
        Handheld.Vibrate();
    }

    /// <summary>
    /// Destroys every child of parent (at the end of the frame, as Destroy does).
    /// </summary>
    public static void ClearChildren(Transform parent)
    {
        for (int i = parent.childCount - 1; i >= 0; i--)
        {
            UnityEngine.Object.Destroy(parent.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// Shows the ad of that category through AdvertisementManager; callback gets the result
    /// (NotReady at once when no ad has that category).
    /// </summary>
    public static void OpenAd(AdCategory category, Action<AdsResult> callback)
    {
        var item = GameDataSet.Instance.GetAdvertisementItemData(category);
        if (item == null)
        {
            SafeInvoke(callback, AdsResult.NotReady);
            return;
        }
        AdvertisementManager.Instance.Show(item.AndroidID, item.ItemAdsType, callback);
    }

    public static bool NetworkLinkState()
    {
        return Application.internetReachability != NetworkReachability.NotReachable;
    }
}
