// Stand-in for the Unity engine's Component, Behaviour, Transform and RectTransform.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_gameObject;

        public GameObject gameObject { get { return m_gameObject; } }
        public Transform transform { get { return m_gameObject.transform; } }

        public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>(bool bIncludeInactive = false) { return m_gameObject.GetComponentInChildren<T>(bIncludeInactive); }
        public T[] GetComponentsInChildren<T>() { return m_gameObject.GetComponentsInChildren<T>(); }
        public void SendMessage(string sMethodName, object oValue = null) { m_gameObject.SendMessage(sMethodName, oValue); }

        internal virtual Component CopyTo(GameObject go)
        {
            Component c = (Component)MemberwiseClone();
            c.m_gameObject = go;
            go.m_listComponents.Add(c);
            return c;
        }
    }

    public class Behaviour : Component { }

    public class Transform : Component
    {
        internal Transform m_parent;
        internal List<Transform> m_listChildren = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent { get { return m_parent; } }
        public int childCount { get { return m_listChildren.Count; } }

        public Transform GetChild(int iIndex) { return m_listChildren[iIndex]; }

        public void SetParent(Transform tParent) { SetParent(tParent, true); }

        /// <summary>
        /// bWorldPositionStays is ignored and localPosition is left unchanged. When it is true,
        /// Unity changes the local values so that the world position stays the same.
        /// </summary>
        public void SetParent(Transform tParent, bool bWorldPositionStays)
        {
            if (m_parent != null) m_parent.m_listChildren.Remove(this);
            else Engine.m_listRoots.Remove(gameObject);
            m_parent = tParent;
            if (tParent != null) tParent.m_listChildren.Add(this);
            else Engine.m_listRoots.Add(gameObject);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }
}
