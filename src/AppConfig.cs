/*
 * Holds build-wide constants and static switches, and derives from AppParameters.Get the build
 * type, package name, store and share links, ad unit IDs, and whether ads or coins apply. Most
 * getters read the release type, distribution platform, bundle identifier or product name from
 * AppParameters.Get, and many also test the static Platform field. Platform must therefore hold a
 * real platform code before link and ad queries can return anything but empty strings or false.
 * GetPublicKeyFullVersion and GetAdUnitIDs share one language order: index 0 EN, 1 DE, 2 ES, 3 NL,
 * 4 HU, 5 FR. Ad visibility combines the build type with the ADMOB_SHOW_ADS and UNITY_SHOW_ADS
 * flags, and LogAppInfo reports these values together.
 */
using PygmyMonkey.AdvancedBuilder;
using UnityEngine;

public static class AppConfig
{
    /// <summary>
    /// Gates ISCoinsVersion on every platform: that method ANDs its result with this flag, so while
    /// it is false no build uses coins.
    /// </summary>
    public const bool USE_COINS_IN_FREE_VERSION = false;

    // hacking the bundle id
    public static bool PATCH_BUNDLE_ID = false;

    /// <summary>
    /// GetAppIDiOS picks the FULL or FREE entry from each pair by language code and the bFull flag.
    /// </summary>
    public const string APP_ID_ITUNES_EN_FULL = "YOUR_ITUNES_APP_ID_EN_FULL";
    public const string APP_ID_ITUNES_EN_FREE = "YOUR_ITUNES_APP_ID_EN_FREE";
    public const string APP_ID_ITUNES_NL_FULL = "YOUR_ITUNES_APP_ID_NL_FULL";
    public const string APP_ID_ITUNES_NL_FREE = "YOUR_ITUNES_APP_ID_NL_FREE";
    public const string APP_ID_ITUNES_ES_FULL = "YOUR_ITUNES_APP_ID_ES_FULL";
    public const string APP_ID_ITUNES_ES_FREE = "YOUR_ITUNES_APP_ID_ES_FREE";
    public const string APP_ID_ITUNES_DE_FULL = "YOUR_ITUNES_APP_ID_DE_FULL";
    public const string APP_ID_ITUNES_DE_FREE = "YOUR_ITUNES_APP_ID_DE_FREE";
    public const string APP_ID_ITUNES_FR_FULL = "???";
    public const string APP_ID_ITUNES_FR_FREE = "???";
    public const string APP_ID_ITUNES_HU_FULL = "???";
    public const string APP_ID_ITUNES_HU_FREE = "???";

    public const string APP_EXE_NAME_IOS = "ChimpySpelling";

    /// <summary>
    /// GetBuildType picks one of these by searching the release type text.
    /// </summary>
    public enum EBuildType
    {
        FULL = 0,
        FREE = 1,        
        TRIAL = 2,
        LITE = 3,
        DEV = 4
    }

    /// <summary>
    /// SetAdNetworkByString compares incoming text with these member names exactly, so renaming a
    /// member changes which strings that method accepts.
    /// </summary>
    public enum EAdNetwork
    {
        ADMOB = 0,
        APPLE = 1,
        UNITY = 2,
        AMAZON = 3
    }

    /// <summary>
    /// Forms the start of the file name that GetAdNetworkCfgURL builds.
    /// </summary>
    public const string APP_NAME = "Spelling_V2";
    public const string APP_LANGUAGE_FILE = "spell_languages";
    /// <summary>
    /// GetAdNetworkCfgURL appends the file name directly to this prefix, so the prefix must keep
    /// its trailing slash.
    /// </summary>
    public const string BAS_AD_NETWORK_CFG_BASE_URL = "http://www.daltetec.example/appconfig/";
    public const float SPLASH_TIME = 2.0f;
    public const float SPLASH_TIME_IOS = 5.0f;
    public const int UNLOCK_MINUS_COST = 5;
    public const int UNLOCK_DIVIDE_COST = 5;
    public const int COINS_FOR_WATCHING_AD = 1;
    /// <summary>
    /// Starts as ADMOB and is changed in this class only by SetAdNetworkByString; LogAppInfo prints
    /// it.
    /// </summary>
    public static EAdNetwork eAdNetwork = EAdNetwork.ADMOB;

    // *** SCENES ***
    public const string SCENE_SPLASH          = "Splash";
    public const string SCENE_SPLASH_IOS      = "Splash_iOS";
    public const string SCENE_LIC_CHECK_STAN  = "LicenseCheckStan";
    public const string SCENE_STARTUP         = "Startup";
    public const string SCENE_LIC_CHECK       = "LicenseCheck";
    public const string SCENE_MENU_MAIN       = "MenuMain";
    public const string SCENE_INFO            = "Information";
    public const string SCENE_SET_GENERAL     = "SettingsGeneral";
    public const string SCENE_GAME_SELECTION  = "GameSelection";
    public const string SCENE_GAME_WRITE      = "GameWrite";
    public const string SCENE_GAME_READ       = "GameRead";
    public const string SCENE_GAME_LEARN      = "GameLearn";
    public const string SCENE_INFO_APACHE     = "InfoApacheLicense";

