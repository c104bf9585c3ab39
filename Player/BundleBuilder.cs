using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace NorvaBex.Player
{
    /// <summary>
    /// Builds the hot-update resources the resource server serves, in the engine stand-in's bundle
    /// format (a zip of asset-path entries), laid out the way AssetConfig reads them:
    /// &lt;out&gt;/version.txt, app_url.txt, hot_version.txt and &lt;out&gt;/AB/ with
    /// ab_file_list.ftxt ("version#version#count#time", then "name|hash|length" lines) and the
    /// bundles "&lt;name&gt;_&lt;hash&gt;.bundle". Bundles: luacode (the Lua scripts as
    /// Assets/DevHere/Scripts/LuaOutPut/&lt;module&gt;.lua.bytes), first-data (the other files
    /// under Assets/), the manifest (assetbundle_manifest) and the asset map
    /// (bundle_to_assets_map, JSON: bundle name to asset paths).
    /// </summary>
    public static class BundleBuilder
    {
        public const string LuaOutPut = "Assets/DevHere/Scripts/LuaOutPut/";

        /// <summary>The bundles built from the Assets/ folder under root.</summary>
        public static Dictionary<string, Dictionary<string, byte[]>> FromAssets(string root)
        {
            var bundles = new Dictionary<string, Dictionary<string, byte[]>>();
            var lua = new Dictionary<string, byte[]>();
            var data = new Dictionary<string, byte[]>();
            string luaDir = Path.Combine(root, "Assets/_Dev/Lua");
            foreach (string file in Directory.GetFiles(Path.Combine(root, "Assets"), "*", SearchOption.AllDirectories))
            {
                string rel = file.Substring(root.Length).Replace('\\', '/').TrimStart('/');
                if (file.StartsWith(luaDir))
                {
                    lua[LuaOutPut + file.Substring(luaDir.Length + 1).Replace('\\', '/') + ".bytes"] = File.ReadAllBytes(file);
                }
                else if (!rel.StartsWith("Assets/StreamingAssets/"))
                {
                    data[rel] = File.ReadAllBytes(file);
                }
            }
            bundles["luacode"] = lua;
            if (data.Count > 0)
            {
                bundles["first-data"] = data;
            }
            return bundles;
        }

        /// <summary>Writes the bundles (plus manifest and asset map), the file list and the version files.</summary>
        public static void Write(string outDir, string version, Dictionary<string, Dictionary<string, byte[]>> bundles)
        {
            string abDir = Path.Combine(outDir, "AB");
            if (Directory.Exists(abDir))
            {
                Directory.Delete(abDir, true);
            }
            Directory.CreateDirectory(abDir);
            var lines = new List<string>();
            var manifest = new StringBuilder();
            var map = new StringBuilder("{");
            foreach (var bundle in bundles.OrderBy(b => b.Key, StringComparer.Ordinal))
            {
                WriteBundle(abDir, bundle.Key, bundle.Value, lines);
                // Dependencies only (none here): the manifest changes only when they do.
                manifest.Append(bundle.Key).Append("||\n");
                map.Append(map.Length > 1 ? "," : "").Append('"').Append(bundle.Key).Append("\":[")
                    .Append(string.Join(",", bundle.Value.Keys.OrderBy(k => k, StringComparer.Ordinal).Select(k => "\"" + k + "\"")))
                    .Append(']');
            }
            WriteBundle(abDir, "assetbundle_manifest", new Dictionary<string, byte[]> { { "AssetBundleManifest", Encoding.UTF8.GetBytes(manifest.ToString()) } }, lines);
            WriteBundle(abDir, "bundle_to_assets_map", new Dictionary<string, byte[]> { { "bundle_to_assets_map.json", Encoding.UTF8.GetBytes(map.Append('}').ToString()) } }, lines);
            lines.Insert(0, version + "#" + version + "#" + lines.Count + "#0");
            File.WriteAllText(Path.Combine(abDir, "ab_file_list.ftxt"), string.Join("\n", lines) + "\n");
            File.WriteAllText(Path.Combine(outDir, "version.txt"), version + "\n");
            File.WriteAllText(Path.Combine(outDir, "hot_version.txt"), version + "\n");
            File.WriteAllText(Path.Combine(outDir, "app_url.txt"), "http://127.0.0.1:{{http_port}}/download/android/NorvaBex.apk\n");
        }

        /// <summary>Writes one bundle as &lt;name&gt;_&lt;md5&gt;.bundle and adds its list line.</summary>
        private static void WriteBundle(string abDir, string name, Dictionary<string, byte[]> entries, List<string> lines)
        {
            var ms = new MemoryStream();
            using (var zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
            {
                foreach (var entry in entries.OrderBy(e => e.Key, StringComparer.Ordinal))
                {
                    ZipArchiveEntry e = zip.CreateEntry(entry.Key);
                    e.LastWriteTime = new DateTimeOffset(2020, 1, 1, 0, 0, 0, TimeSpan.Zero);
                    using (Stream s = e.Open())
                    {
                        s.Write(entry.Value, 0, entry.Value.Length);
                    }
                }
            }
            byte[] bytes = ms.ToArray();
            string hash;
            using (var md5 = MD5.Create())
            {
                hash = BitConverter.ToString(md5.ComputeHash(bytes)).Replace("-", "").ToLowerInvariant();
            }
            File.WriteAllBytes(Path.Combine(abDir, name + "_" + hash + ".bundle"), bytes);
            lines.Add(name + "|" + hash + "|" + bytes.Length);
        }
    }
}
