using System;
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
            MB_Singleton<NetManager>.Get().StartCoroutine(ResRequest.LoadJson("URLManager", CDNMgr.Get().CdnUrl + "config/serverlist.json", data =>
            {
                cdnData = data;
                cb(data);
            }));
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
