/*
 * Exposes a custom native template ad: its template ID, text and image-byte assets looked up by
 * name, the list of asset names, and click and impression reporting.
 */
using System.Collections.Generic;

namespace GoogleMobileAds.Common
{
    public interface ICustomNativeTemplateClient
    {

        string GetTemplateId();
  
        byte[] GetImageByteArray(string key);
  
        List<string> GetAvailableAssetNames();
  
        string GetText(string key);
  
        void PerformClick(string assetName);
  
        void RecordImpression();
    }
}
