// Stand-in for UnityEngine.AssetBundle, AssetBundleManifest and TextAsset.
// Bundle file format of this stand-in: a zip archive whose entry names are asset paths
// ("Assets/_Dev/Lua/Main.lua.bytes") and whose entry data are the asset bytes. A manifest bundle holds the entry
// "AssetBundleManifest": UTF-8 lines "bundleName|hash|dep1,dep2" (hash and dependencies may be empty; the hash is not used).
// Text and data assets load as TextAsset; other types (prefabs, sprites, ...) as blank objects named after the file.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] _bytes;
        public TextAsset() : this("") { }
        public TextAsset(string text) { _bytes = Encoding.UTF8.GetBytes(text ?? ""); }
        // stand-in addition: a data asset with its raw bytes
        public TextAsset(byte[] bytes) { _bytes = bytes ?? new byte[0]; }
        public string text => Encoding.UTF8.GetString(_bytes);
        public byte[] bytes => _bytes;
        public override string ToString() => text;
    }



    public class AssetBundle : Object
    {
        static readonly List<AssetBundle> loaded = new List<AssetBundle>();
        readonly Dictionary<string, byte[]> entries = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<string, Object> cache = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);

        public static AssetBundle LoadFromFile(string path) => LoadFromFile(path, 0, 0);
        /// <summary>
        /// The crc argument is ignored in this stub, while Unity refuses a bundle whose CRC does
        /// not match a nonzero value.
        /// </summary>
        public static AssetBundle LoadFromFile(string path, uint crc, ulong offset)
        {
            if (!File.Exists(path))
            {
                Debug.LogError("Unable to open archive file: " + path);
                return null;
            }
            byte[] all = File.ReadAllBytes(path);
            return Open(all, (int)offset, Path.GetFileName(path));
        }

        static AssetBundle Open(byte[] data, int offset, string name)
        {
            var b = new AssetBundle { name = name };
            try
            {
                using (var zip = new ZipArchive(new MemoryStream(data, offset, data.Length - offset), ZipArchiveMode.Read))
                    foreach (ZipArchiveEntry e in zip.Entries)
                    {
                        if (e.FullName.EndsWith("/")) continue;
                        var ms = new MemoryStream();
                        using (Stream s = e.Open()) s.CopyTo(ms);
                        b.entries[e.FullName] = ms.ToArray();
                    }
            }
            catch (InvalidDataException)
            {
                Debug.LogError("Failed to decompress data for the AssetBundle '" + name + "'.");
                return null;
            }
            // Duplicates are found by file name only, after the whole archive has been read: two
            // different files with the same name clash, an empty name never clashes, and a copy of
            // a loaded bundle under another name loads again.
            foreach (AssetBundle o in loaded)
                if (o && o.name == name && name != "")
                {
                    Debug.LogError("The AssetBundle '" + name + "' can't be loaded because another AssetBundle with the same files is already loaded.");
                    return null;
                }
            loaded.Add(b);
            return b;
        }

        // full path, file name, or file name without extension; case-insensitive
        string Resolve(string n)
        {
            if (n == null) return null;
            if (entries.ContainsKey(n)) return n;
            return entries.Keys.FirstOrDefault(k => string.Equals(Path.GetFileName(k), n, StringComparison.OrdinalIgnoreCase))
                ?? entries.Keys.FirstOrDefault(k => string.Equals(Path.GetFileNameWithoutExtension(k), n, StringComparison.OrdinalIgnoreCase));
        }

        public bool Contains(string name) => Resolve(name) != null;

        public Object LoadAsset(string name) => LoadAsset(name, typeof(Object));
        public T LoadAsset<T>(string name) where T : Object => LoadAsset(name, typeof(T)) as T;
        public Object LoadAsset(string name, Type type)
        {
            if (destroyed) throw new InvalidOperationException("AssetBundle has been unloaded");
            string key = Resolve(name);
            if (key == null) return null;
            string ck = key + "|" + type.FullName;
            if (cache.TryGetValue(ck, out Object o) && o) return o;
            o = MakeAsset(key, entries[key], type);
            if (o != null) cache[ck] = o;
            return o;
        }
        public Object[] LoadAllAssets() => LoadAllAssets(typeof(Object));
        public T[] LoadAllAssets<T>() where T : Object => LoadAllAssets(typeof(T)).Cast<T>().ToArray();
        public Object[] LoadAllAssets(Type type) => entries.Keys.ToArray().Select(k => LoadAsset(k, type)).Where(o => o != null && type.IsInstanceOfType(o)).ToArray();

        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects) foreach (Object o in cache.Values) if (o) o.DestroyNow();
            cache.Clear();
            loaded.Remove(this);
            destroyed = true;
        }

        static readonly string[] textExt = { ".txt", ".json", ".bytes", ".lua", ".xml", ".csv", ".html", ".htm", ".yaml", ".fnt", ".ftxt", ".proto", ".md" };

        internal static Object MakeAsset(string path, byte[] data, Type type)
        {
            string ext = Path.GetExtension(path).ToLowerInvariant();
            string n = Path.GetFileNameWithoutExtension(path);
            if (type == typeof(AssetBundleManifest) || type == typeof(Object) && n == "AssetBundleManifest")
                return new AssetBundleManifest(Encoding.UTF8.GetString(data)) { name = "AssetBundleManifest" };
            if (type == typeof(TextAsset) || type == typeof(Object) && textExt.Contains(ext))
                return new TextAsset(data) { name = n };
            if (type == typeof(GameObject) || type == typeof(Object) && ext == ".prefab")
                return GameObject.CreateAsset(n);
            if (typeof(Component).IsAssignableFrom(type))
                return GameObject.CreateAsset(n).AddComponent(type);
            // When plain Object is asked for, files with extensions other than the text list and
            // .prefab (images, audio and the like) give null, so LoadAllAssets() leaves them out,
            // while Unity returns them.
            if (type == typeof(Object) || type.IsAbstract || type.GetConstructor(Type.EmptyTypes) == null) return null;
            var o = (Object)Activator.CreateInstance(type);
            o.name = n;
            return o;
        }
    }

    public class AssetBundleManifest : Object
    {
        readonly Dictionary<string, string[]> bundles = new Dictionary<string, string[]>();
        internal AssetBundleManifest(string text)
        {
            foreach (string line in text.Split('\n'))
            {
                string[] p = line.Trim().Split('|');
                if (p[0].Length == 0) continue;
                string[] deps = p.Length > 2 ? p[2].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(d => d.Trim()).ToArray() : new string[0];
                bundles[p[0]] = deps;
            }
        }
        public string[] GetDirectDependencies(string assetBundleName) => bundles.TryGetValue(assetBundleName, out var b) ? b.ToArray() : new string[0];
        public string[] GetAllDependencies(string assetBundleName)
        {
            var res = new List<string>();
            var todo = new Stack<string>(GetDirectDependencies(assetBundleName));
            while (todo.Count > 0)
            {
                string d = todo.Pop();
                if (d == assetBundleName || res.Contains(d)) continue;
                res.Add(d);
                foreach (string x in GetDirectDependencies(d)) todo.Push(x);
            }
            return res.ToArray();
        }
    }


}
