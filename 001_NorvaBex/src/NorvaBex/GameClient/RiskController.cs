using System;
using SimpleJson;
using UnityEngine;
using UnityEngine.Networking;

namespace NorvaBex.GameClient
{
    /// <summary>
    /// Loads the risk-control settings (config/risk.json) from the resource server at start. Missing or bad data leaves it empty.
    /// </summary>
    public class RiskController : Singleton<RiskController>
    {
        private UnityWebRequest request;
        private Func<bool> requestDone;
        private bool done;
        private JsonObject config = new JsonObject();

        public void Initialize()
        {
            done = false;
            request = UnityWebRequest.Get(MB_Singleton<App>.Get().resUrl + "config/risk.json");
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
                        Debug.LogError("RiskController: no data, " + request.error + " " + request.responseCode);
                    }
                    else
                    {
                        config = (JsonObject)SimpleJson.SimpleJson.DeserializeObject(request.downloadHandler.text);
                    }
                }
                catch (Exception e)
                {
                    Debug.LogError("RiskController: bad data " + e.Message);
                }
                request.Dispose();
            }
            return done;
        }
    }
}
