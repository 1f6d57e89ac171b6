/*
 * Declares one Unity Ads mediation call that passes a boolean GDPR consent value.
 */
namespace GoogleMobileAds.Common.Mediation.UnityAds
{
    public interface IUnityAdsClient
    {
        void SetGDPRConsentMetaData(bool consent);
    }
}
