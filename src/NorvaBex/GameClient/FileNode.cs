namespace NorvaBex.GameClient
{
    /// <summary>One bundle line of ab_file_list.ftxt: path, content hash and length in bytes.</summary>
    public class FileNode
    {
        public string filePath;
        public string hash;
        public int length;
    }
}
