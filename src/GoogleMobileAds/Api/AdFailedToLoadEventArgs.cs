using System;
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    // Event fired when an ad has failed to load.
    public class AdFailedToLoadEventArgs : EventArgs
    {
        /// <summary>
        /// Text describing why the ad failed to load.
        /// </summary>
        public string Message {get; set;}
    }
}
