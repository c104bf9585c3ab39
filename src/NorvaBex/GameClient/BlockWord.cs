using System.Collections.Generic;

namespace NorvaBex.GameClient
{
    /// <summary>
    /// Loads the blocked-word list (config/blockword.txt, one word a line) from the resource
    /// server at start. Missing data leaves the list empty.
    /// </summary>
    public class BlockWord : Singleton<BlockWord>
    {
        private List<string> words = new List<string>();
        private readonly ResRequest request;

        public BlockWord()
        {
            request = new ResRequest("BlockWord", ReadWords);
        }

        public void LoadWordFile()
        {
            request.Send("config/blockword.txt");
        }

        // Polled each frame by the start; true once the list is read or found missing.
        public bool allOk()
        {
            return request.Poll();
        }

        private void ReadWords(string text)
        {
            words.Clear();
            foreach (string line in text.Split('\n'))
            {
                string word = line.Trim();
                if (word.Length > 0)
                {
                    words.Add(word);
                }
            }
        }
    }
}
