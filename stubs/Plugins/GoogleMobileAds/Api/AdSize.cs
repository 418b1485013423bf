// Stand-in for the ad plug-in's AdSize (Google Mobile Ads), which can't be had.
namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize(0, 0);

        public int Width { get; private set; }
        public int Height { get; private set; }

        public AdSize(int iWidth, int iHeight)
        {
            Width = iWidth;
            Height = iHeight;
        }
    }
}
