namespace GoogleMobileAds.Common
{
    using System.Collections.Generic;

    /// <summary>
    /// Custom native template client interface.
    /// </summary>
    public interface ICustomNativeTemplateClient
    {
        /// <summary>
        /// Gets the template identifier for this client.
        /// </summary>
        /// <returns>The template identifier.</returns>
        string GetTemplateId();

        /// <summary>
        /// Gets the image byte array for the provided key.
        /// </summary>
        /// <returns>The image byte array.</returns>
        /// <param name="key">Key.</param>        
        byte[] GetImageByteArray(string key);

        /// <summary>
        /// Gets the available asset names.
        /// </summary>
        /// <returns>The available asset names.</returns>
        List<string> GetAvailableAssetNames();

        /// <summary>
        /// Gets the asset text for the provided asset name.
        /// </summary>
        /// <returns>The text.</returns>
        /// <param name="key">Key.</param>        
        string GetText(string key);

        /// <summary>
        /// Performs the click.
        /// </summary>
        /// <param name="assetName">Asset name.</param>
        void PerformClick(string assetName);

        /// <summary>
        /// Records the impression.
        /// </summary>
        void RecordImpression();
    }
}
