/*
 * Base class for tests that each get a fresh data folder in the temp directory. The constructor
 * resets the static build, ad and retry settings, points PlayerPrefs at that folder and selects
 * English. Start or StartAtMenu then saves extra settings and builds the player, Do sends it
 * commands, and TextOf and PictureOf read objects by name. Dispose resets the engine and deletes
 * the folder. Because this state is static, the assembly's tests run one at a time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using PygmyMonkey.AdvancedBuilder;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game in the player, as the shipped Free Android build with fresh settings, and no
/// download leaves this machine.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string m_sDataDir = Path.Combine(Path.GetTempPath(), "spelling-test-" + Guid.NewGuid().ToString("N"));
    protected Player m_player;

    protected GameTest()
    {
        AppParameters.Get.releaseType = AppConfig.AB_RELEASE_TYPE_FREE;
        AppParameters.Get.platformType = "Android";
        AppParameters.Get.distributionPlatform = AppConfig.AB_DISTR_PLATFORM_GOOGLE;
        AppConfig.Platform = AppConfig.PF_UNKNOWN;
        AppConfig.eAdNetwork = AppConfig.EAdNetwork.ADMOB;
        AppConfig.ADMOB_COPPA_ON = true;
        AppConfig.ADMOB_SHOW_ADS = AppConfig.ADMOB_SHOW_BANNERS = AppConfig.ADMOB_SHOW_INTERSTITIALS = false;
        AppSettings.retry_exercise = false;
        Advertisement.isInitialized = false;
        // Requests made through http_proxy go to a local address instead of the network.
        Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:9");
        // The setter reloads PlayerPrefs, so it must run before the language setting below, which
        // then belongs to this test's folder.
        Application.persistentDataPath = m_sDataDir;
        PlayerPrefs.SetString("selected_language_code", "en");
    }

    /// <summary>
    /// Saves settings as an earlier launch would have, then starts the player at the scene.
    /// </summary>
    protected string Start(string sFirstScene, params (string, object)[] arrSettings)
    {
        foreach ((string sKey, object oValue) in arrSettings)
        {
            // An int goes through SetInt, and any other value is cast to string, so a value of
            // another type throws InvalidCastException.
            if (oValue is int iValue) PlayerPrefs.SetInt(sKey, iValue);
            else PlayerPrefs.SetString(sKey, (string)oValue);
        }
        // The settings are saved before the player is built, so it finds them as an earlier launch
        // would have left them.
        PlayerPrefs.Save();
        m_player = new Player(m_sDataDir, false, sFirstScene);
        return m_player.Screen();
    }

    /// <summary>
    /// A later launch, through the splash to the main menu.
    /// </summary>
    protected string StartAtMenu(params (string, object)[] arrSettings)
    {
        // app_usage is appended after the caller's settings and is stored last, so it overrides
        // any app_usage the caller passed.
        List<(string, object)> list = new List<(string, object)>(arrSettings) { ("app_usage", 1) };
        Start("Startup", list.ToArray());
        return Do("wait 2.5");
    }

    protected string Do(params string[] arrCommands)
    {
        string sScreen = null;
        // Only the screen after the last command is returned, and null if no command is given.
        foreach (string sCommand in arrCommands) sScreen = m_player.Execute(sCommand);
        return sScreen;
    }

    protected static string TextOf(string sName)
    {
        return Player.Find(sName).GetComponent<Text>().text;
    }

    protected static string PictureOf(string sName)
    {
        return Player.Find(sName).GetComponent<Image>().sprite.name;
    }

    public virtual void Dispose()
    {
        Engine.Reset();
        // The whole test folder and its contents are removed, if the run created it.
        if (Directory.Exists(m_sDataDir)) Directory.Delete(m_sDataDir, true);
    }
}
