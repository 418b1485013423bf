// Stand-in for the ad plug-in's AdSize (Google Mobile Ads), which can't be had.
namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }
}
