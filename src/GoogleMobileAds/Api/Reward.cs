using System;
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    // Event type (e.g. coins, hearts) and amount for ad rewards.
    public class Reward : EventArgs
    {
        public string Type { get; set; }
        /// <summary>
        /// The amount is a double, so rewards may be fractional.
        /// </summary>
        public double Amount { get; set; }
    }
}
