using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using ArabicSupport;

/// <summary>
/// The texts of one language, read from its Android strings.xml in Resources.
/// </summary>
public static class AndroidStringsReader
{
    private const string STRINGS_PATH = "strings/strings_";
    private static readonly string[] RIGHT_TO_LEFT_CODES = { "ar", "he", "fa", "ur" };

    public static bool IsRight2Left = false;
    private static Dictionary<string, string> m_dictStrings = new Dictionary<string, string>();

    public static void InitLocalization(string sLanguageCode)
    {
        IsRight2Left = Array.IndexOf(RIGHT_TO_LEFT_CODES, sLanguageCode) >= 0;
        m_dictStrings = new Dictionary<string, string>();

        XmlDocument xmlStrings = new XmlDocument();
        xmlStrings.LoadXml(Resources.Load<TextAsset>(STRINGS_PATH + sLanguageCode).text);
        foreach (XmlNode node in xmlStrings.SelectNodes("/resources/string"))
        {
            // Android escapes quotes and line breaks with a backslash.
            string sValue = node.InnerText.Replace("\\n", "\n").Replace("\\'", "'").Replace("\\\"", "\"");
            m_dictStrings[node.Attributes["name"].Value] = sValue;
        }
    }

    /// <summary>
    /// A key the language doesn't have comes back as itself.
    /// </summary>
    public static string GetString(string sKey, bool bFixRTL = false)
    {
        string sValue;
        if (!m_dictStrings.TryGetValue(sKey, out sValue))
        {
            return sKey;
        }
        return (bFixRTL && IsRight2Left) ? ArabicFixer.Fix(sValue) : sValue;
    }
}
