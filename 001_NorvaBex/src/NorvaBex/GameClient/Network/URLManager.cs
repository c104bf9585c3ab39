using System;
using System.Collections;
using SimpleJson;
using UnityEngine;

namespace NorvaBex.GameClient.Network
{
    /// <summary>
    /// The login servers, from the CDN's config/serverlist.json: one entry per channel name,
    /// each { "loginUrl": ..., "entryAddr": ..., "entryPort": ... }. ChannelName chooses the entry
    /// the login uses.
    /// </summary>
    public class URLManager : Singleton<URLManager>
    {
        private JsonObject cdnData;

        public string ChannelName { get; set; }

        /// <summary>
        /// Reads the server list (on the network object's frames) and hands it to cb, or null when
        /// it cannot be read.
        /// </summary>
        public void LoadCDNData(Action<JsonObject> cb)
        {
            MB_Singleton<NetManager>.Get().StartCoroutine(IE_LoadCDNData(CDNMgr.Get().CdnUrl + "config/serverlist.json", cb));
        }

        IEnumerator IE_LoadCDNData(string url, Action<JsonObject> cb)
        {
            WWW www = new WWW(url);
            yield return www;
            JsonObject data = null;
            if (www.error != null)
            {
                Debug.LogError("URLManager: " + url + " " + www.error);
            }
            else
            {
                try
                {
                    data = (JsonObject)SimpleJson.SimpleJson.DeserializeObject(www.text);
                }
                catch (Exception e)
                {
                    Debug.LogError("URLManager: bad server list " + e.Message);
                }
            }
            cdnData = data;
            cb(data);
        }

        private JsonObject Channel
        {
            get { return (JsonObject)cdnData[ChannelName]; }
        }

        public string GetLoginUrl()
        {
            return Channel["loginUrl"].ToString();
        }

        public string GetEntryAdd()
        {
            return Channel["entryAddr"].ToString();
        }

        public int GetEntryPort()
        {
            return int.Parse(Channel["entryPort"].ToString());
        }
    }
}
