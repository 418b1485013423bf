/*
 * Runs the license screen shown on first launch. Awake loads settings, maps the build's platform
 * name onto AppConfig, copies the inspector colours and fonts into the shared UIColors and
 * UIFonts, and starts localization. If the app was used before, Awake goes straight on to the
 * splash scene. Start fills the texts from localized strings. Agreeing counts a launch and loads
 * the platform's splash scene. The EULA and privacy buttons open links, behind a child-lock dialog
 * on iOS or dev builds.
 */
using UnityEngine;
using UnityEngine.UI;
using ArabicSupport;
using PygmyMonkey.AdvancedBuilder;

public class SceneStartup : MonoBehaviour
{
    public PrefBackground m_Background;
    public int m_FontSizeDefault = 10;
    public Text m_textScroll;
    public Text m_textReadLic;
    public Button m_butEULA;
    public Button m_butPrivacy;
    public Button m_butContinue;
    public Button m_butQuit;
    public GameObject m_ScrollView;
    public AudioClip m_audioButtonClick;
    public int m_FontSizeAlternative = 10;

    public Color32 m_colButton;
    public Color32 m_colFlatButton;
    public Color32 m_colExitButton;
    public Color32 m_colGridButton;
    public Color32 m_colLabel;
    public Font m_FontDefault;
    public Font m_FontAlternative;
    public GameObject m_goChildLock;
    /// <summary>
    /// Set in Start; decides whether the EULA and privacy buttons pass through the child-lock
    /// dialog first.
    /// </summary>
    private bool m_bUseChildLock;

    void Awake()
    {
        AppSettings.Load();

        // Every platform branch reads the platform, which the build's parameters name.
        switch (AppParameters.Get.platformType)
        {
            // A platformType not among these five cases leaves AppConfig.Platform at whatever
            // value it already holds.
            case "Android": AppConfig.Platform = AppConfig.PF_ANDROID; break;
            case "iOS": AppConfig.Platform = AppConfig.PF_IOS; break;
            case "WP8": AppConfig.Platform = AppConfig.PF_WP8; break;
            case "WebGL": AppConfig.Platform = AppConfig.PF_WEB; break;
            case "Standalone": AppConfig.Platform = AppConfig.PF_STANDALONE; break;
        }
        AppConfig.InitPhysicalScreenSize();

        UIColors.button_color = m_colButton;
        UIColors.flat_button_color = m_colFlatButton;
        UIColors.label_color = m_colLabel;
        UIColors.exit_button_color = m_colExitButton;
        UIColors.grid_button_color = m_colGridButton;

        UIFonts.FontDefault = m_FontDefault;
        UIFonts.FontSizeDefault = m_FontSizeDefault;
        UIFonts.FontSelected = m_FontDefault;
        UIFonts.FontSizeSelected = m_FontSizeDefault;
        UIFonts.FontAlternative = m_FontAlternative;
        UIFonts.FontSizeAlternative = m_FontSizeAlternative;

        m_Background.ReloadBackgroundImage(null);

        if (AppConfig.GetBuildType() == AppConfig.EBuildType.DEV)
        {
            AppConfig.LogAppInfo();
        }

        // Localization starts here in Awake, so the GetString calls in Start, which Unity runs
        // after Awake, find the chosen language loaded.
        AndroidStringsReader.InitLocalization(AppSettings.selected_language_code);

        Helper.InitFont();

        // app_usage counts accepted launches: 0 means the license was never agreed to, so the
        // screen stays; any higher count skips it through ContinueApp.
        if (AppSettings.app_usage > 0)
        {
            ContinueApp();
        }
    }

