// Stand-in for Unity's GameObject: active state, components (with serialized-field filling and
// [RequireComponent]), Find, SendMessage and the Awake/OnEnable/OnDisable transitions.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept, isPrefab;
        bool mActive = true;
        Transform mTransform;

        public int layer;
        public string tag = "Untagged";

        public GameObject(string name) : this(name, false) { }

        internal GameObject(string name, bool prefab)
        {
            this.name = name;
            isPrefab = prefab;
            mTransform = new Transform();
            mTransform.gameObject = this;
            components.Add(mTransform);
            if (!prefab) Engine.objects.Add(this);
        }

        public GameObject gameObject { get { return this; } }
        public Transform transform { get { return mTransform; } }
        public bool activeSelf { get { return mActive; } }

        public bool activeInHierarchy
        {
            get { return mActive && !isPrefab && (mTransform.parent == null || mTransform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (mActive == value) return;
            ChangeActivity(this, () => mActive = value);
        }

        internal void SetActiveQuiet(bool value) { mActive = value; }

        // Runs a change and then the life-cycle messages of every object whose activeInHierarchy flipped.
        internal static void ChangeActivity(GameObject root, Action change)
        {
            List<GameObject> all = new List<GameObject>();
            root.Collect(all);
            bool[] before = all.Select(g => g.activeInHierarchy).ToArray();
            change();
            for (int i = 0; i < all.Count; i++)
            {
                GameObject g = all[i];
                if (g.destroyed || g.activeInHierarchy == before[i]) continue;
                if (g.activeInHierarchy) g.BecameActive(); else g.BecameInactive();
            }
        }

        internal void Collect(List<GameObject> list)
        {
            list.Add(this);
            foreach (Transform c in mTransform.children.ToArray()) c.gameObject.Collect(list);
        }

        void BecameActive()
        {
            foreach (Component c in components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.destroyed || !activeInHierarchy) continue;
                if (!mb.awakened) { mb.awakened = true; mb.Message("Awake"); }
                if (mb.enabled && activeInHierarchy && !mb.destroyed) mb.Message("OnEnable");
            }
        }

        void BecameInactive()
        {
            foreach (Component c in components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.destroyed) continue;
                mb.StopAllCoroutines();
                if (mb.enabled && mb.awakened) mb.Message("OnDisable");
            }
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            if (type == typeof(Transform)) return mTransform;
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type t in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
                    if (t != null && GetComponent(t) == null) AddComponent(t);
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            if (isPrefab) return c;
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null) Engine.behaviours.Add(mb);
            Fill(c);
            if (mb != null && activeInHierarchy)
            {
                int depth = fillDepth;
                fillDepth = 0;
                try
                {
                    mb.awakened = true;
                    mb.Message("Awake");
                    if (mb.enabled && activeInHierarchy && !mb.destroyed) mb.Message("OnEnable");
                }
                finally { fillDepth = depth; }
            }
            return c;
        }

        // Serialized references: the scene would fill them; here each null one gets a blank child.
        // [HideInInspector] fields are left alone: a scene never sets them.
        const int MaxFillDepth = 3;
        static int fillDepth;

        /// <summary>
        /// Unity's AddComponent never creates objects for reference fields; this stub fills each
        /// null public or [SerializeField] GameObject or concrete-component field with a child
        /// named after the field (reusing one of that name), gives each null array slot a child
        /// named field_i, replaces a null array with an empty one, and nests this at most three
        /// levels deep.
        /// </summary>
        static void Fill(Component c)
        {
            if (fillDepth >= MaxFillDepth) return;
            fillDepth++;
            try
            {
                for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute))) continue;
                        if (!f.IsPublic && !f.IsDefined(typeof(SerializeField))) continue;
                        if (f.IsDefined(typeof(HideInInspector))) continue;
                        Type ft = f.FieldType;
                        if (ft.IsArray && Fillable(ft.GetElementType()))
                        {
                            Array arr = (Array)f.GetValue(c);
                            if (arr == null) { f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0)); continue; }
                            for (int i = 0; i < arr.Length; i++)
                            {
                                Object o = arr.GetValue(i) as Object;
                                if (o == null) arr.SetValue(MakeChild(c.gameObject, f.Name + "_" + i, ft.GetElementType()), i);
                            }
                        }
                        else if (Fillable(ft))
                        {
                            Object o = f.GetValue(c) as Object;
                            if (o == null) f.SetValue(c, MakeChild(c.gameObject, f.Name, ft));
                        }
                    }
                }
            }
            finally { fillDepth--; }
        }

        static bool Fillable(Type t)
        {
            return t == typeof(GameObject) || (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract
                && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour));
        }

        // A child of that name that already exists is used (so builders and clones can lay it out first).
        static Object MakeChild(GameObject parent, string name, Type type)
        {
            Transform found = parent.transform.FindChild(name);
            GameObject go = found != null ? found.gameObject : null;
            if (go == null)
            {
                go = new GameObject(name);
                go.transform.SetParent(parent.transform);
            }
            if (type == typeof(GameObject)) return go;
            return go.GetComponent(type) ?? go.AddComponent(type);
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<GameObject> all = new List<GameObject>();
            Collect(all);
            List<T> found = new List<T>();
            foreach (GameObject g in all)
            {
                if (!includeInactive && !g.activeInHierarchy) continue;
                foreach (Component c in g.components)
                    if (!c.destroyed && c is T t) found.Add(t);
            }
            return found.ToArray();
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = mTransform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }

        // Calls every method of that name (private too) on the object's scripts; one optional argument.
        public void SendMessage(string methodName) { SendMessage(methodName, null); }

        public void SendMessage(string methodName, object value)
        {
            if (!activeInHierarchy) return;
            bool received = false;
            foreach (Component c in components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.destroyed) continue;
                MethodInfo m = MonoBehaviour.FindMethod(mb.GetType(), methodName);
                if (m == null) continue;
                received = true;
                mb.Call(m, value, true);
            }
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        // Active objects by name; "a/b" means an object b whose parent is a.
        public static GameObject Find(string name)
        {
            string[] parts = name.Trim('/').Split('/');
            foreach (GameObject g in Engine.objects)
            {
                if (g.destroyed || g.name != parts[parts.Length - 1] || !g.activeInHierarchy) continue;
                Transform t = g.transform;
                bool ok = true;
                for (int i = parts.Length - 2; i >= 0 && ok; i--)
                {
                    t = t.parent;
                    ok = t != null && t.name == parts[i];
                }
                if (ok && (!name.StartsWith("/") || t.parent == null)) return g;
            }
            return null;
        }

        // Instantiate: a fresh copy with the same component types and children, built inactive and then activated.
        internal static GameObject Clone(GameObject src)
        {
            GameObject copy = CloneTree(src, null, src.name + "(Clone)");
            // Unity's Instantiate keeps the source's active state, so an inactive prefab gives an
            // inactive copy; here a copy of a prefab is always activated.
            copy.SetActive(src.isPrefab || src.activeSelf);
            return copy;
        }

        /// <summary>
        /// Only component types, layer, tag, localPosition and localScale are copied here, while
        /// Unity's Instantiate also copies rotation and serialized field values; the new components
        /// start from their defaults and are then filled as in AddComponent.
        /// </summary>
        static GameObject CloneTree(GameObject src, Transform parent, string name)
        {
            GameObject go = new GameObject(name);
            go.mActive = false;
            go.layer = src.layer;
            go.tag = src.tag;
            if (parent != null) go.transform.SetParent(parent);
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localScale = src.transform.localScale;
            foreach (Transform child in src.transform.children.ToArray())
            {
                GameObject c = CloneTree(child.gameObject, go.transform, child.name);
                c.mActive = child.gameObject.mActive;
            }
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                Type t = c.GetType();
                if (go.components.Count(x => x.GetType() == t) < src.components.TakeWhile(x => x != c).Count(x => x.GetType() == t) + 1)
                    go.AddComponent(t);
            }
            return go;
        }
    }
}
