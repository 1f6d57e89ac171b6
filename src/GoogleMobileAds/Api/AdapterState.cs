/*
 * Whether an ad adapter is ready; NotReady is the zero default.
 */
namespace GoogleMobileAds.Api
{
    public enum AdapterState
    {
        NotReady,
        Ready,
    }
}