    // pub keys for license verification
    public const string BASE64_PUBLIC_KEY_EN  = "YOUR_LICENSE_PUBLIC_KEY_EN";
    public const string BASE64_PUBLIC_KEY_NL  = "YOUR_LICENSE_PUBLIC_KEY_NL";
    public const string BASE64_PUBLIC_KEY_DE  = "YOUR_LICENSE_PUBLIC_KEY_DE";
    public const string BASE64_PUBLIC_KEY_HU  = "YOUR_LICENSE_PUBLIC_KEY_HU";
    public const string BASE64_PUBLIC_KEY_ES  = "YOUR_LICENSE_PUBLIC_KEY_ES";
    public const string BASE64_PUBLIC_KEY_FR  = "YOUR_LICENSE_PUBLIC_KEY_FR";

    // ********************** GOOGLE PLAY *****************************************

    public const string BUNDLE_BASE             = "com.daltetec";
    /// <summary>
    /// GetPackageNameFull fills {0} with the language code; if this is emptied, that method falls
    /// back to swapping the last package segment for .full.
    /// </summary>
    public const string BUNDLE_ID_FULL_FORMAT   = "com.daltetec.goo.spelling.{0}.v2.full";

    // admob monetization
    public static bool ADMOB_SHOW_ADS = false;
    /// <summary>
    /// MustShowAds returns false at once only when both ADMOB_SHOW_ADS and UNITY_SHOW_ADS are
    /// false; each flag also gates its own MustShow method.
    /// </summary>
    public static bool ADMOB_SHOW_BANNERS = false;
    public static bool ADMOB_SHOW_INTERSTITIALS = false;
    /// <summary>
    /// LogAppInfo prints this value under the COPPA line.
    /// </summary>
    public static bool ADMOB_COPPA_ON = true;
    public static bool ADMOB_FOR_FAMALIES = true;
    public static string ADS_TARGET_AGE;

    // UNITY ADS
    public static bool UNITY_SHOW_ADS = true;
    public static double UNITYADS_TIME_BETWEEN_ADS = 4.0;

    // MULTI

    public const string GOOGLE_SPELLING_MULTI_AD_UNIT_ID                    = "";
    public const string GOOGLE_SPELLING_MULTI_AD_UNIT_ID_INTERSTITIAL       = "";

    // NL

    public const string GOOGLE_SPELLING_NL_AD_UNIT_ID                       = "YOUR_ADMOB_GOOGLE_NL_BANNER_ID";
    public const string GOOGLE_SPELLING_NL_AD_UNIT_ID_INTERSTITIAL          = "YOUR_ADMOB_GOOGLE_NL_INTERSTITIAL_ID"; // admob ID

    // EN

    public const string GOOGLE_SPELLING_EN_AD_UNIT_ID                       = "YOUR_ADMOB_GOOGLE_EN_BANNER_ID";
    public const string GOOGLE_SPELLING_EN_AD_UNIT_ID_INTERSTITIAL          = "YOUR_ADMOB_GOOGLE_EN_INTERSTITIAL_ID";

    // DE

    public const string GOOGLE_SPELLING_DE_AD_UNIT_ID                       = "YOUR_ADMOB_GOOGLE_DE_BANNER_ID";
    public const string GOOGLE_SPELLING_DE_AD_UNIT_ID_INTERSTITIAL          = "YOUR_ADMOB_GOOGLE_DE_INTERSTITIAL_ID";

    // ES

    public const string GOOGLE_SPELLING_ES_AD_UNIT_ID                       = "YOUR_ADMOB_GOOGLE_ES_BANNER_ID";
    public const string GOOGLE_SPELLING_ES_AD_UNIT_ID_INTERSTITIAL          = "YOUR_ADMOB_GOOGLE_ES_INTERSTITIAL_ID";

    // HU : Magyar

    public const string GOOGLE_SPELLING_HU_AD_UNIT_ID                       = "YOUR_ADMOB_GOOGLE_HU_BANNER_ID";
    public const string GOOGLE_SPELLING_HU_AD_UNIT_ID_INTERSTITIAL          = "YOUR_ADMOB_GOOGLE_HU_INTERSTITIAL_ID";

    // FR

    public const string GOOGLE_SPELLING_FR_AD_UNIT_ID                       = "";
    public const string GOOGLE_SPELLING_FR_AD_UNIT_ID_INTERSTITIAL          = "";

