// Stand-in for the ad plug-in's platform client (Google Mobile Ads), whose ad service is not
// rebuilt: no network; LoadAd raises OnAdLoaded, and what is shown is reported to the player.
using System;
using GoogleMobileAds.Api;
using UnityEngine;

namespace GoogleMobileAds.Common
{
    public class AdClientStandIn : IBannerClient, IInterstitialClient
    {
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        private string m_sAdUnitId;
        private bool m_bLoaded;
        private bool m_bBannerShown;

        public void CreateBannerView(string sAdUnitId, AdSize adSize, AdPosition position) { m_sAdUnitId = sAdUnitId; }
        public void CreateBannerView(string sAdUnitId, AdSize adSize, int x, int y) { m_sAdUnitId = sAdUnitId; }
        public void CreateInterstitialAd(string sAdUnitId) { m_sAdUnitId = sAdUnitId; }

        public void LoadAd(AdRequest request)
        {
            // LoadAd always succeeds at once and raises OnAdLoaded before it returns. The real
            // plug-in loads over the network and reports the result later, so OnAdFailedToLoad
            // never fires here.
            m_bLoaded = true;
            if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty);
        }

        public void ShowBannerView()
        {
            if (!m_bBannerShown) Engine.Report("banner ad shown: " + m_sAdUnitId);
            m_bBannerShown = true;
        }

        public void HideBannerView()
        {
            if (m_bBannerShown) Engine.Report("banner ad hidden");
            m_bBannerShown = false;
        }

        public void DestroyBannerView() { HideBannerView(); }

        public bool IsLoaded() { return m_bLoaded; }

        public void ShowInterstitial()
        {
            if (m_bLoaded) Engine.Report("interstitial ad shown: " + m_sAdUnitId);
            m_bLoaded = false;
        }

        public void DestroyInterstitial() { m_bLoaded = false; }
    }
}
