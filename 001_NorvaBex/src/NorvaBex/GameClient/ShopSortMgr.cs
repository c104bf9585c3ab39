using System;
using SimpleJson;
using UnityEngine;
using UnityEngine.Networking;

namespace NorvaBex.GameClient
{
    /// <summary>
    /// Loads the shop's item order (config/shopsort.json: item id to sort index) from the resource server at start. Missing or bad data leaves it empty.
    /// </summary>
    public class ShopSortMgr : Singleton<ShopSortMgr>
    {
        private UnityWebRequest request;
        private Func<bool> requestDone;
        private bool done;
        private JsonObject config = new JsonObject();

        public void Init()
        {
            done = false;
            request = UnityWebRequest.Get(MB_Singleton<App>.Get().resUrl + "config/shopsort.json");
            var op = request.SendWebRequest();
            requestDone = () => op.isDone;
        }

        // Polled each frame by the start; true once the data is read or found missing.
        public bool allOk()
        {
            if (!done && requestDone != null && requestDone())
            {
                done = true;
                try
                {
                    if (request.isNetworkError || !string.IsNullOrEmpty(request.error) || request.responseCode != 200)
                    {
                        Debug.LogError("ShopSortMgr: no data, " + request.error + " " + request.responseCode);
                    }
                    else
                    {
                        config = (JsonObject)SimpleJson.SimpleJson.DeserializeObject(request.downloadHandler.text);
                    }
                }
                catch (Exception e)
                {
                    Debug.LogError("ShopSortMgr: bad data " + e.Message);
                }
                request.Dispose();
            }
            return done;
        }
    }
}
