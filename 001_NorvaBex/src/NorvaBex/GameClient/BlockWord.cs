using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

namespace NorvaBex.GameClient
{
    /// <summary>
    /// Loads the blocked-word list (config/blockword.txt, one word a line) from the resource
    /// server at start. Missing data leaves the list empty.
    /// </summary>
    public class BlockWord : Singleton<BlockWord>
    {
        private UnityWebRequest request;
        private Func<bool> requestDone;
        private bool done;
        private List<string> words = new List<string>();

        public void LoadWordFile()
        {
            done = false;
            request = UnityWebRequest.Get(MB_Singleton<App>.Get().resUrl + "config/blockword.txt");
            var op = request.SendWebRequest();
            requestDone = () => op.isDone;
        }

        // Polled each frame by the start; true once the list is read or found missing.
        public bool allOk()
        {
            if (!done && requestDone != null && requestDone())
            {
                done = true;
                if (request.isNetworkError || !string.IsNullOrEmpty(request.error) || request.responseCode != 200)
                {
                    Debug.LogError("BlockWord: no word list, " + request.error + " " + request.responseCode);
                }
                else
                {
                    words.Clear();
                    foreach (string line in request.downloadHandler.text.Split('\n'))
                    {
                        string word = line.Trim();
                        if (word.Length > 0)
                        {
                            words.Add(word);
                        }
                    }
                }
                request.Dispose();
            }
            return done;
        }
    }
}
