/*
 * Shows a splash screen while it downloads a line-based ad configuration, then switches to the
 * Startup scene. Awake loads the background, and Start launches a coroutine that fetches the
 * config URL, splits the reply into lines and applies its AD_NETWORK and COPPA values to
 * AppConfig. Update waits until the coroutine has set the finished flag and the splash time has
 * passed before it loads the scene. The download flags are static, so they stay set after this
 * scene is left and are shared by every instance.
 */
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PreStartup : MonoBehaviour
{
    public Text m_text;
    public RawImage m_Background;
    private static bool m_bWWWFailed = false;
    private static bool m_bWWWFinished = false;
    private static String m_sWWWData;
    private float m_fTimePassed;
    private List<String> m_listDataRead;

    // Use this for initialization
    void Awake()
    {
        m_fTimePassed = 0.0f;
        // load the Backgound image
        Helper.LoadBackgroundImage(AppSettings.SPLASH_NAME, m_Background);
    }

    // Use this for initialization
    void Start()
    {
        LoadAdSettingsFromInternet();
    }

    // Update is called once per frame
    void Update()
    {
        // For example, with SPLASH_TIME 3 and the download done after 1s, the scene changes on the
        // first frame past 3s; if the download takes 4s, it changes on the frame after it
        // finishes.
        m_fTimePassed += Time.deltaTime;
        if (m_bWWWFinished && m_fTimePassed > AppConfig.SPLASH_TIME)
        {
            Helper.LoadScene("Startup");
        }
    }

    public void OnButtonContinue()
    {
    }

    void LoadAdSettingsFromInternet()
    {
        StartCoroutine(ThreadLoadAdConfig(AppConfig.GetAdNetworkCfgURL()));
    }

    IEnumerator ThreadLoadAdConfig(string sAdConfigURL)
    {
        WWW www = new WWW(sAdConfigURL);
        float timer = 0;
        // The timer adds Time.deltaTime each frame, so the timeout is counted in scaled game time.
        // On timeout the request is disposed without its data being read.
        float fWWWTimeOut = 5.0f; //If it takes more than 5s, stop trying
        while (!www.isDone)
        {
            if (timer > fWWWTimeOut)
            {
                m_bWWWFailed = true;
                break;
            }
            timer += Time.deltaTime;
            yield return null;
        }
        Log.Msg("Bytes downloaded: " + www.bytesDownloaded);

        if (m_bWWWFailed)
        {
            www.Dispose();
        }
        else if (string.IsNullOrEmpty(www.error) && www.bytes.Length > 0)
        {
            // Splitting on both "\n" and "\r\n" with RemoveEmptyEntries handles either line ending
            // and drops blank lines, so keys and values sit on consecutive entries.
            var sWWW = Encoding.Default.GetString(www.bytes);
            string[] separators = { "\n", "\r\n" };
            InitAdNetwork(new List<String>(sWWW.Split(separators, StringSplitOptions.RemoveEmptyEntries)));
            www.Dispose();
        }
        else
        {
            www.Dispose();
        }
        // Set after every branch, including timeout and error, so Update never waits forever on
        // the download.
        m_bWWWFinished = true;
    }

    private void InitAdNetwork(List<String> listDataRead)
    {
        // Read AD NETWORK setting
        string sData = GetDataValue(listDataRead, "AD_NETWORK");
        if (!String.IsNullOrEmpty(sData))
        {
            AppConfig.SetAdNetworkByString(sData);
        }
        // Read COPPA setting
        sData = GetDataValue(listDataRead, "COPPA");
        if (!String.IsNullOrEmpty(sData))
        {
            // Any value other than "1" or "0" leaves ADMOB_COPPA_ON unchanged.
            if (sData.Equals("1"))
            {
                AppConfig.ADMOB_COPPA_ON = true;
            }
            else if (sData.Equals("0"))
            {
                AppConfig.ADMOB_COPPA_ON = false;
            }
        }
    }

    /// <summary>
    /// Finds the line that is exactly the bracketed key and returns the line after it. For example,
    /// lines ["[COPPA]", "1"] give "1" for key COPPA. The match is exact and case-sensitive.
    /// Returns null when the key is absent or is the last line.
    /// </summary>
    private string GetDataValue(List<String> listStrings, string sKey)
    {
        string sDataString = null;
        int iIndex = listStrings.IndexOf("[" + sKey + "]");
        if (iIndex >= 0 && (iIndex + 1) < listStrings.Count)
        {
            sDataString = listStrings[iIndex + 1];
        }
        return sDataString;
    }
}
