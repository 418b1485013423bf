// Stand-in for the ad plug-in's AdFailedToLoadEventArgs (Google Mobile Ads), which can't be had.
using System;

namespace GoogleMobileAds.Api
{
    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }
}
