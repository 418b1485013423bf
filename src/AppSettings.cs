/*
 * Holds the player's settings as static fields. Load reads each setting from PlayerPrefs with a
 * default and picks the language; Save writes the settings back and flushes them. Load also reads
 * the game's language list, one code=name pair per line, and keeps the codes in file order, so
 * language_index and GetLanguageCode agree. Load must run before GetLanguageCode is called with an
 * index, because the code list starts empty.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// The player's settings, kept with PlayerPrefs, and the language of the game.
/// </summary>
public static class AppSettings
{
    public const string SPLASH_NAME = "splash_background";
    /// <summary>
    /// The most letter tiles a word gets: the longest word any setting allows.
    /// </summary>
    public const int MAX_WORD_LENGTH = 12;

    /// <summary>
    /// Each field that Load reads starts with the same default Load passes to PlayerPrefs.
    /// </summary>
    public static bool sound_enabled = true;
    public static bool practise_numbers = false;
    public static bool extra_letters = false;
    public static int max_letters = 6;
    public static int words_per_test = 10;
    public static bool use_uppercase_letters = false;
    public static int coins_collected = 0;
    public static bool retry_exercise = false;
    public static int view_words_word_nr = 0;
    public static int app_usage = 0;
    public static string selected_language_code;
    public static int language_index = 0;

    public static void Load()
    {
        // Booleans are stored as 1 or 0, and only a stored 1 reads as true.
        sound_enabled = PlayerPrefs.GetInt("sound_enabled", 1) == 1;
        practise_numbers = PlayerPrefs.GetInt("practise_numbers", 0) == 1;
        extra_letters = PlayerPrefs.GetInt("extra_letters", 0) == 1;
        max_letters = PlayerPrefs.GetInt("max_letters", 6);
        words_per_test = PlayerPrefs.GetInt("words_per_test", 10);
        use_uppercase_letters = PlayerPrefs.GetInt("use_uppercase_letters", 0) == 1;
        coins_collected = PlayerPrefs.GetInt("coins_collected", 0);
        view_words_word_nr = PlayerPrefs.GetInt("view_words_word_nr", 0);
        app_usage = PlayerPrefs.GetInt("app_usage", 0);

        // The saved language, else the system's language when the game has it, else the first.
        List<string> listCodes = new List<string>();
        string sSystemCode = null;
        // Each line that matches the system language sets the system code, so when several lines
        // match, the last one wins.
        StringReader reader = new StringReader(Resources.Load<TextAsset>(AppConfig.APP_LANGUAGE_FILE).text);
        string sLine;
        while ((sLine = reader.ReadLine()) != null)
        {
            // "code=SystemLanguage", e.g. "de=German"
            string[] arrParts = sLine.Split('=');
            // A line without exactly one = is skipped and adds no code.
            if (arrParts.Length != 2) continue;
            listCodes.Add(arrParts[0]);
            if (arrParts[1] == Application.systemLanguage.ToString()) sSystemCode = arrParts[0];
        }
        // The list is replaced whole, so its order is the file's line order.
        m_listLanguageCodes = listCodes;

        string sCode = PlayerPrefs.GetString("selected_language_code", string.Empty);
        // A saved code missing from the list is replaced by a listed one, so language_index is
        // never -1 because of a stale code.
        if (!listCodes.Contains(sCode))
        {
            sCode = sSystemCode ?? listCodes[0];
        }
        selected_language_code = sCode;
        language_index = listCodes.IndexOf(sCode);
    }

    public static void Save()
    {
        PlayerPrefs.SetInt("sound_enabled", sound_enabled ? 1 : 0);
        PlayerPrefs.SetInt("practise_numbers", practise_numbers ? 1 : 0);
        PlayerPrefs.SetInt("extra_letters", extra_letters ? 1 : 0);
        PlayerPrefs.SetInt("max_letters", max_letters);
        PlayerPrefs.SetInt("words_per_test", words_per_test);
        PlayerPrefs.SetInt("use_uppercase_letters", use_uppercase_letters ? 1 : 0);
        PlayerPrefs.SetInt("coins_collected", coins_collected);
        PlayerPrefs.SetInt("view_words_word_nr", view_words_word_nr);
        PlayerPrefs.SetInt("app_usage", app_usage);
        // The language is saved by its code, not its index, so adding lines to the language file
        // does not change the saved choice.
        PlayerPrefs.SetString("selected_language_code", selected_language_code);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// -1 gives the selected language's code, another index that language's code.
    /// </summary>
    public static string GetLanguageCode(int iIndex = -1)
    {
        // A non-negative index reads the list Load built, in file order.
        return (iIndex < 0) ? selected_language_code : m_listLanguageCodes[iIndex];
    }

    private static List<string> m_listLanguageCodes = new List<string>();
}
