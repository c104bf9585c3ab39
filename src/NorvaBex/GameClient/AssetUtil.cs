using System.IO;

namespace NorvaBex.GameClient
{
    public static class AssetUtil
    {
        /// <summary>Length in bytes of the file at path, or -1 when there is none.</summary>
        public static long FileLength(string path)
        {
            var info = new FileInfo(path);
            return info.Exists ? info.Length : -1;
        }
    }
}