    // ********************** AMAZON *****************************************

    // MULTI

    public const string AMAZON_SPELLING_MULTI_AD_UNIT_ID                    = "";
    public const string AMAZON_SPELLING_MULTI_AD_UNIT_ID_INTERSTITIAL       = "";

    // NL

    public const string AMAZON_SPELLING_NL_AD_UNIT_ID                       = "YOUR_ADMOB_AMAZON_NL_BANNER_ID";
    public const string AMAZON_SPELLING_NL_AD_UNIT_ID_INTERSTITIAL          = "YOUR_ADMOB_AMAZON_NL_INTERSTITIAL_ID"; // admob ID

    // EN

    public const string AMAZON_SPELLING_EN_AD_UNIT_ID                       = "YOUR_ADMOB_AMAZON_EN_BANNER_ID";
    public const string AMAZON_SPELLING_EN_AD_UNIT_ID_INTERSTITIAL          = "YOUR_ADMOB_AMAZON_EN_INTERSTITIAL_ID";

    // DE

    public const string AMAZON_SPELLING_DE_AD_UNIT_ID                       = "YOUR_ADMOB_AMAZON_DE_BANNER_ID";
    public const string AMAZON_SPELLING_DE_AD_UNIT_ID_INTERSTITIAL          = "YOUR_ADMOB_AMAZON_DE_INTERSTITIAL_ID";

    // ES

    public const string AMAZON_SPELLING_ES_AD_UNIT_ID                       = "YOUR_ADMOB_AMAZON_ES_BANNER_ID";
    public const string AMAZON_SPELLING_ES_AD_UNIT_ID_INTERSTITIAL          = "YOUR_ADMOB_AMAZON_ES_INTERSTITIAL_ID";

    // HU : Magyar

    public const string AMAZON_SPELLING_HU_AD_UNIT_ID                       = "";
    public const string AMAZON_SPELLING_HU_AD_UNIT_ID_INTERSTITIAL          = "";

    // FR

    public const string AMAZON_SPELLING_FR_AD_UNIT_ID                       = "";
    public const string AMAZON_SPELLING_FR_AD_UNIT_ID_INTERSTITIAL          = "";

    public const string EULA_URL            = "http://www.daltetec.example/end-user-licence-agreements-apps/eula_en/";
    public const string EULA_IOS_URL        = "http://www.daltetec.example/end-user-licence-agreements-apps/eula-ios/";
    public const string PRIVACY_URL         = "http://www.daltetec.example/apps-privacy-policy/";

    /// <summary>
    /// The Google link is used as is, while the Amazon format takes the package name in {0}.
    /// </summary>
    public const string MORE_APPS_LINK_GOOGLE         = "market://search?q=pub:Little Learners Apps";
    public const string MORE_APPS_LINK_AMAZON_FORMAT  ="amzn://apps/android?p={0}&showAll=1";
    public const string MORE_APPS_LINK_IOS            = "http://appstore.com/daltetecllp";

    /// <summary>
    /// GetStoreLinkForApp fills {0} with the given package name or, if none is given, the build's
    /// package name.
    /// </summary>
    public const string APP_LINK_GOOGLE_FORMAT  = "market://details?id={0}";
    public const string APP_LINK_AMAZON_FORMAT  = "amzn://apps/android?p={0}";

    public const string APP_NAME_FORMATTED_ITUNES_FULL   = "mathswithchimpyprimaryschoolarithmetic";
    public const string APP_NAME_FORMATTED_ITUNES_FREE   = "mathswithchimpyfreeprimaryschoolarithmetic";

    public const string APP_ID_ITUNES_FULL      = "YOUR_ITUNES_APP_ID_FULL";

    public const string APP_LINK_IOS_FORMAT     = "http://appstore.com/daltetecllp/{0}";
    public const string APP_LINK_IOS_FORMAT_ALT = "http://itunes.apple.com/app/{0}";

    public const string SHARE_APP_LINK_GOOGLE_FORMAT    = "http://play.google.com/store/apps/details?id={0}";
    public const string SHARE_APP_LINK_AMAZON_FORMAT    = "amzn://apps/android?p={0}";
    public const string SHARE_APP_LINK_IOS_FORMAT       = "http://appstore.com/daltetecllp/{0}";

    public const string UNITYADS_ID_ANDROID = "YOUR_UNITY_ADS_GAME_ID";

