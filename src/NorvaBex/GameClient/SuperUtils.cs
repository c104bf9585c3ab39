using System;
using System.Net;
using System.Text;
using UnityEngine;

namespace NorvaBex.GameClient
{
    public static class SuperUtils
    {
        public static byte[] GetUtf8Bytes(string s)
        {
            return Encoding.UTF8.GetBytes(s);
        }

        /// <summary>
        /// The customer-service text at url, fetched at once (blocking); empty when it cannot be
        /// fetched.
        /// </summary>
        public static string GetKeFuMessage(string url)
        {
            try
            {
                using (var client = new WebClient())
                {
                    client.Encoding = Encoding.UTF8;
                    return client.DownloadString(url);
                }
            }
            catch (WebException e)
            {
                Debug.LogError("GetKeFuMessage " + url + ": " + e.Message);
                return "";
            }
        }

        /// <summary>
        /// A world position as a position on the UI canvas (canvas units, origin at the centre),
        /// through the main camera.
        /// </summary>
        public static Vector2 SceneToUiPos(Vector3 world)
        {
            Vector3 screen = Camera.main.WorldToScreenPoint(world);
            ResolutionMgr res = ResolutionMgr.Get();
            return new Vector2((screen.x / Screen.width - 0.5f) * res.canvasWidth,
                (screen.y / Screen.height - 0.5f) * res.canvasHeight);
        }
    }
}
