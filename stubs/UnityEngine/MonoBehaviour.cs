// Stand-in for Unity's MonoBehaviour: messages found by name (private too), coroutines and Invoke.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awakened, started;
        MethodInfo update;
        bool updateLooked;

        internal void RunUpdate()
        {
            if (!updateLooked) { update = FindMethod(GetType(), "Update"); updateLooked = true; }
            if (update != null) Call(update, null, false);
        }

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo FindMethod(Type type, string name)
        {
            MethodInfo m;
            if (methods.TryGetValue((type, name), out m)) return m;
            for (Type t = type; t != null && m == null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (mi.Name == name && mi.GetParameters().Length <= 1 && !mi.IsGenericMethodDefinition) { m = mi; break; }
            }
            methods[(type, name)] = m;
            return m;
        }

        internal bool HasMessage(string name) { return FindMethod(GetType(), name) != null; }

        // Calls a message if the script has it; an exception is logged and the frame goes on.
        internal void Message(string name)
        {
            MethodInfo m = FindMethod(GetType(), name);
            if (m != null) Call(m, null, false);
        }

        internal object Call(MethodInfo m, object arg, bool hasArg)
        {
            try
            {
                ParameterInfo[] ps = m.GetParameters();
                object[] args = new object[ps.Length];
                if (ps.Length == 1) args[0] = Convert(hasArg ? arg : null, ps[0].ParameterType);
                return m.Invoke(this, args);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (Exception e) { Debug.LogException(e); }
            return null;
        }

        static object Convert(object value, Type type)
        {
            if (value == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type.IsInstanceOfType(value)) return value;
            if (type.IsEnum) return Enum.Parse(type, value.ToString());
            return System.Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
        }

        public Coroutine StartCoroutine(IEnumerator routine) { return Begin(routine, null); }

        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = FindMethod(GetType(), methodName);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            IEnumerator routine = Call(m, value, value != null) as IEnumerator;
            return routine == null ? null : Begin(routine, methodName);
        }

        Coroutine Begin(IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine(this, routine, methodName);
            Engine.coroutines.Add(c);
            c.Run();
            return c;
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in Engine.coroutines) if (c.owner == this && c.methodName == methodName) c.done = true;
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine c in Engine.coroutines) if (c.owner == this && c.root == routine) c.done = true;
        }

        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in Engine.coroutines) if (c.owner == this) c.done = true;
        }

        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(new Engine.Timed<(MonoBehaviour, string)>((this, methodName), Engine.time + time));
        }

        public void CancelInvoke() { Engine.invokes.RemoveAll(i => i.item.Item1 == this); }

        public void CancelInvoke(string methodName) { Engine.invokes.RemoveAll(i => i.item.Item1 == this && i.item.Item2 == methodName); }

        public bool IsInvoking(string methodName) { return Engine.invokes.Exists(i => i.item.Item1 == this && i.item.Item2 == methodName); }

        public bool IsInvoking() { return Engine.invokes.Exists(i => i.item.Item1 == this); }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    // A running coroutine: a stack of nested IEnumerators and what the top one waits for.
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator root;
        internal readonly string methodName;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal double waitUntil;
        internal WWW waitWWW;
        internal Coroutine waitFor;
        int lastFrame = -1;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            this.owner = owner;
            root = routine;
            this.methodName = methodName;
            stack.Push(routine);
        }

        internal void Step()
        {
            if (done || lastFrame == Engine.frame) return;
            if (owner.destroyed) { done = true; return; }
            if (waitUntil > Engine.time + 1e-6) return;
            if (waitWWW != null && !waitWWW.isDone) return;
            if (waitFor != null && !waitFor.done) return;
            Run();
        }

        internal void Run()
        {
            lastFrame = Engine.frame;
            waitUntil = 0;
            waitWWW = null;
            waitFor = null;
            while (stack.Count > 0 && !done)
            {
                IEnumerator e = stack.Peek();
                bool more;
                try { more = e.MoveNext(); }
                catch (Exception ex) { Debug.LogException(ex); done = true; return; }
                if (done) return;
                if (!more) { stack.Pop(); continue; }
                object y = e.Current;
                if (y is IEnumerator sub) { stack.Push(sub); continue; }
                if (y is WaitForSeconds w) waitUntil = Engine.time + w.seconds;
                else if (y is WWW www) waitWWW = www;
                else if (y is Coroutine co) waitFor = co;
                return;
            }
            done = true;
        }
    }
}