    /// <summary>
    /// Maps the language index to its key in the shared order (0 EN, 1 DE, 2 ES, 3 NL, 4 HU, 5 FR),
    /// which differs from the order of the constants above; any other index returns null.
    /// </summary>
    public static string GetPublicKeyFullVersion(int iLanguageIndex)
    {
        string sKey = null;
        switch (iLanguageIndex)
        {
            case 0: sKey = BASE64_PUBLIC_KEY_EN; break;
            case 1: sKey = BASE64_PUBLIC_KEY_DE; break;
            case 2: sKey = BASE64_PUBLIC_KEY_ES; break;
            case 3: sKey = BASE64_PUBLIC_KEY_NL; break;
            case 4: sKey = BASE64_PUBLIC_KEY_HU; break;
            case 5: sKey = BASE64_PUBLIC_KEY_FR; break;
        }
        return sKey;
    }

    /// <summary>
    /// Returns a two-slot array, with the banner ID in slot 0 and the interstitial ID in slot 1, in
    /// the shared 0–5 language order. If the platform matches neither store, or the index is
    /// outside 0–5, both slots stay null.
    /// </summary>
    public static string[] GetAdUnitIDs(int iLanguageIndex, string sDistributionPlatform)
    {
        string[] arAdIDs = new string[2];

        // The third argument makes the comparison ignore case, so "googleplay" also selects the
        // Google set, unlike the == checks elsewhere in this class.
        if (string.Compare(sDistributionPlatform, AB_DISTR_PLATFORM_GOOGLE, true) == 0)
        {
            switch (iLanguageIndex)
            {
                case 0:
                    arAdIDs[0] = GOOGLE_SPELLING_EN_AD_UNIT_ID;
                    arAdIDs[1] = GOOGLE_SPELLING_EN_AD_UNIT_ID_INTERSTITIAL;
                    break;
                case 1:
                    arAdIDs[0] = GOOGLE_SPELLING_DE_AD_UNIT_ID;
                    arAdIDs[1] = GOOGLE_SPELLING_DE_AD_UNIT_ID_INTERSTITIAL;
                    break;
                case 2:
                    arAdIDs[0] = GOOGLE_SPELLING_ES_AD_UNIT_ID;
                    arAdIDs[1] = GOOGLE_SPELLING_ES_AD_UNIT_ID_INTERSTITIAL;
                    break;
                case 3:
                    arAdIDs[0] = GOOGLE_SPELLING_NL_AD_UNIT_ID;
                    arAdIDs[1] = GOOGLE_SPELLING_NL_AD_UNIT_ID_INTERSTITIAL;
                    break;
                case 4:
                    arAdIDs[0] = GOOGLE_SPELLING_HU_AD_UNIT_ID;
                    arAdIDs[1] = GOOGLE_SPELLING_HU_AD_UNIT_ID_INTERSTITIAL;
                    break;
                case 5:
                    // Index 5 sets both slots to string.Empty, so callers get empty strings for it
                    // rather than null.
                    arAdIDs[0] = string.Empty;
                    arAdIDs[1] = string.Empty;
                    break;
            }
        }
        else if (string.Compare(sDistributionPlatform, AB_DISTR_PLATFORM_AMAZON, true) == 0)
        {
            switch (iLanguageIndex)
            {
                case 0:
                    arAdIDs[0] = AMAZON_SPELLING_EN_AD_UNIT_ID;
                    arAdIDs[1] = AMAZON_SPELLING_EN_AD_UNIT_ID_INTERSTITIAL;
                    break;
                case 1:
                    arAdIDs[0] = AMAZON_SPELLING_DE_AD_UNIT_ID;
                    arAdIDs[1] = AMAZON_SPELLING_DE_AD_UNIT_ID_INTERSTITIAL;
                    break;
                case 2:
                    arAdIDs[0] = AMAZON_SPELLING_ES_AD_UNIT_ID;
                    arAdIDs[1] = AMAZON_SPELLING_ES_AD_UNIT_ID_INTERSTITIAL;
                    break;
                case 3:
                    arAdIDs[0] = AMAZON_SPELLING_NL_AD_UNIT_ID;
                    arAdIDs[1] = AMAZON_SPELLING_NL_AD_UNIT_ID_INTERSTITIAL;
                    break;
                case 4:
                    // On Amazon, indexes 4 and 5 both set empty slots.
                    arAdIDs[0] = string.Empty;
                    arAdIDs[1] = string.Empty;
                    break;
                case 5:
                    arAdIDs[0] = string.Empty;
                    arAdIDs[1] = string.Empty;
                    break;
            }
        }

        return arAdIDs;
    }

    /// <summary>
    /// Returns the Android Unity Ads ID whatever Platform holds.
    /// </summary>
    public static string GetUnityAdsID()
    {
        return UNITYADS_ID_ANDROID;
    }

