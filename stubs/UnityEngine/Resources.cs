// Stand-in for Unity's Resources, TextAsset and textures: reads the Resources folder next to the program.
// Prefabs/X.prefab is a plain view (one component type name a line, '#' comment lines); Jsons/X.json is a
// TextAsset; anything else is a blank placeholder texture.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        public static Object Load(string path)
        {
            Object o;
            if (cache.TryGetValue(path, out o)) return o;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            // A path with no file that lies outside Prefabs/ and Jsons/ gives a blank 2x2
            // Texture2D in this stub, where Unity's Resources.Load gives null.
            if (File.Exists(file + ".prefab")) o = LoadPrefab(path, file + ".prefab");
            else if (File.Exists(file + ".json")) o = new TextAsset(File.ReadAllText(file + ".json"));
            else if (path.StartsWith("Prefabs/") || path.StartsWith("Jsons/")) return null;
            else o = new Texture2D(2, 2);
            o.name = Path.GetFileName(path);
            cache[path] = o;
            return o;
        }

        static GameObject LoadPrefab(string path, string file)
        {
            GameObject go = new GameObject(Path.GetFileName(path), true);
            foreach (string raw in File.ReadAllLines(file))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                Type t = FindType(line);
                if (t == null) Debug.LogError("Prefab " + path + ": unknown component type " + line);
                else go.AddComponent(t);
            }
            return go;
        }

        internal static Type FindType(string name)
        {
            Type t;
            if (types.TryGetValue(name, out t) && t != null) return t;
            var assemblies = AppDomain.CurrentDomain.GetAssemblies();
            t = assemblies.Select(a => a.GetType(name, false)).FirstOrDefault(x => x != null)
                ?? assemblies.SelectMany(a => { try { return a.GetTypes(); } catch { return new Type[0]; } })
                    .FirstOrDefault(x => x.Name == name && typeof(Component).IsAssignableFrom(x));
            types[name] = t;
            return t;
        }
    }

    public class TextAsset : Object
    {
        readonly string mText;
        public TextAsset(string text) { mText = text; }
        public string text { get { return mText; } }
        /// <summary>
        /// Here bytes re-encodes the text as UTF-8, whereas Unity's TextAsset.bytes returns the
        /// file's raw bytes.
        /// </summary>
        public byte[] bytes { get { return System.Text.Encoding.UTF8.GetBytes(mText); } }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        // Reads the size of a PNG or JPEG; other data leaves the texture as it was.
        public bool LoadImage(byte[] data)
        {
            if (data == null || data.Length < 24) return false;
            if (data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
            {
                width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
                height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
                return true;
            }
            if (data[0] == 0xFF && data[1] == 0xD8)
            {
                for (int i = 2; i + 9 < data.Length;)
                {
                    if (data[i] != 0xFF) return false;
                    int marker = data[i + 1];
                    int len = (data[i + 2] << 8) | data[i + 3];
                    if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                    {
                        height = (data[i + 5] << 8) | data[i + 6];
                        width = (data[i + 7] << 8) | data[i + 8];
                        return true;
                    }
                    i += 2 + len;
                }
            }
            return false;
        }
    }
}
