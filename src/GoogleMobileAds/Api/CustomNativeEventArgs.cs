/*
 * Event data that carries a custom native template ad to handlers.
 */
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Api
{
    public class CustomNativeEventArgs : System.EventArgs
    {
        public CustomNativeTemplateAd nativeAd { get; set; }
    }
}