    public static EBuildType GetBuildType()
    {
        // The release type is read and lowercased on every call, so each Is...Version helper sees
        // the current value; a null releaseType would throw here.
        string sType = AppParameters.Get.releaseType.ToLowerInvariant();

        // Checks run in this order and the first match wins, so a release type containing both
        // "full" and "free" counts as FULL. The match ignores case, so "Free" counts as FREE.
        if (sType.Contains("full"))
        {
            return EBuildType.FULL;
        }
        else if (sType.Contains("free"))
        {
            return EBuildType.FREE;
        }
        else if (sType.Contains("dev"))
        {
            return EBuildType.DEV;
        }
        else if (sType.Contains("trial"))
        {
            return EBuildType.TRIAL;
        }
        else if (sType.Contains("lite"))
        {
            return EBuildType.LITE;
        }

        // Text that matches none of the five words falls through to TRIAL. For example, "Beta" or
        // an empty string gives TRIAL, which IsLimitedVersion then treats as limited.
        return EBuildType.TRIAL;
    }

    public static string GetReleaseType()
    {
        return AppParameters.Get.releaseType;
    }

    public static string GetDistributionPlatform()
    {
        return AppParameters.Get.distributionPlatform;
    }

    /// <summary>
    /// The links and ChangePackageNameEnding all get their package name through here, so with
    /// PATCH_BUNDLE_ID on, each of them sees the name with the distribution code inserted.
    /// </summary>
    public static string GetPackageName()
    {
        string sPackageName = AppParameters.Get.bundleIdentifier;

        return PATCH_BUNDLE_ID ? InsertDistributionCode(sPackageName) : sPackageName;
    }

    public static string GetAppName()
    {
        return AppParameters.Get.productName;
    }

    /// <summary>
    /// Derived from the current, possibly patched, package name by replacing its last segment.
    /// </summary>
    public static string GetPackageNameFree()
    {
        return ChangePackageNameEnding(".free");
    }

    public static string GetPackageNameFull()
    {
        if (string.IsNullOrEmpty(BUNDLE_ID_FULL_FORMAT))
        {
            return ChangePackageNameEnding(".full");
        }
        else
        {
            // The language code fills the {0} slot of BUNDLE_ID_FULL_FORMAT. For example, "en"
            // gives "com.daltetec.goo.spelling.en.v2.full". The suffix fallback above runs only if
            // that format is emptied.
            return string.Format(BUNDLE_ID_FULL_FORMAT, AppSettings.GetLanguageCode(-1));
        }
    }

    /// <summary>
    /// Replaces everything from the last dot onward, so the new ending must start with its own dot.
    /// For example, "com.example.app.full" with ".free" gives "com.example.app.free". A name with
    /// no dot, or whose only dot is its first character, comes back unchanged because iLastIndex is
    /// then -1 or 0.
    /// </summary>
    public static string ChangePackageNameEnding(string sNewEnding)
    {
        string sPackageName = GetPackageName();
        int iLastIndex = sPackageName.LastIndexOf(".");
        if (iLastIndex > 0)
        {
            sPackageName = sPackageName.Substring(0, iLastIndex);
            sPackageName += sNewEnding;
        }
        return sPackageName;
    }

    /// <summary>
    /// Matches the distribution platform with ==, so the match is case-sensitive. Any platform
    /// other than the three named ones returns the name as passed.
    /// </summary>
    public static string InsertDistributionCode(string sPackageName)
    {
        // add .goo, .ama or .sam between the company name and app name
        string sCompanyCode = string.Empty;
        string sNewPackageName = sPackageName;

        if (GetDistributionPlatform() == AppConfig.AB_DISTR_PLATFORM_GOOGLE)
        {
            sCompanyCode = "goo";
        }
        else if (GetDistributionPlatform() == AppConfig.AB_DISTR_PLATFORM_AMAZON)
        {
            sCompanyCode = "ama";
        }
        else if (GetDistributionPlatform() == AppConfig.AB_DISTR_PLATFORM_SAMSUNG)
        {
            sCompanyCode = "sam";
        }

        if (!string.IsNullOrEmpty(sCompanyCode))
        {
            // The insert point is the length of BUNDLE_BASE, so the package name must begin with
            // it and be at least that long, or Insert throws. For example,
            // "com.daltetec.spelling.en" gets ".goo" at index 12 and becomes
            // "com.daltetec.goo.spelling.en".
            int iIndex = BUNDLE_BASE.Length;
            sNewPackageName = sPackageName.Insert(iIndex, "." + sCompanyCode);
        }

        return sNewPackageName;
    }

    /// <summary>
    /// Returns a link only for iOS, or for Android with Google Play or Amazon. A Samsung build, or
    /// any build while Platform is PF_UNKNOWN, gets an empty string.
    /// </summary>
    public static string GetStoreLinkMoreApps()
    {
        string sLink = string.Empty;

        if (AppConfig.Platform == PF_ANDROID)
        {
            if (GetDistributionPlatform() == AB_DISTR_PLATFORM_GOOGLE)
            {
                sLink = MORE_APPS_LINK_GOOGLE;
            }
            else if (GetDistributionPlatform() == AB_DISTR_PLATFORM_AMAZON)
            {
                // The Amazon link carries the package name, so PATCH_BUNDLE_ID affects it.
                sLink = string.Format(MORE_APPS_LINK_AMAZON_FORMAT, GetPackageName());
            }
        }
        else if (AppConfig.Platform == PF_IOS)
        {
            sLink = MORE_APPS_LINK_IOS;
        }

        return sLink;
    }

