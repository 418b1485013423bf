/*
 * Checks, without running any scene, how AppConfig derives build type, package names, links and ad
 * rules from the static AppParameters.Get fields and AppConfig.Platform. It also checks how
 * AppSettings keeps its fields in PlayerPrefs, how the language is chosen, and what
 * AndroidStringsReader returns. The tests change those statics in place and in order, so each
 * assertion holds for the values set just above it.
 */
using System.Globalization;
using PygmyMonkey.AdvancedBuilder;
using UnityEngine;
using Xunit;

public class ConfigTests : GameTest
{
    [Theory]
    [InlineData("Full", AppConfig.EBuildType.FULL)]
    [InlineData("Free", AppConfig.EBuildType.FREE)]
    [InlineData("Dev", AppConfig.EBuildType.DEV)]
    [InlineData("Trial", AppConfig.EBuildType.TRIAL)]
    [InlineData("Lite", AppConfig.EBuildType.LITE)]
    [InlineData("Beta", AppConfig.EBuildType.TRIAL)]
    public void BuildTypeFromReleaseType(string sReleaseType, AppConfig.EBuildType eBuildType)
    {
        AppParameters.Get.releaseType = sReleaseType;
        Assert.Equal(eBuildType, AppConfig.GetBuildType());
    }

    [Fact]
    public void PackagesLinksAndAdsFollowPlatformStoreAndBuild()
    {
        AppSettings.Load();
        AppConfig.Platform = AppConfig.PF_ANDROID;
        Assert.Equal("com.daltetec.goo.spelling.en.v2.full", AppConfig.GetPackageNameFull());
        Assert.Equal("com.daltetec.goo.spelling.en.v2.free", AppConfig.GetPackageNameFree());
        Assert.Equal("http://play.google.com/store/apps/details?id=com.daltetec.goo.spelling.en.v2.free", AppConfig.GetShareLinkApp());
        // With the release type the test starts with, Android shows ads and is not a limited
        // version; switching to iOS further down flips both answers.
        Assert.True(AppConfig.MustShowAds());
        Assert.False(AppConfig.IsLimitedVersion());
        AppParameters.Get.distributionPlatform = AppConfig.AB_DISTR_PLATFORM_AMAZON;
        Assert.Equal("amzn://apps/android?p=a.b", AppConfig.GetStoreLinkForApp("a.b"));
        Assert.Equal(new[] { AppConfig.AMAZON_SPELLING_DE_AD_UNIT_ID, AppConfig.AMAZON_SPELLING_DE_AD_UNIT_ID_INTERSTITIAL }, AppConfig.GetAdUnitIDs(1, "amazonstore"));
        AppConfig.Platform = AppConfig.PF_IOS;
        Assert.Equal("http://appstore.com/daltetecllp/spelling", AppConfig.GetShareLinkApp());
        Assert.False(AppConfig.MustShowAds());
        Assert.True(AppConfig.IsLimitedVersion());
        AppConfig.Platform = AppConfig.PF_ANDROID;
        // A full release on Android shows no ads, although the same platform showed them above.
        AppParameters.Get.releaseType = AppConfig.AB_RELEASE_TYPE_FULL;
        Assert.False(AppConfig.MustShowAds());
    }

    [Fact]
    public void SettingsAreKeptAcrossSaveAndLoad()
    {
        AppSettings.Load();
        AppSettings.max_letters = 10;
        AppSettings.extra_letters = true;
        AppSettings.selected_language_code = "nl";
        AppSettings.Save();
        // Changed after Save, so the asserts prove that Load reads the stored values back instead
        // of leaving the fields as they were.
        AppSettings.max_letters = 4;
        AppSettings.extra_letters = false;
        AppSettings.Load();
        Assert.Equal(10, AppSettings.max_letters);
        Assert.True(AppSettings.extra_letters);
        Assert.Equal("nl", AppSettings.GetLanguageCode());
        // The saved code nl is expected at language index 3, and index 4 maps to hu.
        Assert.Equal(3, AppSettings.language_index);
        Assert.Equal("hu", AppSettings.GetLanguageCode(4));
    }

    [Fact]
    public void LanguageIsTheSavedOneElseTheSystemsElseTheFirst()
    {
        CultureInfo cultureBefore = CultureInfo.CurrentUICulture;
        try
        {
            // "xx" is not a known language, so Load falls back to the UI culture's language, de
            // from de-AT; ja is not in the list either, so the first language, en, is used.
            PlayerPrefs.SetString("selected_language_code", "xx");
            CultureInfo.CurrentUICulture = new CultureInfo("de-AT");
            AppSettings.Load();
            Assert.Equal("de", AppSettings.GetLanguageCode());
            CultureInfo.CurrentUICulture = new CultureInfo("ja-JP");
            AppSettings.Load();
            Assert.Equal("en", AppSettings.GetLanguageCode());
        }
        finally
        {
            // CurrentUICulture belongs to the running thread, so it is put back for tests that
            // later run on the same thread.
            CultureInfo.CurrentUICulture = cultureBefore;
        }
    }

    [Fact]
    public void StringsOfALanguage()
    {
        AndroidStringsReader.InitLocalization("fr");
        Assert.Equal("J'accepte", AndroidStringsReader.GetString("licinfo_i_agree", true));
        // An unknown key comes back as the key itself.
        Assert.Equal("no_such_key", AndroidStringsReader.GetString("no_such_key"));
        Assert.False(AndroidStringsReader.IsRight2Left);
        AndroidStringsReader.InitLocalization("de");
        Assert.Equal("an", AndroidStringsReader.GetString("settings_on"));
    }
}
