// Stand-in for Unity's player loop: the host's entry (frames, scenes, reset) and the queues behind it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        internal struct Timed<T>
        {
            public T item;
            public double due;
            public Timed(T item, double due) { this.item = item; this.due = due; }
        }

        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Timed<(MonoBehaviour, string)>> invokes = new List<Timed<(MonoBehaviour, string)>>();
        internal static readonly List<Timed<Object>> destroys = new List<Timed<Object>>();
        internal static readonly List<Action> deviceAnswers = new List<Action>();
        internal static readonly List<WWW> requests = new List<WWW>();
        internal static string pendingLevel;
        internal static double time;
        internal static int frame;

        public static bool QuitRequested { get; internal set; }

        // Something is still coming: a request in flight, a device answer queued, a coroutine waiting on a request, a level to load.
        public static bool IsBusy
        {
            get
            {
                return requests.Count > 0 || deviceAnswers.Count > 0 || pendingLevel != null
                    || coroutines.Exists(c => !c.done && c.waitWWW != null);
            }
        }

        public static IEnumerable<GameObject> AllObjects { get { return objects.Where(o => !o.destroyed).ToArray(); } }

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        internal static void LoadLevel(string name)
        {
            if (!scenes.ContainsKey(name)) { Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings."); return; }
            pendingLevel = name;
        }

        // One frame: game time advances 1/60 s; requests, device answers, Invoke, Start, Update, coroutines, then
        // the frame's Destroy calls and a pending level load. Never sleeps.
        public static void RunFrame()
        {
            if (frame > 0) time += Time.deltaTime;
            frame++;
            foreach (WWW w in requests.ToArray()) w.Poll();

            Action[] answers = deviceAnswers.ToArray();
            deviceAnswers.Clear();
            foreach (Action a in answers)
            {
                try { a(); } catch (Exception e) { Debug.LogException(e); }
            }

            foreach (var inv in invokes.ToArray())
            {
                if (inv.due > time + 1e-6 || !invokes.Remove(inv)) continue;
                MonoBehaviour mb = inv.item.Item1;
                if (mb == null) continue;
                var m = MonoBehaviour.FindMethod(mb.GetType(), inv.item.Item2);
                if (m == null) Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + inv.item.Item2 + " couldn't be called.");
                else mb.Call(m, null, false);
            }

            for (int pass = 0; pass < 10; pass++)
            {
                bool any = false;
                foreach (MonoBehaviour b in behaviours.ToArray())
                {
                    if (b.started || !Live(b)) continue;
                    b.started = any = true;
                    b.Message("Start");
                }
                if (!any) break;
            }
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (b.started && Live(b)) b.RunUpdate();

            foreach (Coroutine c in coroutines.ToArray()) c.Step();

            for (int pass = 0; pass < 10; pass++)
            {
                var due = destroys.Where(d => d.due <= time + 1e-6).ToList();
                if (due.Count == 0) break;
                destroys.RemoveAll(d => d.due <= time + 1e-6);
                foreach (var d in due) DestroyNow(d.item);
            }

            if (pendingLevel != null)
            {
                string level = pendingLevel;
                pendingLevel = null;
                foreach (GameObject g in objects.ToArray())
                    if (!g.destroyed && !g.kept && g.transform.parent == null) DestroyNow(g);
                Application.loadedLevelName = level;
                try { scenes[level](); } catch (Exception e) { Debug.LogException(e); }
            }

            objects.RemoveAll(o => o.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
            coroutines.RemoveAll(c => c.done);
        }

        static bool Live(MonoBehaviour b)
        {
            return !b.destroyed && b.awakened && b.enabled && b.gameObject.activeInHierarchy;
        }

        internal static void DestroyNow(Object obj)
        {
            if ((object)obj == null || obj.destroyed) return;
            GameObject go = obj as GameObject;
            if (go != null)
            {
                // Destroying a prefab is silently ignored in this stub, while Unity refuses to
                // destroy an asset and logs an error.
                if (go.isPrefab) return;
                if (go.activeInHierarchy) GameObject.ChangeActivity(go, () => go.SetActiveQuiet(false));
                List<GameObject> all = new List<GameObject>();
                go.Collect(all);
                go.transform.Detach();
                foreach (GameObject g in all)
                {
                    foreach (Component c in g.components.ToArray()) Finish(c);
                    g.destroyed = true;
                }
                return;
            }
            Component comp = obj as Component;
            if (comp != null)
            {
                if (comp is Transform) { DestroyNow(comp.gameObject); return; }
                MonoBehaviour mb = comp as MonoBehaviour;
                if (mb != null && mb.enabled && mb.awakened && mb.gameObject.activeInHierarchy) mb.Message("OnDisable");
                Finish(comp);
                comp.gameObject.components.Remove(comp);
                return;
            }
            obj.destroyed = true;
        }

        static void Finish(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                mb.StopAllCoroutines();
                mb.CancelInvoke();
                if (mb.awakened) mb.Message("OnDestroy");
            }
            c.destroyed = true;
        }

        // Between tests: every object goes (kept ones too), queues, timers and the quit flag are cleared. Scenes stay registered.
        public static void Reset()
        {
            pendingLevel = null;
            foreach (GameObject g in objects.ToArray())
                if (!g.destroyed && g.transform.parent == null) DestroyNow(g);
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroys.Clear();
            deviceAnswers.Clear();
            requests.Clear();
            time = 0;
            frame = 0;
            QuitRequested = false;
            Application.loadedLevelName = "";
            Application.ResetData();
            Resources.cache.Clear();
            Input.location = new LocationService();
            AndroidJavaObject.paid = false;
        }
    }
}
