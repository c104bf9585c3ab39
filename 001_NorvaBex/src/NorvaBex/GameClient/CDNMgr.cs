using System;
using SimpleJson;
using UnityEngine;
using UnityEngine.Networking;

namespace NorvaBex.GameClient
{
    /// <summary>
    /// Chooses the CDN the server data is read from. The resource server's config/cdn.json maps
    /// CDN names to base URLs; the package's own CDN (SDKManager.GAME_CDN_URL) is taken when
    /// listed, else the first one, else the resource server itself.
    /// </summary>
    public class CDNMgr : Singleton<CDNMgr>
    {
        private UnityWebRequest request;
        private Func<bool> requestDone;
        private bool done;
        private string cdnUrl;

        public string CdnUrl
        {
            get { return string.IsNullOrEmpty(cdnUrl) ? MB_Singleton<App>.Get().resUrl : cdnUrl; }
        }

        public void Init()
        {
            done = false;
            cdnUrl = null;
            request = UnityWebRequest.Get(MB_Singleton<App>.Get().resUrl + "config/cdn.json");
            var op = request.SendWebRequest();
            requestDone = () => op.isDone;
        }

        // Polled each frame by the start; true once the list is read or found missing.
        public bool allOk()
        {
            if (!done && requestDone != null && requestDone())
            {
                done = true;
                try
                {
                    if (request.isNetworkError || !string.IsNullOrEmpty(request.error) || request.responseCode != 200)
                    {
                        Debug.LogError("CDNMgr: no CDN list, " + request.error + " " + request.responseCode);
                    }
                    else
                    {
                        JsonObject list = (JsonObject)SimpleJson.SimpleJson.DeserializeObject(request.downloadHandler.text);
                        object url;
                        if (!list.TryGetValue(SDKManager.Instance().GAME_CDN_URL, out url))
                        {
                            foreach (var kv in list)
                            {
                                url = kv.Value;
                                break;
                            }
                        }
                        cdnUrl = url == null ? null : url.ToString();
                        Debug.Log("CDNMgr: CDN " + CdnUrl);
                    }
                }
                catch (Exception e)
                {
                    Debug.LogError("CDNMgr: bad CDN list " + e.Message);
                }
                request.Dispose();
            }
            return done;
        }
    }
}
