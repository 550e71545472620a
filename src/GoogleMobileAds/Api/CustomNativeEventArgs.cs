/*
 * Carries the custom native template ad delivered with a native ad event.
 */
using System;

namespace GoogleMobileAds.Api
{
    public class CustomNativeEventArgs : EventArgs
    {
        public CustomNativeTemplateAd nativeAd { get; set; }
    }
}