    /// <summary>
    /// A null or empty argument makes the Android links use the build's own package name.
    /// </summary>
    public static string GetStoreLinkForApp(string sPackageNameIn = null)
    {
        string sLink = string.Empty;

        // use the package from the build parameters
        string sPackageName = sPackageNameIn;
        if (string.IsNullOrEmpty(sPackageName))
        {
            sPackageName = GetPackageName();
        }

        // As with the other link getters, distribution platforms other than Google Play and Amazon
        // leave the link empty.
        if (AppConfig.Platform == PF_ANDROID)
        {
            if (GetDistributionPlatform() == AB_DISTR_PLATFORM_GOOGLE)
            {
                sLink = string.Format(APP_LINK_GOOGLE_FORMAT, sPackageName);
            }
            else if (GetDistributionPlatform() == AB_DISTR_PLATFORM_AMAZON)
            {
                sLink = string.Format(APP_LINK_AMAZON_FORMAT, sPackageName);
            }
        }
        else if (AppConfig.Platform == PF_IOS)
        {
            sLink = string.Format(APP_LINK_IOS_FORMAT_ALT, sPackageNameIn);
        }

        return sLink;
    }

    /// <summary>
    /// The Android share links use the current package name, and the iOS link uses the product
    /// name. Any other platform, or any other Android store, gets an empty string.
    /// </summary>
    public static string GetShareLinkApp()
    {
        string sLink = string.Empty;

        if (AppConfig.Platform == PF_ANDROID)
        {
            if (GetDistributionPlatform() == AB_DISTR_PLATFORM_GOOGLE)
            {
                sLink = string.Format(SHARE_APP_LINK_GOOGLE_FORMAT, GetPackageName());
            }
            else if (GetDistributionPlatform() == AB_DISTR_PLATFORM_AMAZON)
            {
                sLink = string.Format(SHARE_APP_LINK_AMAZON_FORMAT, GetPackageName());
            }
        }
        else if (AppConfig.Platform == PF_IOS)
        {
            // The store address takes the product name in lower case without spaces.
            sLink = string.Format(SHARE_APP_LINK_IOS_FORMAT, GetAppName().Replace(" ", string.Empty).ToLowerInvariant());
        }

        return sLink;
    }

    /// <summary>
    /// Language codes match case-sensitively, so "EN" returns an empty string like any unknown
    /// code. A null code throws, because Equals is called on it.
    /// </summary>
    public static string GetAppIDiOS(string sLangCode, bool bFull)
    {
        string sAppID = string.Empty;

        if (sLangCode.Equals("en"))
        {
            sAppID = bFull ? APP_ID_ITUNES_EN_FULL : APP_ID_ITUNES_EN_FREE;
        }
        else if (sLangCode.Equals("nl"))
        {
            sAppID = bFull ? APP_ID_ITUNES_NL_FULL : APP_ID_ITUNES_NL_FREE;
        }
        else if (sLangCode.Equals("es"))
        {
            sAppID = bFull ? APP_ID_ITUNES_ES_FULL : APP_ID_ITUNES_ES_FREE;
        }
        else if (sLangCode.Equals("de"))
        {
            sAppID = bFull ? APP_ID_ITUNES_DE_FULL : APP_ID_ITUNES_DE_FREE;
        }
        else if (sLangCode.Equals("fr"))
        {
            sAppID = bFull ? APP_ID_ITUNES_FR_FULL : APP_ID_ITUNES_FR_FREE;
        }
        else if (sLangCode.Equals("hu"))
        {
            sAppID = bFull ? APP_ID_ITUNES_HU_FULL : APP_ID_ITUNES_HU_FREE;
        }

        return sAppID;
    }

    /// <summary>
    /// Each of these helpers reruns GetBuildType and so follows its first-match order. For example,
    /// a release type of "FullFree" is true for IsFullVersion and false for IsFreeVersion.
    /// </summary>
    public static bool IsFreeVersion()
    {
        return (GetBuildType() == EBuildType.FREE);
    }

    public static bool IsFullVersion()
    {
        return (GetBuildType() == EBuildType.FULL);
    }

    public static bool IsTrialVersion()
    {
        return (GetBuildType() == EBuildType.TRIAL);
    }

    public static bool IsLiteVersion()
    {
        return (GetBuildType() == EBuildType.LITE);
    }

