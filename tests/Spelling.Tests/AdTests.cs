/*
 * Runs the ad-settings checks against a Python script that StartServer launches on a free loopback
 * port. The game's downloads reach the script because its address is put in http_proxy, and the
 * WWW stub reads that variable for each request. Each test writes the settings text and starts the
 * game at PreStartup. It then waits until Startup or MenuMain opens and checks the AppConfig
 * fields the settings should set, or the ad lines the screen reports.
 * WithTheServerDownStartupStillOpens starts no script. Dispose stops the script before the base
 * cleanup runs.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>
/// The ad settings from the app-config server stand-in on this machine, and the ads the scenes ask
/// for. PreStartup counts its waits in frames, so these run in real time.
/// </summary>
public class AdTests : GameTest
{
    private Process m_server;

    /// <summary>
    /// Serves sSettings as this build's file; the game's downloads go through it as their proxy.
    /// </summary>
    private void StartServer(string sSettings)
    {
        string sFolder = Path.Combine(m_sDataDir, "appconfig");
        Directory.CreateDirectory(sFolder);
        File.WriteAllText(Path.Combine(sFolder, "Spelling_V2_Android_GooglePlay.txt"), sSettings);
        // Binding to port 0 makes the system pick a free port. The listener is closed again at
        // once so the script can take that number.
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int iPort = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        string sScript = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../../stubs/appconfig/serve.py"));
        m_server = Process.Start(new ProcessStartInfo("python3", sScript + " " + iPort + " " + sFolder) { RedirectStandardError = true });
        // Standard error is redirected and drained by an empty handler, so the script's messages
        // stay out of the test output and its pipe never fills up and stalls it.
        m_server.ErrorDataReceived += (sender, args) => { };
        m_server.BeginErrorReadLine();
        // Polls up to 100 times with 50 ms between tries, about 5 s in all, until a connection
        // succeeds; if the script never listens, the test goes on and the game's download fails
        // instead.
        for (int i = 0; i < 100 && !Listening(iPort); i++) Thread.Sleep(50);
        // Set only after the script listens, so the first download the game starts goes to a live
        // port.
        Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + iPort);
    }

    private static bool Listening(int iPort)
    {
        try
        {
            // A connect that completes means something is listening; a refused connection throws
            // SocketException and counts as not yet.
            using (TcpClient client = new TcpClient("127.0.0.1", iPort)) return true;
        }
        catch (SocketException)
        {
            return false;
        }
    }

    private string StartRealTime(string sFirstScene, int iAppUsage = 0)
    {
        // app_usage is stored and saved before the Player is created; with 1 the test below
        // reaches MenuMain after two waits, while with 0 the game stops at Startup.
        PlayerPrefs.SetInt("app_usage", iAppUsage);
        PlayerPrefs.Save();
        m_player = new Player(m_sDataDir, true, sFirstScene);
        return m_player.Screen();
    }

    [Fact]
    public void AdNetworkAndCOPPAAreTakenFromTheServer()
    {
        StartServer("[AD_NETWORK]\nUNITY\n[COPPA]\n0\n");
        Assert.Contains("== PreStartup ==", StartRealTime("PreStartup"));
        Assert.Contains("== Startup ==", Do("wait 2.3"));
        Assert.Equal(AppConfig.EAdNetwork.UNITY, AppConfig.eAdNetwork);
        Assert.False(AppConfig.ADMOB_COPPA_ON);
    }

    [Fact]
    public void UnknownValuesChangeNothing()
    {
        // "Unity" is not in the upper case the first test uses, and COPPA 2 is neither 0 nor 1, so
        // ADMOB and COPPA on, the values seen without settings, are expected to stay.
        StartServer("[AD_NETWORK]\nUnity\n[COPPA]\n2\n");
        StartRealTime("PreStartup");
        Assert.Contains("== Startup ==", Do("wait 2.3"));
        Assert.Equal(AppConfig.EAdNetwork.ADMOB, AppConfig.eAdNetwork);
        Assert.True(AppConfig.ADMOB_COPPA_ON);
    }

    [Fact]
    public void WithTheServerDownStartupStillOpens()
    {
        StartRealTime("PreStartup");
        Assert.Contains("== Startup ==", Do("wait 2.3"));
        Assert.Equal(AppConfig.EAdNetwork.ADMOB, AppConfig.eAdNetwork);
    }

    [Fact]
    public void LeavingAGameShowsAVideoNotSoonerThanTheSetTime()
    {
        StartServer("[AD_NETWORK]\nUNITY\n[COPPA]\n1\n");
        StartRealTime("PreStartup", 1);
        Assert.Contains("== MenuMain ==", Do("wait 2.3", "wait 2.3"));
        Assert.Contains("> video ad shown (Unity Ads)", Do("click Exercises", "click GameLearn", "click Exit"));
        // Leaving a game again right away shows no video, because the set time since the last one
        // has not passed.
        Assert.DoesNotContain("video ad", Do("click GameLearn", "click Exit"));
    }

    [Fact]
    public void AdMobBannerAndInterstitialWhenSwitchedOn()
    {
        // The three AdMob switches are static fields set before the menu starts, so the scenes
        // already read them as on.
        AppConfig.ADMOB_SHOW_ADS = AppConfig.ADMOB_SHOW_BANNERS = AppConfig.ADMOB_SHOW_INTERSTITIALS = true;
        StartAtMenu();
        Assert.Contains("> banner ad shown: " + AppConfig.GOOGLE_SPELLING_EN_AD_UNIT_ID, Do("click Exercises"));
        Assert.Contains("> interstitial ad shown: " + AppConfig.GOOGLE_SPELLING_EN_AD_UNIT_ID_INTERSTITIAL, Do("click GameRead", "click InfoDialog", "click Exit"));
    }

    public override void Dispose()
    {
        if (m_server != null)
        {
            // Kill followed by WaitForExit makes sure the script has ended and freed its port
            // before the next test starts another.
            m_server.Kill();
            m_server.WaitForExit();
        }
        base.Dispose();
    }
}
