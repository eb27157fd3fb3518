// Stand-in for Unity's Object: names, instance ids, Unity's "fake null" for destroyed objects,
// Destroy / DestroyImmediate / DontDestroyOnLoad / Instantiate.
using System;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        readonly int id = ++nextId;
        internal bool destroyed;
        string mName = "";

        public virtual string name { get { return mName; } set { mName = value; } }

        public int GetInstanceID() { return id; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed;
            bool bNull = (object)b == null || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return o != null; }

        public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }

        public override int GetHashCode() { return id; }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        // Destroy happens at the end of the frame (or after t seconds of game time).
        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        public static void Destroy(Object obj, float t)
        {
            if ((object)obj == null || obj.destroyed) return;
            Engine.destroys.Add(new Engine.Timed<Object>(obj, Engine.time + t));
        }

        public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.kept = true;
        }

        public static Object Instantiate(Object original)
        {
            if ((object)original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is GameObject g) return GameObject.Clone(g);
            if (original is Component c)
            {
                GameObject copy = GameObject.Clone(c.gameObject);
                return copy.GetComponent(c.GetType());
            }
            // Unity copies an object's serialized data, while this stub copies fields shallowly
            // with MemberwiseClone, so reference fields stay shared with the original.
            return (Object)original.MemberwiseClone();
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
    }
}
