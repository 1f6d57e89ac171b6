/*
 * Declares one IronSource mediation call that passes a boolean consent value.
 */
namespace GoogleMobileAds.Common.Mediation.IronSource
{
    public interface IIronSourceClient
    {
        void SetConsent(bool consent);
    }
}
