/*
 * Walks through the first-run notice, its links and the child lock in front of them, the iOS
 * splash and the main menu. Start gives a fresh run at a named scene, and StartAtMenu begins past
 * the notice.
 */
using PygmyMonkey.AdvancedBuilder;
using Xunit;

public class StartupTests : GameTest
{
    [Fact]
    public void FirstRunNoticeAgreeGoesOnAndIsRemembered()
    {
        string sScreen = Start("Startup");
        Assert.Contains("PleaseRead: \"Please read the following before you continue.\"", sScreen);
        Assert.Contains("CookieLaw: \"Cookies and advertising: This app shows ads", sScreen);
        Assert.Contains("> link opened: " + AppConfig.EULA_URL, Do("click EULA"));
        Assert.Contains("> link opened: " + AppConfig.PRIVACY_URL, Do("click Privacy"));
        Assert.Contains("== Splash ==", Do("click Agree"));
        Assert.Contains("[Exercises] \"Exercises\"", Do("wait 2.1"));

        // A new Player on the same data directory goes straight to Splash, because the agreement
        // was kept.
        m_player = new Player(m_sDataDir, false, "Startup");
        Assert.Contains("== Splash ==", Do("wait 0.1"));
    }

    [Fact]
    public void DontAgreeQuits()
    {
        Start("Startup");
        Assert.Contains("> quit", Do("click DontAgree"));
        // Quitting is only reported: the notice stays on screen with its Agree button.
        Assert.Contains("[Agree]", Do("wait 0.1"));
    }

    [Fact]
    public void ChildLockGuardsTheLinksInADevBuild()
    {
        AppParameters.Get.releaseType = AppConfig.AB_RELEASE_TYPE_DEV;
        Start("Startup");
        Assert.Contains("HoldFor: \"3 seconds\"", Do("click EULA"));
        // Releasing ChildLock after 1 s of the 3 s it needs closes the lock without opening the
        // link.
        string sScreen = Do("press ChildLock", "wait 1", "release ChildLock");
        Assert.DoesNotContain("ChildLock", sScreen);
        Assert.DoesNotContain("link opened", sScreen);
        Do("click EULA");
        Assert.DoesNotContain("HoldFor", Do("click Close"));
        Do("click Privacy", "press ChildLock");
        Assert.Contains("> link opened: " + AppConfig.PRIVACY_URL, Do("wait 3.1"));
        // Releasing after the link has opened does not open it a second time.
        Assert.DoesNotContain("link opened", Do("release ChildLock"));
    }

    [Fact]
    public void OniOSTheSplashIsLongerAndTheLinkIsiOSs()
    {
        AppParameters.Get.platformType = "iOS";
        Start("Startup");
        Do("click EULA", "press ChildLock");
        Assert.Contains("> link opened: " + AppConfig.EULA_IOS_URL, Do("wait 3.1"));
        Assert.Contains("== Splash_iOS ==", Do("click Agree"));
        // The iOS splash is still shown after 4.5 s and gives way to MenuMain by 5.1 s.
        Assert.Contains("== Splash_iOS ==", Do("wait 4.5"));
        Assert.Contains("== MenuMain ==", Do("wait 0.6"));
    }

    [Fact]
    public void MainMenuLeadsToSelectionAndInformationAndEscapeQuits()
    {
        Assert.Contains("== MenuMain ==", StartAtMenu());
        Assert.Contains("== GameSelection ==", Do("click Exercises"));
        Assert.Contains("== MenuMain ==", Do("click Exit"));
        Assert.Contains("== Information ==", Do("click Information"));
        Assert.Contains("== MenuMain ==", Do("click Exit"));
        Assert.Contains("> quit", Do("key Escape"));
    }
}
