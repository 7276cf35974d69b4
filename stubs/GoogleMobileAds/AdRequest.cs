// Stands in for the mobile ads SDK (GoogleMobileAds.Api): the ad request, its size and the event
// arguments the SDK's callbacks carry.
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// One ad request with its extras, e.g. "npa" = "1" for non-personalized ads.
    /// </summary>
    public class AdRequest
    {
        readonly Dictionary<string, string> extras;

        AdRequest(Dictionary<string, string> extras)
        {
            this.extras = extras;
        }

        public class Builder
        {
            readonly Dictionary<string, string> extras = new Dictionary<string, string>();

            public Builder AddExtra(string key, string value)
            {
                extras[key] = value;
                return this;
            }

            public AdRequest Build()
            {
                return new AdRequest(new Dictionary<string, string>(extras));
            }
        }
    }

    /// <summary>
    /// A banner's size; SmartBanner spans the screen's width.
    /// </summary>
    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();

        AdSize()
        {
        }
    }

    /// <summary>
    /// What a watched reward video grants.
    /// </summary>
    public class Reward : EventArgs
    {
        public string Type { get; set; }
        public double Amount { get; set; }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
    }

    public class CustomNativeEventArgs : EventArgs
    {
    }
}
