// Stand-in for the Unity engine's GameObject: components, the active state of the hierarchy and
// SendMessage by method name.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class GameObject : Object
    {
        internal List<Component> m_listComponents = new List<Component>();
        internal bool m_bActiveSelf = true;
        private Transform m_transform;

        public GameObject() : this("GameObject") { }

        public GameObject(string sName)
        {
            name = sName;
            // Every object gets a RectTransform in this stub. A GameObject made with new in Unity
            // gets a plain Transform.
            m_transform = new RectTransform();
            m_transform.m_gameObject = this;
            m_listComponents.Add(m_transform);
            Engine.m_listRoots.Add(this);
        }

        public Transform transform { get { return m_transform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return m_bActiveSelf; } }

        public bool activeInHierarchy
        {
            get { return m_bActiveSelf && (m_transform.parent == null || m_transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// OnEnable and OnDisable are never sent in this stub. Unity sends them as the object
        /// becomes active or inactive in the hierarchy.
        /// </summary>
        public void SetActive(bool bActive)
        {
            bool bWasActive = activeInHierarchy;
            m_bActiveSelf = bActive;
            if (!bWasActive && activeInHierarchy) AwakeTree();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.m_gameObject = this;
            m_listComponents.Add(c);
            if (!Engine.m_bBuilding && activeInHierarchy) (c as MonoBehaviour)?.CallAwake();
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_listComponents)
            {
                if (c is T t) return t;
            }
            return default(T);
        }

        public T GetComponentInChildren<T>(bool bIncludeInactive = false)
        {
            T[] arr = GetComponentsInChildren<T>(bIncludeInactive);
            return arr.Length > 0 ? arr[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>(bool bIncludeInactive = false)
        {
            List<T> list = new List<T>();
            CollectComponents(list, bIncludeInactive);
            return list.ToArray();
        }

        private void CollectComponents<T>(List<T> list, bool bIncludeInactive)
        {
            if (!bIncludeInactive && !activeInHierarchy) return;
            foreach (Component c in m_listComponents)
            {
                if (c is T t) list.Add(t);
            }
            foreach (Transform tChild in m_transform.m_listChildren)
            {
                tChild.gameObject.CollectComponents(list, bIncludeInactive);
            }
        }

        public void SendMessage(string sMethodName, object oValue = null)
        {
            bool bReceived = false;
            foreach (Component c in m_listComponents.ToArray())
            {
                MethodInfo method = c.GetType().GetMethod(sMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (c is MonoBehaviour mb && method != null)
                {
                    mb.Call(method, method.GetParameters().Length == 0 ? null : new object[] { oValue });
                    bReceived = true;
                }
            }
            if (!bReceived) Debug.LogError("SendMessage " + sMethodName + " has no receiver!");
        }

        internal void AwakeTree()
        {
            if (!activeInHierarchy) return;
            foreach (Component c in m_listComponents.ToArray())
            {
                (c as MonoBehaviour)?.CallAwake();
            }
            foreach (Transform tChild in m_transform.m_listChildren.ToArray())
            {
                tChild.gameObject.AwakeTree();
            }
        }

        internal void CollectAlive(List<MonoBehaviour> list)
        {
            if (m_bDestroyed || !m_bActiveSelf) return;
            foreach (Component c in m_listComponents)
            {
                if (c is MonoBehaviour mb) list.Add(mb);
            }
            foreach (Transform tChild in m_transform.m_listChildren)
            {
                tChild.gameObject.CollectAlive(list);
            }
        }

        internal void DestroyTree()
        {
            foreach (Transform tChild in m_transform.m_listChildren.ToArray())
            {
                tChild.gameObject.DestroyTree();
            }
            foreach (Component c in m_listComponents)
            {
                if (c is MonoBehaviour mb && mb.m_bAwoken) mb.Call("OnDestroy");
                c.m_bDestroyed = true;
            }
            m_bDestroyed = true;
        }
    }
}