    void Start()
    {
        string s = AndroidStringsReader.GetString("licinfo_please_read", true);
        Helper.SetChildText(m_textReadLic.gameObject, s, false, false);

        // Builds one paragraph: the header, a colon and space, then each line and the policy-link
        // text, each followed by a space, so the result ends with a trailing space.
        string sCookieLaw = string.Empty;
        sCookieLaw += AndroidStringsReader.GetString("cookie_law_line_header", true) + ": ";
        sCookieLaw += AndroidStringsReader.GetString("cookie_law_line1", true) + " ";
        sCookieLaw += AndroidStringsReader.GetString("cookie_law_line2", true) + " ";
        sCookieLaw += AndroidStringsReader.GetString("cookie_law_line3", true) + " ";
        sCookieLaw += AndroidStringsReader.GetString("cookie_law_line4", true) + " ";
        sCookieLaw += AndroidStringsReader.GetString("cookie_law_line_policy_link", true) + " ";

        Helper.SetText(m_textScroll, sCookieLaw, false, true);

        s = AndroidStringsReader.GetString("licinfo_eula", true);
        Helper.SetChildText(m_butEULA.gameObject, s, false, false);

        s = AndroidStringsReader.GetString("licinfo_privacy_policy", true);
        Helper.SetChildText(m_butPrivacy.gameObject, s, false, false);

        s = AndroidStringsReader.GetString("licinfo_i_agree", true);
        Helper.SetChildText(m_butContinue.gameObject, s, false, false);

        s = AndroidStringsReader.GetString("licinfo_i_do_not_agree", true);
        Helper.SetChildText(m_butQuit.gameObject, s, false, false);

        // The child lock guards the external links on iOS builds and in dev versions; elsewhere
        // the links open directly.
        m_bUseChildLock = (AppConfig.Platform == AppConfig.PF_IOS || AppConfig.IsDevVersion());
    }

    private void ContinueApp()
    {
        // Counting and saving before the scene load makes later launches skip the license: the
        // first run has 0 and shows it, agreeing stores 1, so the next Awake calls straight
        // through.
        AppSettings.app_usage++;
        AppSettings.Save();

        if(AppConfig.Platform == AppConfig.PF_IOS)
        {
            Helper.LoadScene("Splash_iOS");
        }
        else
        {
            Helper.LoadScene("Splash");
        }
    }

    public void OnButtonEULAClick()
    {
        if(m_bUseChildLock)
        {
            // The three callbacks are given as names of methods on this object, so renaming
            // OpenEULALink or HideChildLockDialog means changing these strings too; both a failed
            // and a closed lock only hide the dialog.
            ShowChildLockDialogLT(gameObject, "OpenEULALink", "HideChildLockDialog", "HideChildLockDialog");
        }
        else
        {
            OpenEULALink();
        }
    }

    public void OpenEULALink()
    {
        if (AppConfig.Platform == AppConfig.PF_IOS)
        {
            Application.OpenURL(AppConfig.EULA_IOS_URL);
        }
        else
        {
            Application.OpenURL(AppConfig.EULA_URL);
        }
    }

    public void OnButtonPrivacyPolicyClick()
    {
        if(m_bUseChildLock)
        {
            ShowChildLockDialogLT(gameObject, "OpenPrivacyPolicyLink", "HideChildLockDialog", "HideChildLockDialog");
        }
        else
        {
            OpenPrivacyPolicyLink();
        }
    }

    public void OpenPrivacyPolicyLink()
    {
        Application.OpenURL(AppConfig.PRIVACY_URL);
    }

    public void OnButtonContinueClick()
    {
        ContinueApp();
    }

    public void OnButtonQuitClick()
    {
        Application.Quit();
    }

    private void PlayButtonSound()
    {
        if (AppSettings.sound_enabled)
        {
            GetComponent<AudioSource>().PlayOneShot(m_audioButtonClick);
        }
    }

    /// <summary>
    /// Shows the child-lock overlay, labels it with the press time from its PrefChildLockLT
    /// component, and registers the receiver and the three method names for its outcomes.
    /// </summary>
    public void ShowChildLockDialogLT(GameObject goMessageReceiver, string sFunctionContinue, string sFuntionFailed, string sFunctionClose)
    {
        Helper.SetObjectVisible(m_goChildLock, true);

        string sSeconds = AndroidStringsReader.GetString("seconds", false);
        float fTime = m_goChildLock.GetComponent<PrefChildLockLT>().m_TimeToPress;
        // With m_TimeToPress 3, the label reads "3 " plus the localized word for seconds;
        // right-to-left languages get it reshaped by ArabicFixer.
        string sText = fTime.ToString() + " " + sSeconds;
        if (AndroidStringsReader.IsRight2Left) sText = ArabicFixer.Fix(sText);

        m_goChildLock.GetComponent<PrefChildLockLT>().SetTexts(sText);
        m_goChildLock.GetComponent<PrefChildLockLT>().SetMessageReceiverChildLockContinue(goMessageReceiver, sFunctionContinue);
        m_goChildLock.GetComponent<PrefChildLockLT>().SetMessageReceiverChildLockFailed(goMessageReceiver, sFuntionFailed);
        m_goChildLock.GetComponent<PrefChildLockLT>().SetMessageReceiverChildLockClose(goMessageReceiver, sFunctionClose);
    }

    public void HideChildLockDialog()
    {
        Helper.SetObjectVisible(m_goChildLock, false);
    }
}
