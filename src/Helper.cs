/*
 * Gathers the calls the scenes share: loading scenes and showing objects, setting texts with the
 * selected font and right-to-left fixing, an in-place shuffle, loading pictures from resources,
 * and the ad calls. The font, its size and the right-to-left state come from UIFonts and
 * AndroidStringsReader, so InitFont must run before SetText for texts to get the right font. The
 * ad methods keep their clients and timing in static fields set by the Init calls; until those
 * run, the banner and interstitial calls do nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;
using ArabicSupport;

/// <summary>
/// What the scenes share: scene changes, texts and fonts, pictures, shuffling and the ads.
/// </summary>
public static class Helper
{
    private static System.Random m_Random = new System.Random();
    private static IBannerClient m_bannerClient;
    private static IInterstitialClient m_interstitialClient;
    private static bool m_bCOPPA;
    private static double m_dSecondsBetweenVideoAds;
    /// <summary>
    /// float.MinValue makes the first video pass the interval check whatever the interval.
    /// </summary>
    private static float m_fLastVideoAdTime = float.MinValue;

    public static void LoadScene(string sSceneName)
    {
        SceneManager.LoadScene(sSceneName);
    }

    public static void SetObjectVisible(GameObject go, bool bVisible)
    {
        go.SetActive(bVisible);
    }

    public static void SetText(Text text, string sText, bool bFixRTL = false, bool bSetFontSize = false)
    {
        text.font = UIFonts.FontSelected;
        if (bSetFontSize)
        {
            text.fontSize = UIFonts.FontSizeSelected;
        }
        // The text is reshaped by ArabicFixer only when the caller asks for it and the language is
        // right to left; otherwise it is set unchanged.
        text.text = (bFixRTL && AndroidStringsReader.IsRight2Left) ? ArabicFixer.Fix(sText) : sText;
    }

    /// <summary>
    /// Hidden objects too: their text is ready when they are shown.
    /// </summary>
    public static void SetChildText(GameObject go, string sText, bool bFixRTL = false, bool bSetFontSize = false)
    {
        SetText(go.GetComponentInChildren<Text>(true), sText, bFixRTL, bSetFontSize);
    }

    public static string GetChildText(GameObject go)
    {
        return go.GetComponentInChildren<Text>(true).text;
    }

    /// <summary>
    /// Right-to-left languages take the alternative font, the others the default one.
    /// </summary>
    public static void InitFont()
    {
        bool bAlternative = AndroidStringsReader.IsRight2Left;
        UIFonts.FontSelected = bAlternative ? UIFonts.FontAlternative : UIFonts.FontDefault;
        UIFonts.FontSizeSelected = bAlternative ? UIFonts.FontSizeAlternative : UIFonts.FontSizeDefault;
    }

    public static void Shuffle<T>(List<T> list)
    {
        // Fisher–Yates: from the end, each slot swaps with a random slot at or before it, so every
        // order is equally likely. For 3 items, i=2 picks j from 0 to 2, then i=1 picks from 0 to
        // 1. Empty and one-item lists stay as they are.
        for (int i = list.Count - 1; i > 0; i--)
        {
            int j = m_Random.Next(i + 1);
            T temp = list[i];
            list[i] = list[j];
            list[j] = temp;
        }
    }

    public static void LoadBackgroundImage(string sName, RawImage rawImage)
    {
        rawImage.texture = Resources.Load<Texture2D>(sName);
    }

    /// <summary>
    /// The image's bytes are kept as a TextAsset and decoded here into a texture.
    /// </summary>
    public static void LoadCompressedResourceImageToSprite(string sPath, Image image)
    {
        TextAsset taImage = Resources.Load<TextAsset>(sPath);
        // LoadImage replaces the 2 by 2 size with the decoded image's size, so the sprite rect
        // below covers the whole picture.
        Texture2D texture = new Texture2D(2, 2);
        texture.LoadImage(taImage.bytes);
        texture.name = taImage.name;
        // A pivot of 0.5, 0.5 centres the sprite on its rect.
        image.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
    }

    /// <summary>
    /// Works on a copy, because the caller destroys the texture right after.
    /// </summary>
    public static void SetTextureToImage(Texture2D texture, Image image)
    {
        Texture2D textureCopy = Object.Instantiate(texture);
        image.sprite = Sprite.Create(textureCopy, new Rect(0, 0, textureCopy.width, textureCopy.height), new Vector2(0.5f, 0.5f));
    }

    #region Ads
    public static void InitAdmobAds(string sBannerID, string sInterstitialID, bool bCOPPA)
    {
        // Kept for every later request, so reloaded interstitials carry the same child-directed
        // tag as the first banner.
        m_bCOPPA = bCOPPA;
        if (AppConfig.ADMOB_SHOW_BANNERS)
        {
            m_bannerClient = new AdClientStandIn();
            // The flag is set when a banner has loaded.
            m_bannerClient.OnAdLoaded += (sender, args) => AppConfig.FirstBannerAdLoaded = true;
            m_bannerClient.CreateBannerView(sBannerID, AdSize.SmartBanner, AdPosition.Bottom);
            m_bannerClient.LoadAd(CreateAdRequest());
        }
        if (AppConfig.ADMOB_SHOW_INTERSTITIALS)
        {
            m_interstitialClient = new AdClientStandIn();
            m_interstitialClient.CreateInterstitialAd(sInterstitialID);
        }
    }

    private static AdRequest CreateAdRequest()
    {
        return new AdRequest.Builder().TagForChildDirectedTreatment(m_bCOPPA).Build();
    }

    public static void ShowBannerAd(bool bShow)
    {
        if (m_bannerClient == null)
        {
            return;
        }
        if (bShow)
        {
            m_bannerClient.ShowBannerView();
        }
        else
        {
            m_bannerClient.HideBannerView();
        }
    }

    public static void LoadInterstitialAd()
    {
        // Requests an ad only when none is loaded, so repeated calls do not reload a ready one.
        if (m_interstitialClient != null && !m_interstitialClient.IsLoaded())
        {
            m_interstitialClient.LoadAd(CreateAdRequest());
        }
    }

    public static bool InterstitialLoaded()
    {
        return (m_interstitialClient != null && m_interstitialClient.IsLoaded());
    }

    public static void InitUnityAds(string sGameID, double dSecondsBetweenAds)
    {
        m_dSecondsBetweenVideoAds = dSecondsBetweenAds;
        // UseTestAds decides whether Unity Ads starts in test mode.
        Advertisement.Initialize(sGameID, AppConfig.UseTestAds());
    }

    /// <summary>
    /// UNITY: a video when one is ready and the set time has passed since the last. ADMOB: the
    /// interstitial when loaded, then the next one is loaded.
    /// </summary>
    public static void ShowVideoAd()
    {
        if (AppConfig.eAdNetwork == AppConfig.EAdNetwork.UNITY)
        {
            float fNow = Time.realtimeSinceStartup;
            // A video needs both a ready ad and the interval to have passed. With 60 s between
            // ads, a call 40 s after the last one shows nothing, and the time is recorded only
            // when a video is actually shown.
            if (Advertisement.IsReady() && fNow - m_fLastVideoAdTime >= m_dSecondsBetweenVideoAds)
            {
                Advertisement.Show();
                m_fLastVideoAdTime = fNow;
            }
        }
        else if (AppConfig.eAdNetwork == AppConfig.EAdNetwork.ADMOB && InterstitialLoaded())
        {
            m_interstitialClient.ShowInterstitial();
            // Loading straight after showing starts the request for the next interstitial.
            LoadInterstitialAd();
        }
    }
    #endregion
}
