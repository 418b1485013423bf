// Stand-in for Unity Ads (UnityEngine.Advertisements), whose ad service is not rebuilt: no network;
// a video shown is reported to the player.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool isInitialized;
        private static bool m_bTestMode;

        public static void Initialize(string sGameId, bool bTestMode)
        {
            isInitialized = true;
            m_bTestMode = bTestMode;
        }

        public static bool IsReady() { return isInitialized; }

        public static void Show()
        {
            Engine.Report("video ad shown (Unity Ads" + (m_bTestMode ? ", test mode)" : ")"));
        }
    }
}
