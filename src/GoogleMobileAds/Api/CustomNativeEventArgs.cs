using System;
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    // Event fired when a Custom Native Template ad is received.
    public class CustomNativeEventArgs : EventArgs
    {
        /// <summary>
        /// The custom native template ad that was received.
        /// </summary>
        public CustomNativeTemplateAd nativeAd { get; set; }
    }
}
