using System.IO;

namespace NorvaBex.GameClient
{
    /// <summary>
    /// Lua loader for loose script files: module "a.b" is searchPath + "a/b.lua".
    /// </summary>
    public class LuaFileLoader
    {
        private readonly string _searchPath;

        public LuaFileLoader(string searchPath)
        {
            _searchPath = searchPath;
        }

        /// <summary>The script's bytes, or null so the next loader is tried; filepath becomes the file's path.</summary>
        public byte[] LoadFile(ref string filepath)
        {
            string path = _searchPath + filepath.Replace('.', '/') + ".lua";
            if (!File.Exists(path))
            {
                return null;
            }
            filepath = path;
            return File.ReadAllBytes(path);
        }
    }
}