    public static bool IsTrialOrLiteVersion()
    {
        return ((GetBuildType() == EBuildType.TRIAL) || (GetBuildType() == EBuildType.LITE));
    }

    public static bool IsDevVersion()
    {
        return (GetBuildType() == EBuildType.DEV);
    }

    /// <summary>
    /// On iOS a FREE build counts as limited. On any platform, including iOS, TRIAL and LITE builds
    /// count as limited too. FULL, DEV and non-iOS FREE builds do not.
    /// </summary>
    public static bool IsLimitedVersion()
    {
        bool bRet = false;

        if ((Platform == PF_IOS) && IsFreeVersion())
        {
            bRet = true;
        }
        else
        {
            bRet = IsTrialOrLiteVersion();
        }

        return bRet;
    }

    /// <summary>
    /// Both branches end in an AND with USE_COINS_IN_FREE_VERSION. The result is true only when
    /// that flag is true and, on Android, the build is also FREE; on other platforms the flag alone
    /// decides. With the flag false as declared, the result is false everywhere.
    /// </summary>
    public static bool ISCoinsVersion()
    {
        bool bCoins;

        if (Platform == PF_ANDROID)
        {
            bCoins = IsFreeVersion();
        }
        else
        {
            bCoins = USE_COINS_IN_FREE_VERSION;
        }

        return USE_COINS_IN_FREE_VERSION && bCoins;
    }

    /// <summary>
    /// Both this and MustShowUnityAds first need MustShowAds to pass, which already needs at least
    /// one of the two flags to be set.
    /// </summary>
    public static bool MustShowAdmobAds()
    {
        return (MustShowAds() && ADMOB_SHOW_ADS);
    }

    public static bool MustShowUnityAds()
    {
        return (MustShowAds() && UNITY_SHOW_ADS);
    }

    /// <summary>
    /// With the declared defaults, ADMOB_SHOW_ADS false and UNITY_SHOW_ADS true, an Android FREE
    /// build gets true here and from MustShowUnityAds, but false from MustShowAdmobAds.
    /// </summary>
    public static bool MustShowAds()
    {
        if (!ADMOB_SHOW_ADS && !UNITY_SHOW_ADS) 
        {
            return false;
        }

        bool bShow = false;

        // Only Android and WP8 can show ads; iOS, web, standalone and PF_UNKNOWN always give
        // false. Of the build types, only FREE and DEV pass the check below.
        if ((AppConfig.Platform == PF_ANDROID) || (AppConfig.Platform == PF_WP8))
        {
            bShow = (!IsFullVersion() && !IsTrialVersion() && !IsLiteVersion());
        }

        return bShow;
    }

    /// <summary>
    /// DEV builds use test ads, and DEV is also one of the two build types that MustShowAds lets
    /// through.
    /// </summary>
    public static bool UseTestAds()
    {
        return (GetBuildType() == EBuildType.DEV);
    }

    /// <summary>
    /// Joins APP_NAME, the platform type and the distribution platform with underscores and adds
    /// .txt. For example, a platform type of Android with GooglePlay gives a file named
    /// Spelling_V2_Android_GooglePlay.txt.
    /// </summary>
    public static string GetAdNetworkCfgURL()
    {
        return BAS_AD_NETWORK_CFG_BASE_URL + APP_NAME + "_" + AppParameters.Get.platformType + "_" + AppParameters.Get.distributionPlatform + ".txt";
    }

    /// <summary>
    /// Needs an exact, case-sensitive match to a member name such as "UNITY". Unknown text leaves
    /// eAdNetwork as it was, and a null argument throws because Equals is called on it.
    /// </summary>
    public static void SetAdNetworkByString(string sAdNetwork)
    {
        if (sAdNetwork.Equals(EAdNetwork.ADMOB.ToString()))
        {
            eAdNetwork = EAdNetwork.ADMOB;
        }
        else if (sAdNetwork.Equals(EAdNetwork.APPLE.ToString()))
        {
            eAdNetwork = EAdNetwork.APPLE;
        }
        else if (sAdNetwork.Equals(EAdNetwork.AMAZON.ToString()))
        {
            eAdNetwork = EAdNetwork.AMAZON;
        }
        else if (sAdNetwork.Equals(EAdNetwork.UNITY.ToString()))
        {
            eAdNetwork = EAdNetwork.UNITY;
        }
    }

    // platform indep "references"
    public const int PF_UNKNOWN     = -1;
    /// <summary>
    /// Codes compared against the Platform field throughout this class.
    /// </summary>
    public const int PF_ANDROID     = 0;
    public const int PF_IOS         = 1;
    public const int PF_WP8         = 2;
    public const int PF_WEB         = 3;
    public const int PF_STANDALONE  = 4;

