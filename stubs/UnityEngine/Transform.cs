// Stand-in for Unity's Transform: parent and children, positions and scale (no rotation).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform mParent;

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        internal Transform() { }

        public Transform parent { get { return mParent; } set { SetParent(value); } }

        public Transform root { get { return mParent == null ? this : mParent.root; } }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index) { return children[index]; }

        public void SetParent(Transform p) { SetParent(p, true); }

        /// <summary>
        /// worldPositionStays is ignored: localPosition is kept, so the world position follows the
        /// new parent, while Unity keeps the world position when it is true.
        /// </summary>
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == mParent || destroyed) return;
            GameObject.ChangeActivity(gameObject, () =>
            {
                if (mParent != null) mParent.children.Remove(this);
                mParent = p;
                if (p != null) p.children.Add(this);
            });
        }

        internal void Detach()
        {
            if (mParent != null) mParent.children.Remove(this);
            mParent = null;
        }

        public Vector3 position
        {
            // Parent scale is not applied here, unlike Unity.
            get { return mParent == null ? localPosition : mParent.position + localPosition; }
            set { localPosition = mParent == null ? value : value - mParent.position; }
        }

        // Direct children by name; "a/b" goes down a path.
        public Transform Find(string name)
        {
            Transform t = this;
            foreach (string part in name.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in t.children)
                    if (!c.destroyed && c.name == part) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }

        public Transform FindChild(string name) { return Find(name); }

        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
    }
}
