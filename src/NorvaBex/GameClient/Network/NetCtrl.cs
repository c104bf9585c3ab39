/*
 * Sends a Login message when HandleConnect is told a connection succeeded, and parses the login
 * reply and property-sync payloads from raw bytes. Start takes the log switches from NetManager
 * and calls BindNet unless playOnStart is false; OnDestroy calls UnBindNet.
 */
using System.IO;
using Google.Protobuf;
using UnityEngine;

namespace NorvaBex.GameClient.Network
{
    public class NetCtrl : MB_Singleton<NetCtrl>
    {

        private LogControl logCtrl;
        public bool playOnStart = true;
        private string token = string.Empty;
        private int uid = -1;

        void Awake()
        {

        }
        // Use this for initialization
        void Start()
        {
            if (!playOnStart)
            {
                return;
            }
            this.logCtrl = NetManager.Get().logCtrl;
            this.BindNet();
        }
        protected override void OnDestroy()
        {
            this.UnBindNet();
        }
        public void BindNet()
        {
        }
        private void UnBindNet()
        {
        }
        /// <summary>
        /// Only a successful connect sends the login.
        /// </summary>
        private void HandleConnect(bool value)
        {
            if (this.logCtrl.Basic)
            {
                Debug.Log(LogHelper.Orange("HandleConnect: {0}", value));
            }

            if (value)
            {
                this.SendLogin();
            }
        }
        /// <summary>
        /// Flush moves the bytes CodedOutputStream has buffered into the MemoryStream; without it,
        /// ToArray could return an incomplete message.
        /// </summary>
        private void SendLogin()
        {
            global::Login msg = new global::Login();
            msg.Id = this.uid;
            msg.Token = this.token;
            var stream = new MemoryStream();
            var cos = new CodedOutputStream(stream);
            msg.WriteTo(cos);
            cos.Flush();
            byte[] buffer = stream.ToArray();
            NetManager.Get().SendInnerMsg((int)Msg.Login, buffer);
        }

        private void Handle_LoginRes(byte[] data)
        {
            if (this.logCtrl.Basic)
            {
                Debug.Log("Handle_LoginRes");
            }
            global::LoginRes msg = global::LoginRes.Parser.ParseFrom(data);
            if (this.logCtrl.Verbose)
            {
                Debug.Log(string.Format("Code:{0}\nName:{1}\nHead:{2}\nSex:{3}", msg.Code, msg.Name, msg.Head, msg.Sex));
            }
        }
        private void Handle_SyncOnePro(byte[] data)
        {
            global::SyncOneProperty msg = global::SyncOneProperty.Parser.ParseFrom(data);
        }
    }
}
