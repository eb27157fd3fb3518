/*
 * Each input line is split into words that keep their start offsets. The words name either a
 * built-in (dump, quit, wait, show, hide) or an active object and a method, found by reflection on
 * that object's components and called with the words converted to its parameters. Failures come
 * back as "error: ..." text rather than exceptions. After every non-blank line, Settle runs frames
 * until the game has been idle for a while, so the next line sees the results.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;

namespace Player
{
    // The touch screen and the native side: one input line is a tap, a callback or a look at the screen.
    public static class Commands
    {
        /// <summary>
        /// DeclaredOnly makes each GetMethods call return only one level of the hierarchy. Run
        /// walks the base types itself and stops before MonoBehaviour, so engine methods never
        /// match; NonPublic lets private handlers be called.
        /// </summary>
        const BindingFlags Flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly;

        public static string Execute(string line)
        {
            // The offsets let a final string parameter take the raw rest of the line, spacing
            // included.
            List<KeyValuePair<string, int>> words = Split(line);
            if (words.Count == 0)
                return string.Empty;

            string output;
            try
            {
                output = Run(line, words);
            }
            catch (Exception e)
            {
                // Invoke wraps a called method's exception in TargetInvocationException, so the
                // inner one is reported, e.g. "error: NullReferenceException: ...".
                Exception inner = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
                output = "error: " + inner.GetType().Name + ": " + inner.Message;
            }
            // This also runs after an error, so work started before the failure finishes before
            // the next line.
            Settle();
            return output;
        }

        static string Run(string line, List<KeyValuePair<string, int>> words)
        {
            string first = words[0].Key;
            string arg = words.Count > 1 ? words[1].Key : null;
            switch (first)
            {
                case "dump":
                    return Dump();
                case "quit":
                    Application.Quit();
                    return string.Empty;
                case "wait":
                    // Seconds times 60 frames, truncated: "0.5" gives 30 frames and "0.01" gives
                    // none. A missing argument makes float.Parse throw, which Execute reports as
                    // an error.
                    int frames = (int)(float.Parse(arg, CultureInfo.InvariantCulture) * 60);
                    for (int i = 0; i < frames && !Engine.QuitRequested; i++)
                        Engine.RunFrame();
                    return string.Empty;
                case "show":
                case "hide":
                    // FindAny also finds inactive objects, so hidden popups can be shown.
                    GameObject target = FindAny(arg);
                    if (target == null)
                        return "error: no object " + arg;
                    target.SetActive(first == "show");
                    return string.Empty;
            }

            if (words.Count < 2)
                return "error: usage <object> <method> [args...]";
            // A payment's answer comes from the device stand-in alone, never from the input.
            if (words[1].Key == "SnowFish_PurchaseSuccess" || words[1].Key == "SDK360PaySuccess_FromAndroid")
                return "error: " + words[1].Key + " is the device's answer to a payment";

            // Unlike show and hide, a method call needs an object that is active, because
            // GameObject.Find only returns active objects.
            GameObject obj = GameObject.Find(first);
            if (obj == null)
                return "error: no active object " + first;

            // The object name and the method name are not arguments.
            int argCount = words.Count - 2;
            // The true flag includes disabled components, and the filter keeps only those on this
            // object, not on its children.
            foreach (MonoBehaviour comp in obj.GetComponentsInChildren<MonoBehaviour>(true).Where(c => c.gameObject == obj))
            {
                for (Type t = comp.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    // The first overload the words convert to: exact count, then a last string taking the rest, then defaults.
                    foreach (MethodInfo method in Candidates(t.GetMethods(Flags).Where(m => m.Name == words[1].Key).ToArray(), argCount))
                    {
                        object[] args;
                        try
                        {
                            // A word that does not convert only skips this overload. An exception
                            // thrown by the invoked method is not caught here and reaches Execute.
                            args = ConvertArgs(method.GetParameters(), line, words);
                        }
                        catch (Exception)
                        {
                            continue;
                        }
                        object result = method.Invoke(comp, args);
                        // A null result becomes an empty string, and so does a void method.
                        return method.ReturnType == typeof(void) ? string.Empty : System.Convert.ToString(result, CultureInfo.InvariantCulture);
                    }
                }
            }
            return "error: no method " + words[1].Key + " taking " + argCount + " argument(s) on " + first;
        }

        static IEnumerable<MethodInfo> Candidates(MethodInfo[] methods, int argCount)
        {
            // Methods with any parameter a word cannot become are dropped. The three groups are
            // disjoint by parameter count. For example, with 1 word, a method taking (int, int =
            // 5) falls into the third group.
            methods = methods.Where(m => m.GetParameters().All(p => Typed(p.ParameterType))).ToArray();
            return methods.Where(m => m.GetParameters().Length == argCount)
                .Concat(methods.Where(m =>
                {
                    ParameterInfo[] p = m.GetParameters();
                    return p.Length > 0 && p.Length < argCount && p[p.Length - 1].ParameterType == typeof(string);
                }))
                .Concat(methods.Where(m =>
                {
                    ParameterInfo[] p = m.GetParameters();
                    return p.Length > argCount && p.Skip(argCount).All(x => x.IsOptional);
                }));
        }

        // What a typed word can become.
        static bool Typed(Type type)
        {
            // Any Component subclass counts, so a word can name the object that carries it.
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type);
        }

        static object[] ConvertArgs(ParameterInfo[] parameters, string line, List<KeyValuePair<string, int>> words)
        {
            object[] args = new object[parameters.Length];
            for (int i = 0; i < parameters.Length; i++)
            {
                // Parameter i takes word i + 2. When the words run out, only optional parameters
                // are left, because Candidates chose the method, so their defaults fill in.
                int w = i + 2;
                if (w >= words.Count)
                {
                    args[i] = parameters[i].DefaultValue;
                    continue;
                }
                string text = words[w].Key;
                if (i == parameters.Length - 1 && parameters[i].ParameterType == typeof(string))
                    text = line.Substring(words[w].Value).Trim();
                args[i] = ConvertArg(text, parameters[i].ParameterType);
            }
            return args;
        }

        static object ConvertArg(string text, Type type)
        {
            if (type == typeof(string))
                return text;
            if (type.IsEnum)
                return Enum.Parse(type, text, true);
            if (type == typeof(GameObject))
                return FindAny(text);
            if (typeof(Component).IsAssignableFrom(type))
            {
                GameObject obj = FindAny(text);
                return obj == null ? null : obj.GetComponent(type);
            }
            // Parsed with the invariant culture, e.g. "42" to long. Bad text throws, so Run tries
            // the next overload.
            return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }

        // An object by name or "a/b" path, active or not.
        static GameObject FindAny(string name)
        {
            // A show or hide with no argument therefore reports "error: no object ".
            if (string.IsNullOrEmpty(name))
                return null;
            GameObject obj = GameObject.Find(name);
            if (obj != null)
                return obj;
            // An exact full path wins first. Failing that, any path ending in "/name" matches, so
            // a bare name or a trailing part of a path finds an inactive child; the first one in
            // Engine.AllObjects order wins.
            return Engine.AllObjects.FirstOrDefault(o => Path(o) == name)
                ?? Engine.AllObjects.FirstOrDefault(o => Path(o).EndsWith("/" + name));
        }

        static string Path(GameObject obj)
        {
            string path = obj.name;
            // Names from the root down, joined by "/", e.g. "a/b/c".
            for (Transform t = obj.transform.parent; t != null; t = t.parent)
                path = t.name + "/" + path;
            return path;
        }

        // The screen: every active label, then the open popup.
        static string Dump()
        {
            StringBuilder sb = new StringBuilder();
            foreach (GameObject obj in Engine.AllObjects)
            {
                // Labels on hidden pages, or under hidden parents, are left out.
                if (!obj.activeInHierarchy)
                    continue;
                UILabel label = obj.GetComponent<UILabel>();
                if (label != null)
                    sb.AppendLine(Path(obj) + ": " + label.text);
            }
            if (PopupManager.instance != null && PopupManager.instance.IsOpen)
                sb.AppendLine("popup: " + PopupManager.instance.CurrentMessage);
            // TrimEnd drops the last newline. An empty screen gives an empty string, and Program
            // then prints nothing.
            return sb.ToString().TrimEnd();
        }

        // Words with their start in the line.
        static List<KeyValuePair<string, int>> Split(string line)
        {
            List<KeyValuePair<string, int>> words = new List<KeyValuePair<string, int>>();
            int i = 0;
            // A null line gives no words. Example: "  go  Tap x" gives ("go",2), ("Tap",6),
            // ("x",10).
            while (line != null && i < line.Length)
            {
                while (i < line.Length && char.IsWhiteSpace(line[i]))
                    i++;
                int start = i;
                while (i < line.Length && !char.IsWhiteSpace(line[i]))
                    i++;
                // Trailing whitespace leaves an empty run, which is not added.
                if (i > start)
                    words.Add(new KeyValuePair<string, int>(line.Substring(start, i - start), start));
            }
            return words;
        }

        // Frames until nothing is pending for a few frames in a row (at most ~20 s of real time).
        public static void Settle()
        {
            Stopwatch watch = Stopwatch.StartNew();
            int idle = 0;
            // When quit has already been requested, no frames run; otherwise at least five do.
            while (idle < 5 && !Engine.QuitRequested && watch.Elapsed.TotalSeconds < 20)
            {
                Engine.RunFrame();
                if (Engine.IsBusy)
                {
                    // Any busy frame restarts the count of five, and the short sleep gives
                    // background work time to progress.
                    idle = 0;
                    Thread.Sleep(1);
                }
                else
                {
                    idle++;
                }
            }
        }
    }
}
