/*
 * Shows build and ad details in a single label and moves to the main menu or the licence scene.
 * Start builds the text once. DEV builds also get the full and free bundle IDs, plus the ad
 * network and interstitial state when ads are on.
 */
using UnityEngine;
using UnityEngine.UI;
using PygmyMonkey.AdvancedBuilder;
using System;

public class SceneInformation : MonoBehaviour {

	public Text		m_label;

	public AudioClip		m_audioButtonClick;

	// Use this for initialization
	void Awake ()
	{
		PlayButtonSound();
	}

	void Start()
	{
		string sInfo = "BUILD INFO\n";
		sInfo += "Build type: " + AppConfig.GetBuildType () + "\n";
		sInfo += "Platform: " + AppParameters.Get.platformType + "\n";
		sInfo += "Distribution platform: " + AppParameters.Get.distributionPlatform + "\n";
		sInfo += "Version: " + AppParameters.Get.bundleVersion + "\n";
		sInfo += "Bundle ID: " + AppConfig.GetPackageName () + "\n\n";
		// This package text is built for every build type but appended only for DEV builds.
		string sExtraPackageInfo = "Bundle ID Full: " + AppConfig.GetPackageNameFull () + "\n";
		sExtraPackageInfo += "Bundle ID Free: " + AppConfig.GetPackageNameFree () + "\n";

		string sAdInfo = "AD INFO\n";
		sAdInfo += "Show ads: " + (AppConfig.MustShowAds() == true ? "yes" : "no" ) + "\n";

		string sFullInfo = "\n" + sInfo + sAdInfo;

		if (AppConfig.GetBuildType () == AppConfig.EBuildType.DEV) {	// add additional dev info
			sFullInfo += "Extra Development Info:\n";

			sFullInfo += sExtraPackageInfo;
			if (AppConfig.MustShowAds ()) {
				sFullInfo += "Ad Network: " + AppConfig.eAdNetwork.ToString () + "\n";
				sFullInfo += "Interstitial loaded: " + (Helper.InterstitialLoaded () ? "yes" : "no") + "\n";
			} 
		}
		m_label.text = sFullInfo;
	}

	/// <summary>
	/// Appends the matching Chinese variant name to the prefix, then trims the trailing comma and
	/// spaces. With no match it returns just the prefix without its last space.
	/// </summary>
	private string GetLangInfo()
	{
		string sLangStr = "Detecterd system language: ";
		
		if (Application.systemLanguage == SystemLanguage.Chinese) {
			sLangStr += "Chinese, ";
		}
		if (Application.systemLanguage == SystemLanguage.ChineseSimplified) {
			sLangStr += "ChineseSimplified, ";
		}
		if (Application.systemLanguage == SystemLanguage.ChineseTraditional) {
			sLangStr += "ChineseTraditional, ";
		}

		return sLangStr.TrimEnd (new char[] {' ', ','});
	}

	// Update is called once per frame
	void Update () {
		// Escape, the Android back button, returns to the main menu.
		if(Input.GetKeyDown (KeyCode.Escape)) {
			Helper.LoadScene("MenuMain");
		}
	}

	public void OnExitClick()
	{
		Helper.LoadScene("MenuMain");
	}

	public void OnApacheLicense()
	{
		Helper.LoadScene ("InfoApacheLicense");
	}
	
	private void PlayButtonSound()
	{
		Log.Msg ("play sound in info");
		if (AppSettings.sound_enabled) {
			GetComponent<AudioSource>().PlayOneShot(m_audioButtonClick);
		}
	}

	// click info callbacks, not pretty..
	public void onPress_site () 
	{
		Application.OpenURL ("http://www.daltetec.example");
	}
	public void onPress_fuzzimo () 
	{
		Application.OpenURL ("http://www.fuzzimo.com");
	}
	public void onPress_freepik () 
	{
		Application.OpenURL ("http://www.freepik.com/free-photos-vectors/background");
	}
	public void onPress_freeSFX () 
	{
		Application.OpenURL ("http://www.freeSFX.co.uk");
	}
	public void onPress_mckinneysound () 
	{
		Application.OpenURL ("http://www.freesfx.co.uk/users/soundcreator");
	}

	/// <summary>
	/// Goes to the same scene as OnApacheLicense.
	/// </summary>
	public void onPress_lic_apache () 
	{
		Helper.LoadScene ("InfoApacheLicense");
	}
}