    public const int DEV_SCREEN_WIDTH   = 1024;
    public const int DEV_SCREEN_HEIGHT  = 600;
    /// <summary>
    /// Equals 1024 / 600 = 1.7066667, the ratio of the two sizes above.
    /// </summary>
    public const float DEV_SCREEN_ASPECT_RATIO  = 1.7066667f;

    public const string AB_RELEASE_TYPE_FULL    = "Full";
    public const string AB_RELEASE_TYPE_FREE    = "Free";
    public const string AB_RELEASE_TYPE_DEV     = "Dev";
    public const string AB_RELEASE_TYPE_TRIAL   = "Trial";
    public const string AB_RELEASE_TYPE_LITE    = "Lite";

    /// <summary>
    /// The link getters and InsertDistributionCode compare these with ==, so the distribution
    /// platform must match these spellings exactly there; only GetAdUnitIDs ignores case.
    /// </summary>
    public const string AB_DISTR_PLATFORM_GOOGLE    = "GooglePlay";
    public const string AB_DISTR_PLATFORM_AMAZON    = "AmazonStore";
    public const string AB_DISTR_PLATFORM_SAMSUNG   = "SamsungAppStore";

    public static bool bUnityEditor = false;
    /// <summary>
    /// While this stays PF_UNKNOWN, the link getters return empty strings and MustShowAds returns
    /// false.
    /// </summary>
    public static int Platform = PF_UNKNOWN;
    /// <summary>
    /// In this class only InitPhysicalScreenSize sets this, and it only ever sets it to true.
    /// </summary>
    public static bool IsTablet = false;
    /// <summary>
    /// Stays 0 unless InitPhysicalScreenSize runs on Android with both DPI values positive.
    /// </summary>
    public static double dScreenSizeInches = 0;
    public static bool FirstBannerAdLoaded = false;
    public static bool SceneMustShowBannerAd = false;
    public static bool AppMustClose = false;

    /// <summary>
    /// Estimates the screen diagonal in inches from the pixel size and the per-axis DPI, then flags
    /// tablets. On any platform but Android it changes nothing.
    /// </summary>
    public static void InitPhysicalScreenSize()
    {
        if (AppConfig.Platform == PF_ANDROID)
        {
            // Requiring both DPI values to be positive also keeps the divisions below from
            // dividing by zero.
            if ((DisplayMetricsAndroid.XDPI > 0) && (DisplayMetricsAndroid.YDPI > 0))
            {
                double dInchesX = Screen.width / DisplayMetricsAndroid.XDPI;
                double dInchesY = Screen.height / DisplayMetricsAndroid.YDPI;

                double dX2 = System.Math.Pow(dInchesX, 2);
                double dY2 = System.Math.Pow(dInchesY, 2);

                // For example, 1024 by 600 pixels at 160 DPI gives 6.4 and 3.75 inches, and a
                // diagonal of sqrt(40.96 + 14.0625) ≈ 7.41, which counts as a tablet.
                dScreenSizeInches = System.Math.Sqrt(dX2 + dY2);

                // Both bounds are exclusive, so a diagonal of exactly 6.7 or 13 inches does not
                // set IsTablet.
                if ((dScreenSizeInches > 6.7) && (dScreenSizeInches < 13))
                    IsTablet = true;
            }
        }
    }

    /// <summary>
    /// Gathers the build type, platform, distribution platform, ad switches and the ad unit IDs for
    /// the current language into one block, and logs it with a single Debug.Log call.
    /// </summary>
    public static void LogAppInfo()
    {
        System.Text.StringBuilder sbInfo = new System.Text.StringBuilder();

        sbInfo.Append("******** APP INFO ******** >>>> CLICK HERE <<<<\n");
        sbInfo.Append(string.Format("Version type: {0}\n", GetBuildType().ToString()));
        sbInfo.Append(string.Format("Platform: {0}\n", AppParameters.Get.platformType));
        sbInfo.Append(string.Format("Distribution platform type: {0}\n\n", AppParameters.Get.distributionPlatform));

        // admob
        string[] arUnits = GetAdUnitIDs(AppSettings.language_index, GetDistributionPlatform());
        sbInfo.Append(string.Format("Show ads: {0}\n", MustShowAds()));
        sbInfo.Append(string.Format("Ads Netw.: {0}\n", eAdNetwork.ToString()));
        sbInfo.Append(string.Format("COPPA ads: {0}\n", ADMOB_COPPA_ON));
        // Slots 0 and 1 always exist, because GetAdUnitIDs returns a two-slot array; a null slot
        // formats as empty text.
        sbInfo.Append(string.Format("Banner ID: {0}\n", arUnits[0]));
        sbInfo.Append(string.Format("Interstitial ID: {0}\n", arUnits[1]));
        sbInfo.Append("******************** END APP INFO ******************");

        Debug.Log(sbInfo);
    }
}
