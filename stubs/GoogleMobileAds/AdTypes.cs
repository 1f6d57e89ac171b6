// Stand-in for the three GoogleMobileAds.Api types that src's vendored IAdLoaderClient names:
// an ad request and the arguments of its two events. Nothing loads ads here.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
    }

    public class CustomNativeEventArgs : EventArgs
    {
    }
}
