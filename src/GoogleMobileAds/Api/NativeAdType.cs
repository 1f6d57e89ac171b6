namespace GoogleMobileAds.Api
{
    // Defines constants for specifying native ad types.
    public enum NativeAdType
    {
        // Custom native ad models.
        CustomTemplate
    }
}
