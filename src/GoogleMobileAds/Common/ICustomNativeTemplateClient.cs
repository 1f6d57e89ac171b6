namespace GoogleMobileAds.Common
{
    using System.Collections.Generic;

    /// <summary>
    /// All lookups take a string key; the interface does not define the result for an unknown key.
    /// </summary>
    public interface ICustomNativeTemplateClient
    {
        // Returns the string ID of the underlying native custom template ad.
        string GetTemplateId();

        // Returns image resource for a given key.
        byte[] GetImageByteArray(string key);

        // Returns the available assets names.
        List<string> GetAvailableAssetNames();

        // Returns the text for a given key.
        string GetText(string key);

        // Informs the ad of the click event for a given key.
        void PerformClick(string assetName);

        // Informs the ad the ad was shown.
        void RecordImpression();
    }
}
