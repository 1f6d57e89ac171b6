using System;

namespace GoogleMobileAds.Common
{
using GoogleMobileAds.Api;

    // Internal interface for AdLoader objects, which can be used to load ads.
    public interface IAdLoaderClient
    {
        // Event fired when the AdLoader fails to receive an ad.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Event fired when a Native Customtemplate ad is received.
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        // Send a request to load an ad from ad ids configured.
        void LoadAd(AdRequest request);
    }
}
