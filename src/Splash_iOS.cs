/*
 * Shows the splash image for the iOS splash time, with no ad setup, then loads the main menu.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class Splash_iOS : MonoBehaviour
{
    public RawImage m_Background;
    private float m_fTimePassed;
    private float m_fSplashTime;

    void Awake()
    {
        // Set up in Awake, so the timer and background are ready before the first Update.
        m_fSplashTime = AppConfig.SPLASH_TIME_IOS;
        m_fTimePassed = 0f;
        Helper.LoadBackgroundImage(AppSettings.SPLASH_NAME, m_Background);
    }

    void Start()
    {   
    }

    void Update()
    {
        m_fTimePassed += Time.deltaTime;
        if (m_fTimePassed > m_fSplashTime)
        {
            Helper.LoadScene("MenuMain");
        }
    }
}
