/*
 * Keeps one shared registry of bundle files, the asset-to-bundle map and the bundles already
 * opened. SetContext must run before Init, because Init reads the context's config. Init rebuilds
 * every table from scratch and unloads whatever was opened before. Open is the only route to
 * AssetBundle.LoadFromFile: it opens dependencies first, using the manifest, and caches each
 * result, so a bundle is read once per Init. LoadAsset resolves a path through the map and hands
 * the bundle name to Open.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SimpleJson;
using UnityEngine;
using Object = UnityEngine.Object;

namespace NorvaBex.GameClient
{
    /// <summary>
    /// Finds and opens asset bundles. Init reads the bundle list (ab_file_list.ftxt, downloaded or
    /// shipped), the manifest bundle's AssetBundleManifest (each bundle's dependencies) and the
    /// bundle-to-assets map (JSON: bundle name to its asset paths); LoadAsset then opens the
    /// bundle holding a path, its dependencies first, and keeps it open.
    /// </summary>
    public class BundleManager
    {
        public const string ManifestBundle = "assetbundle_manifest";
        public const string AssetsMapBundle = "bundle_to_assets_map";

        /// <summary>
        /// Made on the first GetInstance call. SetContext has to be called on it before Init, or
        /// Init fails reading _context.Config.
        /// </summary>
        private static BundleManager _instance;

        private Context _context;
        /// <summary>
        /// Maps a bundle name (the list's filePath) to the full path of its hash-named file. The
        /// persistent copy is preferred to the streaming one.
        /// </summary>
        private readonly Dictionary<string, string> _bundleFiles = new Dictionary<string, string>();
        /// <summary>
        /// Maps an exact asset path to its bundle name. A path listed under two bundles keeps
        /// whichever the JSON enumeration gave last.
        /// </summary>
        private readonly Dictionary<string, string> _assetToBundle = new Dictionary<string, string>();
        private AssetBundleManifest _manifest;
        /// <summary>
        /// A null returned by LoadFromFile is cached here too, so later calls for that name return
        /// null without reading the file again.
        /// </summary>
        private readonly Dictionary<string, AssetBundle> _opened = new Dictionary<string, AssetBundle>();

        public static BundleManager GetInstance()
        {
            if (_instance == null)
            {
                _instance = new BundleManager();
            }
            return _instance;
        }

        public void SetContext(Context context)
        {
            _context = context;
        }

        public void Init()
        {
            foreach (var bundle in _opened.Values)
            {
                // Unload(true) also destroys objects already loaded from these bundles, so assets
                // handed out by LoadAsset before a re-Init stop being usable.
                bundle.Unload(true);
            }
            _opened.Clear();
            _bundleFiles.Clear();
            _assetToBundle.Clear();
            // With the manifest cleared, the manifest bundle opened below gets no dependency
            // lookup.
            _manifest = null;

            AssetConfig config = _context.Config;
            // The directory is joined by plain concatenation, so persistentDataPath and
            // streamingAssetsPath must end with a separator.
            string listPath = config.persistentDataPath + "ab_file_list.ftxt";
            if (!File.Exists(listPath))
            {
                listPath = LocalStreamingPath(config) + "ab_file_list.ftxt";
            }
            var list = new VersionResInfo();
            // On a missing or unparsable list the method returns with all tables empty, so every
            // later LoadAsset logs and returns null.
            if (!File.Exists(listPath) || !list.Parse(File.ReadAllText(listPath)))
            {
                Debug.LogError("BundleManager.Init: no bundle list at " + listPath);
                return;
            }
            foreach (FileNode node in list.list)
            {
                // For example, filePath "ui/main" with hash "ab12" gives "ui/main_ab12.bundle".
                // The fallback streaming path is not checked for existence here; Open checks it.
                string name = node.filePath + "_" + node.hash + ".bundle";
                string path = config.persistentDataPath + name;
                _bundleFiles[node.filePath] = File.Exists(path) ? path : LocalStreamingPath(config) + name;
            }

            // This bundle stays in _opened for the rest of the session, like any other.
            AssetBundle manifestBundle = Open(ManifestBundle);
            if (manifestBundle != null)
            {
                _manifest = manifestBundle.LoadAsset<AssetBundleManifest>("AssetBundleManifest");
            }
            // The map bundle is opened after _manifest is set, so its dependencies are opened
            // first.
            AssetBundle mapBundle = Open(AssetsMapBundle);
            // The map's TextAsset has the same name as its bundle.
            var map = mapBundle == null ? null : mapBundle.LoadAsset<TextAsset>(AssetsMapBundle);
            if (map != null)
            {
                // The text must be a JSON object whose values are arrays of paths; anything else
                // makes a cast throw out of Init.
                foreach (var pair in (JsonObject)SimpleJson.SimpleJson.DeserializeObject(map.text))
                {
                    foreach (object asset in (JsonArray)pair.Value)
                    {
                        _assetToBundle[asset.ToString()] = pair.Key;
                    }
                }
            }
            Debug.Log(string.Format("BundleManager.Init: {0} bundles, {1} assets", _bundleFiles.Count, _assetToBundle.Count));
        }

        /// <summary>The asset at assetPath from the bundle that holds it, or null.</summary>
        public Object LoadAsset(string assetPath, Type type)
        {
            string bundleName;
            // The lookup uses the exact string, so the path must match the map's spelling and
            // case.
            if (!_assetToBundle.TryGetValue(assetPath, out bundleName))
            {
                Debug.LogError("BundleManager: no bundle holds " + assetPath);
                return null;
            }
            AssetBundle bundle = Open(bundleName);
            return bundle == null ? null : bundle.LoadAsset(assetPath, type);
        }

        private AssetBundle Open(string bundleName)
        {
            AssetBundle bundle;
            // A cache hit returns at once, without walking the dependencies again.
            if (_opened.TryGetValue(bundleName, out bundle))
            {
                return bundle;
            }
            if (_manifest != null)
            {
                // Dependencies are opened before the bundle itself. A missing dependency only
                // logs, and the bundle still opens.
                foreach (string dep in _manifest.GetAllDependencies(bundleName))
                {
                    Open(dep);
                }
            }
            string path;
            // The file can be absent even with a registered name, because Init stores the
            // streaming path unchecked.
            if (!_bundleFiles.TryGetValue(bundleName, out path) || !File.Exists(path))
            {
                Debug.LogError("BundleManager: missing bundle " + bundleName);
                return null;
            }
            // Only bundles that get this far are cached, so a missing file is looked up again on
            // every call.
            bundle = AssetBundle.LoadFromFile(path);
            _opened[bundleName] = bundle;
            return bundle;
        }

        private static string LocalStreamingPath(AssetConfig config)
        {
            string path = config.streamingAssetsPath;
            return path.StartsWith("file://") ? path.Substring("file://".Length) : path;
        }
    }
}
