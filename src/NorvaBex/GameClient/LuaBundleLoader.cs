using UnityEngine;

namespace NorvaBex.GameClient
{
    /// <summary>
    /// Lua loader for scripts packed in the Lua code bundle: module "a.b" is the text asset
    /// searchPath + "/a/b.lua.bytes", loaded through the context's asset loader.
    /// </summary>
    public class LuaBundleLoader
    {
        private readonly string _searchPath;
        private readonly Context _context;

        public LuaBundleLoader(string searchPath, Context context)
        {
            _searchPath = searchPath;
            _context = context;
        }

        /// <summary>The script's bytes, or null so the next loader is tried; filepath becomes the asset path.</summary>
        public byte[] LoadFile(ref string filepath)
        {
            string path = _searchPath + "/" + filepath.Replace('.', '/') + ".lua.bytes";
            var asset = _context.Loader.LoadAsset<TextAsset>(path);
            if (asset == null)
            {
                return null;
            }
            filepath = path;
            return asset.bytes;
        }
    }
}
