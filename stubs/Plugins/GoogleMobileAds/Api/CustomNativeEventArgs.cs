// Stand-in for the ad plug-in's CustomNativeEventArgs (Google Mobile Ads), which can't be had.
using System;

namespace GoogleMobileAds.Api
{
    public class CustomNativeEventArgs : EventArgs { }
}
