// Stand-in for the Unity engine's PlayerPrefs (kept in a file in Application.persistentDataPath)
// and Resources (loaded from the Resources folder beside the build: text files and .bytes as
// TextAsset, PNG images as Texture2D or Sprite).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private const string FILE_NAME = "playerprefs.txt";
        private static Dictionary<string, string> m_dictValues;

        private static string FilePath { get { return Path.Combine(Application.persistentDataPath, FILE_NAME); } }

        private static Dictionary<string, string> Values
        {
            get
            {
                if (m_dictValues == null)
                {
                    m_dictValues = new Dictionary<string, string>();
                    if (File.Exists(FilePath))
                    {
                        foreach (string sLine in File.ReadAllLines(FilePath))
                        {
                            int iTab = sLine.IndexOf('\t');
                            if (iTab > 0) m_dictValues[sLine.Substring(0, iTab)] = sLine.Substring(iTab + 1);
                        }
                    }
                }
                return m_dictValues;
            }
        }

        internal static void Reload() { m_dictValues = null; }

        public static int GetInt(string sKey, int iDefault = 0)
        {
            int iValue;
            return Values.ContainsKey(sKey) && int.TryParse(Values[sKey], NumberStyles.Integer, CultureInfo.InvariantCulture, out iValue) ? iValue : iDefault;
        }

        public static string GetString(string sKey, string sDefault = "")
        {
            return Values.ContainsKey(sKey) ? Values[sKey] : sDefault;
        }

        public static void SetInt(string sKey, int iValue) { Values[sKey] = iValue.ToString(CultureInfo.InvariantCulture); }
        public static void SetString(string sKey, string sValue) { Values[sKey] = sValue ?? string.Empty; }

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            List<string> listLines = new List<string>();
            // Line breaks in a value turn into spaces when saved, so a value read back after
            // Reload can differ from the one set, unlike Unity, which returns stored strings
            // unchanged.
            foreach (KeyValuePair<string, string> kv in Values) listLines.Add(kv.Key + "\t" + kv.Value.Replace("\n", " "));
            File.WriteAllLines(FilePath, listLines);
        }
    }

    public static class Resources
    {
        private static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        public static T Load<T>(string sPath) where T : Object { return Load(sPath, typeof(T)) as T; }

        private static Object Load(string sPath, Type type)
        {
            string sDir = Path.Combine(Root, Path.GetDirectoryName(sPath));
            string sName = Path.GetFileName(sPath);
            if (!Directory.Exists(sDir)) return null;
            foreach (string sFile in Directory.GetFiles(sDir, sName + ".*"))
            {
                byte[] arrBytes = File.ReadAllBytes(sFile);
                if (Path.GetExtension(sFile) == ".png")
                {
                    if (type != typeof(Texture2D) && type != typeof(Sprite) && type != typeof(Object)) continue;
                    Texture2D texture = new Texture2D(2, 2) { name = sName };
                    texture.LoadImage(arrBytes);
                    if (type != typeof(Sprite)) return texture;
                    return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
                }
                // Every file that is not a PNG comes back as a TextAsset, whatever its extension,
                // while Unity makes TextAssets only from text and .bytes files.
                if (type == typeof(TextAsset) || type == typeof(Object)) return new TextAsset(arrBytes) { name = sName };
            }
            return null;
        }
    }
}
