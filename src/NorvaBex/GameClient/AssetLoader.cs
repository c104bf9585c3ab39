using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Object = UnityEngine.Object;

namespace NorvaBex.GameClient
{
    /// <summary>
    /// Loads assets by asset path ("Assets/..."). With editor assets, text assets are read from
    /// the files under the working directory and art or prefabs, which are not in the repository,
    /// are blank objects named after the file; otherwise assets come from the bundles.
    /// </summary>
    public class AssetLoader
    {
        private readonly Context _context;
        private readonly Dictionary<string, Object> _editorAssets = new Dictionary<string, Object>();

        public AssetLoader(Context context)
        {
            _context = context;
        }

        /// <summary>With instantiate, a copy of the asset is returned instead of the asset.</summary>
        public T LoadAsset<T>(string path, bool instantiate = false) where T : Object
        {
            return LoadAsset(path, typeof(T), instantiate) as T;
        }

        public Object LoadAsset(string path, Type type, bool instantiate)
        {
            Object asset = _context.Config.IsEditorAssets
                ? LoadEditorAsset(path, type)
                : _context.BundleMgr.LoadAsset(path, type);
            if (asset != null && instantiate)
            {
                return Object.Instantiate(asset);
            }
            return asset;
        }

        private Object LoadEditorAsset(string path, Type type)
        {
            Object asset;
            if (_editorAssets.TryGetValue(path, out asset) && asset != null)
            {
                return asset;
            }
            if (type == typeof(TextAsset))
            {
                if (!File.Exists(path))
                {
                    Debug.LogError("AssetLoader: no file " + path);
                    return null;
                }
                asset = new TextAsset(File.ReadAllText(path));
            }
            else if (type == typeof(GameObject))
            {
                asset = new GameObject();
                Object.DontDestroyOnLoad(asset);
            }
            else
            {
                asset = (Object)Activator.CreateInstance(type, true);
            }
            asset.name = Path.GetFileNameWithoutExtension(path);
            _editorAssets[path] = asset;
            return asset;
        }
    }
}
