using System;
using UnityEngine;
using UnityEngine.Networking;

namespace NorvaBex.GameClient
{
    /// <summary>
    /// A start-up read of one file of the resource server, polled each frame: true once the text
    /// is handed on or the file is found missing (logged under the owner's name).
    /// </summary>
    public class ResRequest
    {
        private readonly string owner;
        private readonly Action<string> onText;
        private UnityWebRequest request;
        private bool done;

        public ResRequest(string owner, Action<string> onText)
        {
            this.owner = owner;
            this.onText = onText;
        }

        public void Send(string path)
        {
            done = false;
            request = UnityWebRequest.Get(MB_Singleton<App>.Get().resUrl + path);
            request.SendWebRequest();
        }

        public bool Poll()
        {
            if (!done && request != null && request.isDone)
            {
                done = true;
                try
                {
                    if (request.isNetworkError || !string.IsNullOrEmpty(request.error) || request.responseCode != 200)
                    {
                        Debug.LogError(owner + ": no data, " + request.error + " " + request.responseCode);
                    }
                    else
                    {
                        onText(request.downloadHandler.text);
                    }
                }
                catch (Exception e)
                {
                    Debug.LogError(owner + ": bad data " + e.Message);
                }
                request.Dispose();
            }
            return done;
        }
    }
}
