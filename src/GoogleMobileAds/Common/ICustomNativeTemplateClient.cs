using GoogleMobileAds.Api;
using System.Collections.Generic;


namespace GoogleMobileAds.Common
{
    // Represents an ad that has a custom native template.
    public interface ICustomNativeTemplateClient
    {
        /// <summary>
        /// Identifies which custom template this ad was built from.
        /// </summary>
        string GetTemplateId();

        // Retrieves an asset, expecting the subclass to convert it to an image.
        byte[] GetImageByteArray(string key);

        // Returns a list of the available asset names.
        List<string> GetAvailableAssetNames();

        /// <summary>
        /// Returns the text asset stored under key.
        /// </summary>
        string GetText(string key);

        // Registers where the tap of the ad will be detected.
        void PerformClick(string assetName);

        /// <summary>
        /// Reports that the ad was shown to the user.
        /// </summary>
        void RecordImpression();
    }
}
