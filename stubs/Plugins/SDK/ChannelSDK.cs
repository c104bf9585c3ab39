// Stand-in for the channel SDK (the Android/iOS platform side that SDKManager calls): package meta-data, device info, sign-in, logout, real-name info, billing and event tracking.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

namespace PlatformSDK
{
    /// <summary>
    /// Answers come back a frame later as messages to the receiver GameObject, the way the
    /// platform's UnitySendMessage delivers them. Sign-in answers for the device's own channel
    /// account with a token signed by the channel's app secret; billing always answers unpaid.
    /// </summary>
    public static class ChannelSDK
    {
        /// <summary>
        /// Secret the channel shares with the game's login server; the server checks tokens with it.
        /// </summary>
        public const string AppSecret = "norvabex-channel-standin";

        /// <summary>
        /// The package's meta-data (AndroidManifest meta-data in a real build): a plain official
        /// package by default. Starts and tests may change entries.
        /// </summary>
        public static readonly Dictionary<string, string> Meta = new Dictionary<string, string>();

        /// <summary>
        /// What the phone reports about itself.
        /// </summary>
        public static readonly Dictionary<string, string> Device = new Dictionary<string, string>();

        /// <summary>
        /// Events tracked so far ("name|params"), as the analytics service would receive them.
        /// </summary>
        public static readonly List<string> Events = new List<string>();

        public static string Clipboard = "";

        static string receiver = "SDKManager";
        static readonly Queue<KeyValuePair<string, string>> answers = new Queue<KeyValuePair<string, string>>();
        static GameObject pump;

        static ChannelSDK()
        {
            Reset();
            EngineLoop.Resetting += Reset;
        }

        /// <summary>
        /// Back to the official package and a fresh phone.
        /// </summary>
        public static void Reset()
        {
            Meta.Clear();
            Meta["GAME_NAME"] = "NorvaBex";
            Meta["SDK_VERSION"] = "1";
            Meta["GAME_TD_ID"] = "";
            Meta["GAME_TD_NAME"] = "official";
            Meta["GAME_CDN_URL"] = "official";
            Meta["GAME_SERVER_NAME"] = "official";
            Meta["GAME_SERVER_ID"] = "1";
            Meta["GAME_SDK_TYPE"] = "0";
            Meta["GAME_IS_PROXY_MODULE"] = "false";
            Meta["GAME_LOGIN_URL"] = "/channelLogin";
            Meta["GAME_CALLBACK_URL"] = "/payCallback";
            Meta["GAME_HAS_LOGIN"] = "false";
            Meta["GAME_HAS_LOGOUT"] = "false";
            Meta["GAME_HAS_REPORT"] = "false";
            Meta["GAME_HAS_SDK_SPLASH"] = "false";
            Meta["GAME_HAS_EXIT"] = "false";
            Meta["IsChannel"] = "false";
            Meta["PayModule"] = "false";
            Meta["UniWebViewSupported"] = "false";
            Device.Clear();
            Device["manufacturer"] = "Standin";
            Device["model"] = "Standin-1";
            Device["imei"] = "86" + Hash("imei:" + SystemInfo.deviceUniqueIdentifier).Substring(0, 13);
            Device["mac"] = "02:00:00:00:00:00";
            Device["package"] = "com.norvabex.fish";
            Device["versionName"] = Application.version;
            Events.Clear();
            lock (answers)
            {
                answers.Clear();
            }
        }

        public static string GetMeta(string key, string def)
        {
            string v;
            return Meta.TryGetValue(key, out v) ? v : def;
        }

        /// <summary>
        /// Name of the GameObject that receives the SDK's answers.
        /// </summary>
        public static void SetReceiver(string name)
        {
            receiver = name;
        }

        public static void Init()
        {
            Answer("InitResult", receiver);
        }

        /// <summary>
        /// Signs in the channel account of this phone and answers LoginResult with its user id and
        /// a token the login server can check.
        /// </summary>
        public static void Login(int loginType)
        {
            string userId = "ch" + Hash("user:" + SystemInfo.deviceUniqueIdentifier).Substring(0, 12);
            string token = Sign(userId);
            Answer("LoginResult", "{\"code\":0,\"userId\":\"" + userId + "\",\"loginType\":" + loginType
                + ",\"extraInfo\":{\"userId\":\"" + userId + "\",\"token\":\"" + token + "\"}}");
        }

        public static void Logout()
        {
            Answer("LogoutResult", "{\"code\":0}");
        }

        /// <summary>
        /// The stand-in channel holds no real-name record for anyone.
        /// </summary>
        public static void GetVerifiedInfo()
        {
            Answer("GetVerifiedInfoResult", "{\"code\":0,\"verified\":false,\"age\":0}");
        }

        /// <summary>
        /// No billing here: every order is answered unpaid.
        /// </summary>
        public static void Pay(string order, float price)
        {
            Answer("PayResult", "{\"code\":1,\"paid\":false,\"msg\":\"unpaid\",\"price\":" + price.ToString(System.Globalization.CultureInfo.InvariantCulture)
                + ",\"order\":" + Quote(order) + "}");
        }

        public static void Track(string name, string args)
        {
            lock (Events)
            {
                Events.Add(name + "|" + args);
            }
            Debug.Log("[ChannelSDK] event " + name + (string.IsNullOrEmpty(args) ? "" : " " + args));
        }

        public static void Call(string function, object[] args)
        {
            Debug.Log("[ChannelSDK] " + function + "(" + (args == null ? "" : string.Join(", ", Array.ConvertAll(args, a => a == null ? "null" : a.ToString()))) + ")");
        }

        /// <summary>
        /// The token the channel signs for a user: hex HMAC-SHA256 of the user id.
        /// </summary>
        public static string Sign(string userId)
        {
            using (HMACSHA256 h = new HMACSHA256(Encoding.UTF8.GetBytes(AppSecret)))
            {
                return Hex(h.ComputeHash(Encoding.UTF8.GetBytes(userId)));
            }
        }

        static string Hash(string s)
        {
            using (SHA1 sha = SHA1.Create())
            {
                return Hex(sha.ComputeHash(Encoding.UTF8.GetBytes(s)));
            }
        }

        static string Hex(byte[] b)
        {
            return BitConverter.ToString(b).Replace("-", "").ToLowerInvariant();
        }

        static string Quote(string s)
        {
            return s == null ? "null" : "\"" + s.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
        }

        static void Answer(string method, string data)
        {
            lock (answers)
            {
                answers.Enqueue(new KeyValuePair<string, string>(method, data));
            }
            if (pump == null)
            {
                pump = new GameObject("ChannelSDK");
                UnityEngine.Object.DontDestroyOnLoad(pump);
                pump.AddComponent<ChannelSDKPump>();
            }
        }

        /// <summary>
        /// Delivers the queued answers to the receiver, one frame after they were made.
        /// </summary>
        internal static void Deliver()
        {
            List<KeyValuePair<string, string>> ready;
            lock (answers)
            {
                ready = new List<KeyValuePair<string, string>>(answers);
                answers.Clear();
            }
            foreach (KeyValuePair<string, string> a in ready)
            {
                GameObject target = GameObject.Find(receiver);
                if (target == null)
                {
                    Debug.LogWarning("[ChannelSDK] no receiver " + receiver + " for " + a.Key);
                    continue;
                }
                target.SendMessage(a.Key, a.Value);
            }
        }
    }

    /// <summary>
    /// The frame hook of the stand-in SDK.
    /// </summary>
    public class ChannelSDKPump : MonoBehaviour
    {
        void Update()
        {
            ChannelSDK.Deliver();
        }
    }
}
