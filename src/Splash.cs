/*
 * Shows the splash image for a fixed time on non-iOS builds, sets up Admob and Unity ads on
 * Android when the config asks for them, then moves to the main menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class Splash : MonoBehaviour
{
    public RawImage m_Background;
    private float m_fTimePassed;
    private float m_fSplashTime;

    void Awake()
    {
    }

    void Start()
    {
        m_fSplashTime = AppConfig.SPLASH_TIME;
        m_fTimePassed = 0f;
        Helper.LoadBackgroundImage(AppSettings.SPLASH_NAME, m_Background);

        // The two ad systems are checked independently, so both can be started in the same launch.
        if (AppConfig.MustShowAdmobAds())
        {
            Debug.Log("Must show Admob Ads");
            if (AppConfig.Platform == AppConfig.PF_ANDROID)
            {
                // Ads are set up only on Android. The ID list must hold at least two entries.
                string[] arrAdUnitIDs = AppConfig.GetAdUnitIDs(AppSettings.language_index, AppConfig.GetDistributionPlatform());

                Helper.InitAdmobAds(arrAdUnitIDs[0], arrAdUnitIDs[1], AppConfig.ADMOB_COPPA_ON);
            }
        }

        if (AppConfig.MustShowUnityAds())
        {
            Debug.Log("Must show Unity ads");
            if (AppConfig.Platform == AppConfig.PF_ANDROID)
            {
                Helper.InitUnityAds(AppConfig.GetUnityAdsID(), AppConfig.UNITYADS_TIME_BETWEEN_ADS);
            }
        }
    }

    void Update()
    {
        m_fTimePassed += Time.deltaTime;
        // Time adds up from frame deltas; the menu loads on the first frame where the sum strictly
        // exceeds the splash time.
        if (m_fTimePassed > m_fSplashTime)
        {
            Helper.LoadScene("MenuMain");
        }
    }
}
