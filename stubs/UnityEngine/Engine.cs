// Not a Unity type: what the player needs to drive this engine stand-in. It registers each scene's
// builder, runs a frame (scene load, Start, Update, coroutines, Destroy), and collects what
// happened outside the screen (links opened, ads shown, quit) for the player to print.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> m_listRoots = new List<GameObject>();
        internal static List<Object> m_listDestroy = new List<Object>();
        internal static bool m_bBuilding;
        private static Dictionary<string, Action> m_dictScenes = new Dictionary<string, Action>();
        private static string m_sPendingScene;

        public static string ActiveScene { get; private set; }
        public static List<string> Events = new List<string>();
        public static bool QuitRequested;

        public static IList<GameObject> Roots { get { return m_listRoots; } }
        public static bool SceneLoadPending { get { return m_sPendingScene != null; } }

        public static void RegisterScene(string sName, Action build)
        {
            m_dictScenes[sName] = build;
        }

        public static void Report(string sWhat)
        {
            Events.Add(sWhat);
        }

        public static void Reset()
        {
            m_listRoots.Clear();
            m_listDestroy.Clear();
            m_sPendingScene = null;
            ActiveScene = null;
            Events.Clear();
            QuitRequested = false;
        }

        internal static void RequestScene(string sName)
        {
            if (m_dictScenes.ContainsKey(sName)) m_sPendingScene = sName;
            else Debug.LogError("Scene '" + sName + "' couldn't be loaded because it has not been added to the build settings");
        }

        public static void RunFrame(float fDeltaTime)
        {
            Time.deltaTime = fDeltaTime;
            Time.time += fDeltaTime;
            Time.frameCount++;
            if (m_sPendingScene != null) LoadPendingScene();

            foreach (MonoBehaviour mb in AliveBehaviours())
            {
                if (!mb.m_bStarted && mb.m_bAwoken && !mb.m_bDestroyed)
                {
                    mb.m_bStarted = true;
                    mb.Call("Start");
                }
            }
            // Only Start and Update are called here. FixedUpdate and LateUpdate, which Unity's
            // player loop also calls, never run.
            foreach (MonoBehaviour mb in AliveBehaviours())
            {
                if (mb.m_bStarted && !mb.m_bDestroyed) mb.Call("Update");
            }
            // Behaviours under an inactive object are not collected, so their coroutines pause and
            // resume once the object is active again. Unity stops the coroutines when the object
            // is deactivated.
            foreach (MonoBehaviour mb in AliveBehaviours())
            {
                foreach (Coroutine co in mb.m_listCoroutines.ToArray()) co.Step();
                mb.m_listCoroutines.RemoveAll(co => co.m_bDone);
            }
            Input.EndFrame();
            DestroyPending();
        }

        private static List<MonoBehaviour> AliveBehaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in m_listRoots.ToArray()) go.CollectAlive(list);
            return list;
        }

        private static void LoadPendingScene()
        {
            string sScene = m_sPendingScene;
            m_sPendingScene = null;
            m_listDestroy.AddRange(m_listRoots);
            DestroyPending();
            m_listRoots.Clear();
            ActiveScene = sScene;
            m_bBuilding = true;
            try
            {
                m_dictScenes[sScene]();
            }
            finally
            {
                m_bBuilding = false;
            }
            foreach (GameObject go in m_listRoots.ToArray()) go.AwakeTree();
        }

        private static void DestroyPending()
        {
            Object[] arrDestroy = m_listDestroy.ToArray();
            m_listDestroy.Clear();
            foreach (Object obj in arrDestroy)
            {
                if (obj is GameObject go)
                {
                    if (go.transform.parent != null) go.transform.parent.m_listChildren.Remove(go.transform);
                    m_listRoots.Remove(go);
                    go.DestroyTree();
                }
                else if (obj is Component c)
                {
                    c.gameObject.m_listComponents.Remove(c);
                    c.m_bDestroyed = true;
                }
                else
                {
                    obj.m_bDestroyed = true;
                }
            }
        }
    }
}
