/*
 * Tests the ad flow. WBServiceProvider.ReadyAd marks an ad id as ready with the ending it will
 * have, AdvertisementManager.Show or Utils.OpenAd requests it, and each request reports one
 * AdsResult to its callback. A ready rewarded video opens the loading panel until it ends and
 * unmutes sound afterwards. Offline, unknown or null ids are refused at once and never open the
 * panel. ADButtonHide shows objects only while their ad is ready.
 */
using System.Collections.Generic;
using Gravity.Platform.Android;
using UnityEngine;
using Xunit;

public class AdvertisementManagerTests
{
    const string Panel = "LoadingViewModelPanel";

    [Fact]
    public void ARewardedVideoShowsTheLoadingPanelAndCallsBackOnceWithHowItEnded()
    {
        UiScene.FreshPrefs();
        var boxes = UiScene.Boxes(Panel);
        UiScene.Add<LoadingViewModel>();
        var audio = UiScene.Audio(1f, "Hit");
        // One engine step first, so the scene just built has run before any ad is requested.
        Engine.Step(0.02f);
        var results = new List<AdsResult>();

        foreach (var end in new[] { AdEnd.Watched, AdEnd.Skipped, AdEnd.Failed })
        {
            // Everything is muted before each show, so the check below shows that the ad's end
            // restores sound, however it ended.
            audio.ADMuteAllAudio();
            WBServiceProvider.Instance.ReadyAd("rv", end);
            // results.Add is the callback, and the final assertion needs exactly one entry per
            // show, in request order.
            AdvertisementManager.Instance.Show("rv", AdsType.RewardedVideo, results.Add);
            Assert.True(boxes.IsOpen(Panel));
            // 0.1 s of play lets the readied ad reach its ending, and the panel must be closed
            // again by then.
            TestScene.Run(0.1f);
            Assert.False(boxes.IsOpen(Panel));
            Assert.False(audio.Sound("Hit").mute);
        }
        // Watched is reported as Finished, while Skipped and Failed keep their names.
        Assert.Equal(new[] { AdsResult.Finished, AdsResult.Skipped, AdsResult.Failed }, results);
    }

    [Fact]
    public void OpenAdShowsTheAdOfItsCategorysItem()
    {
        Engine.Reset();
        UiScene.Boxes(Panel);
        UiScene.Audio(1f);
        Engine.Step(0.02f);
        var results = new List<AdsResult>();
        WBServiceProvider.Instance.ReadyAd("rv_unlock_skin", AdEnd.Watched);

        // UnlockSkinRV leads to the id rv_unlock_skin, which is readied above; CountDownRV's ad is
        // never readied, so it reports NotReady.
        Utils.OpenAd(Gravity.ShootArrow.AdCategory.UnlockSkinRV, results.Add);
        Utils.OpenAd(Gravity.ShootArrow.AdCategory.CountDownRV, results.Add);
        TestScene.Run(0.1f);
        // NotReady comes first although it was requested second, because a refusal is reported
        // during the call while the watched ad reports only after the run.
        Assert.Equal(new[] { AdsResult.NotReady, AdsResult.Finished }, results);
    }

    [Fact]
    public void FailsAtOnceOfflineOrWhenTheAdIsNotReady()
    {
        Engine.Reset();
        var boxes = UiScene.Boxes(Panel);
        UiScene.Audio(1f);
        Engine.Step(0.02f);
        var results = new List<AdsResult>();
        WBServiceProvider.Instance.ReadyAd("rv", AdEnd.Watched);

        // Being offline outweighs readiness: rv is ready, yet it reports NetworkNotReachable.
        Application.internetReachability = NetworkReachability.NotReachable;
        AdvertisementManager.Instance.Show("rv", AdsType.RewardedVideo, results.Add);
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        AdvertisementManager.Instance.Show("other", AdsType.RewardedVideo, results.Add);
        // A null id is handled like an unknown one and reports NotReady rather than throwing.
        AdvertisementManager.Instance.Show(null, AdsType.RewardedVideo, results.Add);
        TestScene.Run(0.1f);
        // None of the three refused requests opened the loading panel.
        Assert.False(boxes.IsOpen(Panel));
        Assert.Equal(new[] { AdsResult.NetworkNotReachable, AdsResult.NotReady, AdsResult.NotReady }, results);
    }

    [Fact]
    public void ShowImmediatelyOpensTheAdWhenOnlineAndCloseImmediatelyClosesIt()
    {
        Engine.Reset();
        WBServiceProvider.Instance.ReadyAd("banner", AdEnd.Watched);
        var ads = AdvertisementManager.Instance;
        // currentProvider is a private field, so it is read by reflection; the cast throws if it
        // holds another provider type.
        var provider = (CalriTorProvider)typeof(AdvertisementManager).GetField("currentProvider", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(ads);

        Application.internetReachability = NetworkReachability.NotReachable;
        // Offline, ShowImmediately logs nothing at all, so no OpenAds line appears.
        Assert.Equal("", TestScene.Logged(() => ads.ShowImmediately("banner", AdsType.BannerAds)));
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        var log = TestScene.Logged(() =>
        {
            ads.ShowImmediately("banner", AdsType.BannerAds);
            provider.CloseImmediately("banner", AdsType.BannerAds);
        });
        Assert.Contains("OpenAds banner BannerAds", log);
        Assert.Contains("CloseAds banner BannerAds", log);
    }

    [Fact]
    public void ADButtonHideShowsItsObjectsOnlyWhileTheirAdIsReady()
    {
        Engine.Reset();
        WBServiceProvider.Instance.ReadyAd("rv_unlock_skin", AdEnd.Watched);
        WBServiceProvider.Instance.ReadyAd("rv_free", AdEnd.Watched);
        GameObject skin = new GameObject("Skin"), free = new GameObject("Free"), revive = new GameObject("Revive");
        // Each HideItem names its ad by category (UnlockSkinRV) or by raw id (rv_free), and its
        // objects stay active only while that ad is ready; ResurgenceRV's ad is not ready yet.
        var buttons = TestScene.Build("Buttons", go => go.AddComponent<ADButtonHide>().hideList = new List<ADButtonHide.HideItem>
        {
            new ADButtonHide.HideItem { ID = "UnlockSkinRV", hideList = new List<GameObject> { skin } },
            new ADButtonHide.HideItem { ID = "rv_free", hideList = new List<GameObject> { free } },
            new ADButtonHide.HideItem { ID = "ResurgenceRV", hideList = new List<GameObject> { revive } },
        });
        Assert.True(skin.activeSelf && free.activeSelf);
        Assert.False(revive.activeSelf);

        WBServiceProvider.Instance.ReadyAd("rv_resurgence", AdEnd.Watched);
        // Readiness is checked again when the object turns active, so switching it off and on
        // picks up the newly readied rv_resurgence.
        buttons.SetActive(false);
        buttons.SetActive(true);
        Assert.True(revive.activeSelf);
    }
}
