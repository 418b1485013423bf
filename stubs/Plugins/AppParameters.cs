// Stand-in for the build plug-in's AppParameters (PygmyMonkey.AdvancedBuilder), which can't be had:
// the parameters of this build, read from the build-parameters file that ships in Resources
// ("key=value" lines).
using System.IO;
using System.Reflection;
using UnityEngine;

namespace PygmyMonkey.AdvancedBuilder
{
    public class AppParameters
    {
        private const string PARAMETERS_FILE = "app_parameters";
        private static AppParameters m_instance;

        public string releaseType;
        public string distributionPlatform;
        public string platformType;
        public string bundleIdentifier;
        public string productName;
        public string bundleVersion;

        public static AppParameters Get
        {
            get
            {
                if (m_instance == null)
                {
                    m_instance = new AppParameters();
                    StringReader reader = new StringReader(Resources.Load<TextAsset>(PARAMETERS_FILE).text);
                    string sLine;
                    while ((sLine = reader.ReadLine()) != null)
                    {
                        string[] arrParts = sLine.Split(new[] { '=' }, 2);
                        FieldInfo fieldInfo = typeof(AppParameters).GetField(arrParts[0].Trim());
                        if (arrParts.Length == 2 && fieldInfo != null) fieldInfo.SetValue(m_instance, arrParts[1].Trim());
                    }
                }
                return m_instance;
            }
        }
    }
}
