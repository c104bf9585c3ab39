using System;
using System.Collections;
using SimpleJson;
using UnityEngine;
using UnityEngine.Networking;

namespace NorvaBex.GameClient
{
    /// <summary>
    /// A start-up read of one file of the resource server, polled each frame: true once the text
    /// is handed on or the file is found missing (logged under the owner's name). LoadJson reads
    /// a JSON object in the caller's coroutine instead.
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

        // Hands the JSON object at url to cb, or null when it cannot be read.
        public static IEnumerator LoadJson(string owner, string url, Action<JsonObject> cb)
        {
            WWW www = new WWW(url);
            yield return www;
            JsonObject data = null;
            if (www.error != null)
            {
                Debug.LogError(owner + ": " + url + " " + www.error);
            }
            else
            {
                try
                {
                    data = (JsonObject)SimpleJson.SimpleJson.DeserializeObject(www.text);
                }
                catch (Exception e)
                {
                    Debug.LogError(owner + ": bad data " + e.Message);
                }
            }
            cb(data);
        }
    }
}
