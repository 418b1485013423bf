// Stand-in for the Unity engine's UnityEngine.Object (Unity does not run here): a destroyed object
// compares equal to null, Instantiate makes a deep copy whose references to its own parts point at
// the copy's parts, and Destroy takes effect at the end of the frame.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool m_bDestroyed;

        public static implicit operator bool(Object obj)
        {
            return !ReferenceEquals(obj, null) && !obj.m_bDestroyed;
        }

        public static bool operator ==(Object objA, Object objB)
        {
            bool bNullA = !objA;
            bool bNullB = !objB;
            return (bNullA || bNullB) ? (bNullA && bNullB) : ReferenceEquals(objA, objB);
        }

        public static bool operator !=(Object objA, Object objB)
        {
            return !(objA == objB);
        }

        public override bool Equals(object obj) { return base.Equals(obj); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name; }

        public static void Destroy(Object obj)
        {
            if (obj) Engine.m_listDestroy.Add(obj);
        }

        public static void DestroyObject(Object obj)
        {
            Destroy(obj);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject goOriginal = (original as GameObject) ?? (original as Component)?.gameObject;
            // A null original reaches MemberwiseClone here and throws a NullReferenceException.
            // Unity's Instantiate throws an ArgumentException instead.
            if (goOriginal == null)
            {
                T copy = (T)original.MemberwiseClone();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<Object, Object> dictCopies = new Dictionary<Object, Object>();
            GameObject goCopy = CopyTree(goOriginal, null, dictCopies);
            foreach (Object objCopy in new List<Object>(dictCopies.Values))
            {
                if (objCopy is Component) PointAtCopies(objCopy, dictCopies);
            }
            goCopy.AwakeTree();
            return (T)dictCopies[original];
        }

        private static GameObject CopyTree(GameObject go, Transform tParent, Dictionary<Object, Object> dictCopies)
        {
            GameObject goCopy = new GameObject(tParent == null ? go.name + "(Clone)" : go.name);
            goCopy.m_bActiveSelf = go.m_bActiveSelf;
            dictCopies[go] = goCopy;
            dictCopies[go.transform] = goCopy.transform;
            goCopy.transform.localPosition = go.transform.localPosition;
            goCopy.transform.localScale = go.transform.localScale;
            ((RectTransform)goCopy.transform).sizeDelta = ((RectTransform)go.transform).sizeDelta;
            foreach (Component c in go.m_listComponents)
            {
                if (!(c is Transform)) dictCopies[c] = c.CopyTo(goCopy);
            }
            if (tParent != null) goCopy.transform.SetParent(tParent, false);
            foreach (Transform tChild in go.transform.m_listChildren)
            {
                CopyTree(tChild.gameObject, goCopy.transform, dictCopies);
            }
            return goCopy;
        }

        /// <summary>
        /// Only fields holding an Object or an Object array are pointed at the copies. A List of
        /// objects still refers to the original's parts, while Unity remaps such serialized lists
        /// as well.
        /// </summary>
        private static void PointAtCopies(Object objCopy, Dictionary<Object, Object> dictCopies)
        {
            for (Type t = objCopy.GetType(); t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object oValue = f.GetValue(objCopy);
                    if (oValue is Object obj && dictCopies.TryGetValue(obj, out Object objNew))
                    {
                        f.SetValue(objCopy, objNew);
                    }
                    else if (oValue is Object[] arr)
                    {
                        Array arrNew = (Array)arr.Clone();
                        for (int i = 0; i < arr.Length; i++)
                        {
                            if (arr[i] != null && dictCopies.TryGetValue(arr[i], out Object objItem)) arrNew.SetValue(objItem, i);
                        }
                        f.SetValue(objCopy, arrNew);
                    }
                }
            }
        }
    }
}
