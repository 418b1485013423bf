/*
 * Drives the game-selection menu: it shows the current practice settings on buttons, toggles them
 * in AppSettings, and loads one of the three game scenes or the settings scene. Each settings
 * button flips or steps an AppSettings value and then calls UpdateButtonTexts, which rewrites
 * every label and saves the settings. Start loads language-specific game icons, rearranges buttons
 * for French and shows trial info in the limited version. The buy button opens a store link; on
 * iOS and in the dev version it does so only after a child-lock dialog that calls back into this
 * object by method name.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using ArabicSupport;

public class SceneGameSelection : MonoBehaviour {

	// Declare variables
	public GameObject	m_butSound;
	public GameObject	m_butSettings;
	public GameObject	m_butPractiseWords;
	public GameObject	m_butExtraLetters;
	public GameObject	m_butWordLength;
	public GameObject	m_butGameWrite;
	public GameObject	m_butGameRead;
	public GameObject	m_butGameLearn;
	public GameObject	m_goChildLock;
	/// <summary>
	/// An Image under the sound button, found in Start; its sprite shows whether sound is on.
	/// </summary>
	private Image		m_imageSound;
	public Image		m_imageWrite;
	public Image		m_imageRead;
	public Image		m_imageLearn;
	
	public Sprite 		m_spriteSoundOn;
	public Sprite 		m_spriteSoundOff;
	
	public AudioClip	m_audioButtonClick;
	public GameObject	m_goTrialInfo;

	/// <summary>
	/// Start sets this to decide whether OnButtonBuyClick goes through the child-lock dialog first.
	/// </summary>
	private bool		m_bUseChildLock = false;

    void Awake()
    {
        PlayButtonSound();
    }

    // Use this for initialization
    void Start()
	{
		Image[] arrImages = m_butSound.GetComponentsInChildren<Image>();
		// Index 1 is the second Image found; the search also includes the sound button object
		// itself.
		m_imageSound = arrImages[1];
		m_imageSound.sprite = AppSettings.sound_enabled ? m_spriteSoundOn : m_spriteSoundOff;

		// Icons are looked up per language code; for code "de" the read icon is
		// images_puzzle_type/icon_puzzle_type_1_de.
		m_imageWrite.sprite = Resources.Load<Sprite>("images_puzzle_type/icon_puzzle_type_0_" + AppSettings.GetLanguageCode(-1));
		m_imageRead.sprite = Resources.Load<Sprite>("images_puzzle_type/icon_puzzle_type_1_" + AppSettings.GetLanguageCode(-1));
		m_imageLearn.sprite = Resources.Load<Sprite>("images_puzzle_type/icon_puzzle_type_2_" + AppSettings.GetLanguageCode(-1));

		// Word length does not apply to numbers practice, so that button is hidden while numbers
		// are practised.
		Helper.SetObjectVisible(m_butWordLength, !AppSettings.practise_numbers);
		UpdateButtonTexts();

		Helper.SetObjectVisible(m_goTrialInfo, AppConfig.IsLimitedVersion());
		if (AppConfig.IsLimitedVersion())
		{
			InitTrialInfo();
		}

		// The child lock applies on iOS and in the dev version.
		m_bUseChildLock = (AppConfig.Platform == AppConfig.PF_IOS || AppConfig.IsDevVersion());

		bool bLanguageIsFrench = (String.Compare(AppSettings.GetLanguageCode(-1), "fr", true) == 0);
		if (bLanguageIsFrench)
		{
			Helper.SetObjectVisible(m_butPractiseWords, false);
			//Switch Button Exta Letters and Practice words/numbers
			RectTransform rtPractise = m_butPractiseWords.GetComponent<RectTransform>();
			RectTransform rtExtraLetters = m_butExtraLetters.GetComponent<RectTransform>();

			// Order matters here: word length takes the extra-letters position before extra
			// letters moves into the practise slot. The other order would put both buttons in the
			// same place.
			m_butWordLength.GetComponent<RectTransform>().localPosition = rtExtraLetters.localPosition;
			m_butExtraLetters.GetComponent<RectTransform>().localPosition = rtPractise.localPosition;

		}
	
		Helper.ShowBannerAd(true);
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Input.GetKey(KeyCode.Escape))
		{
			Helper.LoadScene("MenuMain");
		}
	}

	public void OnExitClick()
	{
		Helper.LoadScene("MenuMain");
	}

	/// <summary>
	/// Saves the settings whenever the app is paused.
	/// </summary>
	void OnApplicationPause(bool pauseStatus) {
		if (pauseStatus) {
			AppSettings.Save();
		}
	}
	
	private void InitTrialInfo()
	{
		string sVersionFree = AndroidStringsReader.GetString("version_free");
		string sVersionFull = AndroidStringsReader.GetString("version_full");
		string sWords = AndroidStringsReader.GetString("gen_words");
		// Produces "<free>: 50 <words>   <full>: 250+ <words>" from the localized strings.
		string sText = String.Format("{0}: 50 {1}   {2}: 250+ {3}", sVersionFree, sWords, sVersionFull, sWords);
		if (AndroidStringsReader.IsRight2Left)
		{
			// ArabicFixer reshapes right-to-left text before it is displayed.
			sText = ArabicFixer.Fix(sText, true, true);
		}
		Helper.SetChildText(m_goTrialInfo, sText, false, false);		
	}
	
	private void UpdateButtonTexts()
	{
		string sButtonTextPart = AndroidStringsReader.GetString("settings_max_word_length", true);
		// Labels the range from 2 up to the current maximum, such as "2-6" when max_letters is 6.
		string sButtonText = string.Format("{0}: 2-{1}", sButtonTextPart, AppSettings.max_letters);
		if (!AppSettings.practise_numbers)
		{
			Helper.SetChildText(m_butWordLength, sButtonText, false, false);
		}

		string sOn = AndroidStringsReader.GetString("settings_on", true);
		string sOff = AndroidStringsReader.GetString("settings_off", true);
		sButtonText = string.Format("{0}: {1}", AndroidStringsReader.GetString("settings_extra_letters", true), AppSettings.extra_letters ? sOn : sOff);
		Helper.SetChildText(m_butExtraLetters, sButtonText, false, false);
		
		string sTextPractiseNumbers = AndroidStringsReader.GetString("settings_practise_numbers", true);
		string sTextPractiseWords = AndroidStringsReader.GetString("settings_practise_words", true);
		if (AppSettings.practise_numbers)
		{
			Helper.SetChildText(m_butPractiseWords, sTextPractiseNumbers, false, false);
		}
		else
		{
			Helper.SetChildText(m_butPractiseWords, sTextPractiseWords, false, false);
		}

		// Saves on every label refresh, so each toggle below is persisted at once.
		AppSettings.Save();
	}

	public void OnButtonPractiseWordsClick()
	{
		PlayButtonSound();
		AppSettings.practise_numbers = !AppSettings.practise_numbers;
		Helper.SetObjectVisible(m_butWordLength, !AppSettings.practise_numbers);
		UpdateButtonTexts();
	}
	
	public void OnButtonExtraLettersClick()
	{
		PlayButtonSound();
		AppSettings.extra_letters = !AppSettings.extra_letters;
		UpdateButtonTexts();
	}
	
	public void OnButtonWordLengthClick()
	{
		PlayButtonSound();
		// Steps the maximum by 2 and wraps to 4 once it passes MAX_WORD_LENGTH; with a limit of 10
		// the cycle is 4, 6, 8, 10, 4. Every step also resets view_words_word_nr to 0.
		AppSettings.max_letters += 2;
		AppSettings.view_words_word_nr = 0;
		if (AppSettings.max_letters > AppSettings.MAX_WORD_LENGTH)
		{
			AppSettings.max_letters = 4;
		}
		UpdateButtonTexts();
	}
	
	public void OnButtonGameWriteClick()
	{
		Helper.LoadScene("GameWrite");
	}

	public void OnButtonGameReadClick()
	{
		Helper.LoadScene("GameRead");
	}

	public void OnButtonGameLearnClick()
	{
		Helper.LoadScene("GameLearn");
	}
	
	public void OnButtonSoundClick()
	{
		Log.Msg("OnButtonSoundClick");
		PlayButtonSound();

		AppSettings.sound_enabled = !AppSettings.sound_enabled;
		// Uses overrideSprite, which takes precedence over the sprite set in Start.
		m_imageSound.overrideSprite = AppSettings.sound_enabled ? m_spriteSoundOn : m_spriteSoundOff;
		
		AppSettings.Save();
	}

	public void OnButtonSettingsClick()
	{
		Log.Msg("OnButtonSettingsClick");
		Helper.LoadScene("SettingsGeneral");
	}

	private void PlayButtonSound()
	{
		if (AppSettings.sound_enabled)
		{
			GetComponent<AudioSource>().PlayOneShot(m_audioButtonClick);	
		}
	}

	public void OnButtonBuyClick()
	{
		Log.Msg("OnButtonBuyClick");
		PlayButtonSound();

		if (m_bUseChildLock)
		{
			// The three names are methods on this object that the dialog calls on continue,
			// failure and close; only continue leads to OpenBuyLink.
			ShowChildLockDialogLT(this.gameObject, "OpenBuyLink", "HideChildLockDialog", "HideChildLockDialog");
		}
		else
		{
			OpenBuyLink();
		}
	}

	public void OpenBuyLink()
	{
		Log.Msg("OpenBuyLink");
		// Hides the child-lock dialog first, because this method is also that dialog's continue
		// callback.
		HideChildLockDialog();
		
		// On Android the link opens only for the GooglePlay and AmazonStore distribution
		// platforms. Other values do nothing.
		if (AppConfig.Platform == AppConfig.PF_ANDROID)
		{
			// Both store branches build the link from the full package name.
			if (AppConfig.GetDistributionPlatform().Equals(AppConfig.AB_DISTR_PLATFORM_GOOGLE))
			{
				Application.OpenURL(AppConfig.GetStoreLinkForApp(AppConfig.GetPackageNameFull()));
			}
			else if (AppConfig.GetDistributionPlatform().Equals(AppConfig.AB_DISTR_PLATFORM_AMAZON))
			{
				Application.OpenURL(AppConfig.GetStoreLinkForApp(AppConfig.GetPackageNameFull()));
			}
		}
		else if (AppConfig.Platform == AppConfig.PF_IOS)
		{
			// On iOS the link is built from an app ID chosen by language code.
			string sAppID = AppConfig.GetAppIDiOS(AppSettings.GetLanguageCode(-1), true);
			Log.Msg("iOS app ID: " + sAppID);
			Log.Msg("Store Link: " + AppConfig.GetStoreLinkForApp(sAppID));
			Application.OpenURL(AppConfig.GetStoreLinkForApp(sAppID));
		}
	}

	public void ShowChildLockDialogLT(GameObject goMessageReceiver, string sFunctionContinue, string sFuntionFailed, string sFunctionClose)
	{
		Helper.SetObjectVisible(m_goChildLock, true);

		string sSeconds = AndroidStringsReader.GetString("seconds");

		float fTimeToPress = m_goChildLock.GetComponent<PrefChildLockLT>().m_TimeToPress;
		// Shows the dialog's press time with the localized word for seconds, such as "3 seconds"
		// for a time of 3.
		string sTimeAndSeconds = fTimeToPress.ToString() + " " + sSeconds;
		if (AndroidStringsReader.IsRight2Left)
		{
			sTimeAndSeconds = ArabicFixer.Fix(sTimeAndSeconds);
		}
		
		m_goChildLock.GetComponent<PrefChildLockLT>().SetTexts(sTimeAndSeconds);
		
		m_goChildLock.GetComponent<PrefChildLockLT>().SetMessageReceiverChildLockContinue(goMessageReceiver, sFunctionContinue);
		m_goChildLock.GetComponent<PrefChildLockLT>().SetMessageReceiverChildLockFailed(goMessageReceiver, sFuntionFailed);
		m_goChildLock.GetComponent<PrefChildLockLT>().SetMessageReceiverChildLockClose(goMessageReceiver, sFunctionClose);
	}
	
	public void HideChildLockDialog()
	{
		Helper.SetObjectVisible(m_goChildLock, false);
	}
}
