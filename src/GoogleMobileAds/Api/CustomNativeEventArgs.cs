/*
 * Carries the custom native template ad delivered by an ad event.
 */
using System;

namespace GoogleMobileAds.Api
{
    // Event arguments past along when a CustomNativeTemplateAd is received.
    public class CustomNativeEventArgs : EventArgs
    {
        public CustomNativeTemplateAd nativeAd { get; set; }
    }
}
