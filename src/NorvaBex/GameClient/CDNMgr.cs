using SimpleJson;
using UnityEngine;

namespace NorvaBex.GameClient
{
    /// <summary>
    /// Chooses the CDN the server data is read from. The resource server's config/cdn.json maps
    /// CDN names to base URLs; the package's own CDN (SDKManager.GAME_CDN_URL) is taken when
    /// listed, else the first one, else the resource server itself.
    /// </summary>
    public class CDNMgr : Singleton<CDNMgr>
    {
        private readonly ResRequest request;
        private string cdnUrl;

        public CDNMgr()
        {
            request = new ResRequest("CDNMgr", ReadList);
        }

        public string CdnUrl
        {
            get { return string.IsNullOrEmpty(cdnUrl) ? MB_Singleton<App>.Get().resUrl : cdnUrl; }
        }

        public void Init()
        {
            cdnUrl = null;
            request.Send("config/cdn.json");
        }

        // Polled each frame by the start; true once the list is read or found missing.
        public bool allOk()
        {
            return request.Poll();
        }

        private void ReadList(string text)
        {
            JsonObject list = (JsonObject)SimpleJson.SimpleJson.DeserializeObject(text);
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
}
