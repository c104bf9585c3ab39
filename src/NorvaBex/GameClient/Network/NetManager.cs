/*
 * Runs the client's game-server connection together with the HTTP login requests that come before
 * it. Each login flow posts a JSON form to the login server. A reply with result 0 carries a token
 * and uid, and these lead to a TCP connection to the entry server, then a gate address, then a
 * fresh connection to that gate. Socket callbacks, the heartbeat timer thread and the static log
 * helpers only put NetMessage items on a locked queue. Update empties that queue on the main
 * thread and dispatches each message by id to internal handlers. Those handlers update NetObjMgr
 * objects, viewports and records, pass custom messages to app handlers, and match request replies
 * to callbacks.
 */
using UnityEngine;
using Google.Protobuf;
using System;
using System.IO;
using System.Net;
using System.Collections.Generic;
using SimpleJson;
using System.Net.Sockets;
using System.Threading;
using System.Runtime;
using System.Timers;
using UnityEngine.SceneManagement;
using System.Collections;
using DG.Tweening;
using UnityEngine.Networking;
using NorvaBex.GameClient.Network;

namespace NorvaBex.GameClient.Network
{
    /// <summary>
    /// Awake registers this component as the singleton. Its Update reports connect outcomes, runs
    /// the reconnect countdown and dispatches every queued message, so no server reply is handled
    /// while it is inactive.
    /// </summary>
    public class NetManager : MB_Singleton<NetManager>
    {
        /// <summary>
        /// Offset between the server time from the last heartbeat and the local clock, as computed
        /// by Util.DateDiff. It stays 0 until a heartbeat with a parseable time arrives.
        /// </summary>
        public long SLTime;
        /// <summary>
        /// Server time from the latest heartbeat payload. The next heartbeat compares its hour with
        /// this one to detect a rollover from hour 23 to hour 0.
        /// </summary>
        public DateTime LastServeTime;

        //连接服务器的host和port
        string ip = string.Empty;
        /// <summary>
        /// Stays -1 until the first Connect stores a real port.
        /// </summary>
        int port = -1;
        /// <summary>
        /// Replaced by InitNet on every Connect, and every send goes through it. While it is null,
        /// SendInnerMsg only logs an error.
        /// </summary>
        ClientSocket tcpClient;
        /// <summary>
        /// Created in Awake, loaded by Handle_ClientKey from the key message and cleared by
        /// CloseNet, so every new connection has to receive its own key.
        /// </summary>
        public DataEncrypt _pCrypto;

        /// <summary>
        /// Filled by any thread through HandlePacketData and emptied by Update, so every access
        /// locks on the queue object itself.
        /// </summary>
        readonly Queue<NetMessage> netMsgQueue = new Queue<NetMessage>();
        /// <summary>
        /// Transport-level handlers keyed by inner message id. RegInnerMsgHandlers fills it during
        /// Awake and DispatchNetMessage reads it.
        /// </summary>
        readonly Dictionary<int, Action<byte[]>> netMsgHandlerDic = new Dictionary<int, Action<byte[]>>();
        /// <summary>
        /// App handlers keyed by the message id carried inside a custom envelope. Handle_Custom
        /// looks them up after unwrapping an MT_CUSTOM message.
        /// </summary>
        readonly Dictionary<int, Action<byte[]>> customMsgHandlerDic = new Dictionary<int, Action<byte[]>>();
        /// <summary>
        /// Pending reply callbacks keyed by request id. Handle_Response consumes each entry.
        /// </summary>
        readonly Dictionary<int, Action<byte[]>> requestMsgHanlderMap = new Dictionary<int, Action<byte[]>>();

        /// <summary>
        /// Token and uid come from a login reply in ConnectToServer. Both go into the gate Login
        /// message, and m_uid also marks the main role in OnLoadObj.
        /// </summary>
        string m_token = string.Empty;
        int m_uid = -1;//uid
        /// <summary>
        /// Gate host and port from the address reply. Reconnect connects to them again, so they are
        /// only usable once OnClientAddrRes has run.
        /// </summary>
        string m_gateAddr = "";
        /// <summary>
        /// Heartbeat period in milliseconds. It also serves as the overdue threshold, and half of
        /// it (1500) decides whether a reply counts as fast.
        /// </summary>
        int heartBeatInterval = 3000;
        /// <summary>
        /// The next request id. Request takes the current value and then increments it.
        /// </summary>
        int reqId = 0;
        int m_gatePort;

        //登陆之后获得真实地址，是否要重连
        public bool NeedReconnect { get; set; }

        //游客绑定
        public bool IsBind { get; set; }
        //渠道快速登陆，快速登陆失败进入登陆界面，使用常规登陆
        //外界根据UI状态主动判定该变量，进行常规登陆
        public bool IsChannelQuickLoginA { get; set; }
        public bool IsChannelQuickLoginB { get; set; }

        //退出游戏控制
        [HideInInspector]
        public NetStatus netStatus = NetStatus.None;
        //软件切换到后台
        private bool isApplicationPause = false;

        public LogControl logCtrl = new LogControl();
        /// <summary>
        /// Overdue heartbeat ticks tolerated since the last fast reply. When it reaches 3, the next
        /// overdue tick disconnects.
        /// </summary>
        private int heartBeatTimeOutCount = 0;

        /// <summary>
        /// When false, a successful gate connection does not start the heartbeat timer.
        /// </summary>
        [System.NonSerialized]
        public bool autoHeartBeat = true;

        /// <summary>
        /// Set by ConnectGate. It decides whether Handle_ClientKey sends the reconnect login or the
        /// full EnterGame login, and which failure dialog a failed gate connect shows.
        /// </summary>
        bool reconnecting;
        /// <summary>
        /// Length in seconds of the countdown shown in the disconnect dialog.
        /// </summary>
        int maxReconnectTime = 30;
        /// <summary>
        /// Fraction of a second carried between frames for the countdown. curReconnectCount holds
        /// the whole seconds left.
        /// </summary>
        float curReconnectDelta = 0;
        int curReconnectCount = 0;

        /// <summary>
        /// One-shot result callback set by Connect. Handle_ConnectResult clears it after calling
        /// it.
        /// </summary>
        public Action<bool> onConnect;
        /// <summary>
        /// Called when the user picks the reconnect button in the disconnect dialog.
        /// </summary>
        public Action onDisconnect;
        public Action onLogin;

        /// <summary>
        /// Hooks that RequestLoginV2 and RequestPhoneRegister forward to. While a hook is unset,
        /// the matching call does nothing.
        /// </summary>
        public RequestLoginV requestLoginV2;
        public RequestLoginV requestPhoneRegister;

        [Obsolete]
        public Action<byte[]> onLoginRes;

        /// <summary>
        /// Connect outcomes recorded by the connect callbacks. Update turns them into one-time
        /// server notifications and then clears the list.
        /// </summary>
        List<PostNotify> listPostNotify = new List<PostNotify>();

        
        /// <summary>
        /// Kinds of connection outcome that Update reports to the notify server.
        /// </summary>
        private enum PostNotify
        {
            UNKNOW = 0,
            NOTIFY_CON_SUCCESS,
            NOTIFY_CON_FAILED,
            NOTIFY_CON_GATE_SUCCESS,
            NOTIFY_CON_GATE_FAILED
        }

        /// <summary>
        /// The order matters here. The instance must be set before other code calls Get, and every
        /// inner handler must be registered before the first Update dispatches queued messages.
        /// </summary>
        void Awake()
        {
            MB_Singleton<NetManager>.SetInstance(this);
            _pCrypto = new DataEncrypt();
            Init();
            RegInnerMsgHandlers();
        }

        public string GetHostAddr(string str)
        {
            IPAddress ip;
            if (IPAddress.TryParse(str, out ip))
            {
                return ip.ToString();
            }
            else
            {
                string address = "";
                try
                {
                    IPHostEntry hostInfo = Dns.GetHostEntry(str);
                    if (hostInfo.AddressList.Length >= 1)
                    {
                        address = hostInfo.AddressList[0].ToString();
                    }
                }
                catch (SocketException)
                {
                }

                return address;
            }
        }

        /// <summary>
        /// Only acts when a socket exists. ExceptionHandler then closes and raises a disconnect
        /// only if the status is ConnectSuccess.
        /// </summary>
        public void EditorClose()
        {
            if (tcpClient != null)
            {
                StopAllCoroutines();
                ExceptionHandler(new System.Exception("EditorClose"));
            }
        }

        //被销毁，需要断开网络
        protected override void OnDestroy()
        {
            if (tcpClient != null)
            {
                tcpClient.Close();
            }
        }

        //建立连接
        public void Connect(string ip, int port, Action<bool> cb)
        {
            this.ip = ip;
            this.port = port;
            this.onConnect = cb;
            InitNet();
            netStatus = NetStatus.Connecting;
            tcpClient.Connect(this.ip, this.port);

        }

        /// <summary>
        /// Repeats the gate connection with the stored gate address and sets the reconnect flag, so
        /// the key handler then sends MT_RECONNECTGATE instead of a fresh login.
        /// </summary>
        public void Reconnect()
        {
            ConnectGate(true);
        }

        //注册客户端app的Msg回调
        public void RegMsg(int msgid, Action<byte[]> action)
        {
            this.customMsgHandlerDic.Add(msgid, action);
        }

        //解除客户端对该Msg的订阅
        public void UnRegMsg(int msgid)
        {
            if (this.customMsgHandlerDic.ContainsKey(msgid))
            {
                this.customMsgHandlerDic.Remove(msgid);
            }
        }

        //Net的内部Msg回调，每接收到Msg，就马上new NetMessage并加到队里，然后Update中从Queue获取并处理
        public void RegInnerMsg(int msgid, Action<byte[]> action)
        {
            if (!this.netMsgHandlerDic.ContainsKey(msgid))
            {
                this.netMsgHandlerDic.Add(msgid, action);
            }
        }

        public void RegInnerMsg(InnerMsgDef msgid, Action<byte[]> action)
        {
            this.RegInnerMsg((int)msgid, action);
        }

        //发送Msg给服务器（把custommsg封装成innermsg再发给服务器）
        public void SendMsg(int msgid, byte[] data)
        {
            CustomMsg msg = new CustomMsg();
            msg.Msgid = msgid;

            if (data != null)
            {
                msg.Data = ByteString.CopyFrom(data);

            }

            SendInnerMsg((int)InnerMsgDef.MT_CUSTOM, msg.ToByteArray());
        }

        //发送Msg 带消息ID 的回调
        public void Request(int msgid, byte[] data, Action<byte[]> callback)
        {
            RequestMsg msg = new RequestMsg();
            // Each request gets the next id, and the reply's Reqid selects the stored callback.
            // An entry is removed once its reply has been handled.
            msg.Reqid = reqId++;
            msg.Msgid = msgid;

            if (data != null)
            {
                msg.Data = ByteString.CopyFrom(data);
            }

            this.requestMsgHanlderMap[msg.Reqid] = callback;

            SendInnerMsg((int)InnerMsgDef.MT_Request, msg.ToByteArray());
        }

        //发送Msg给服务器（直接基于tcp发送，只是加了head header标记长度）
        public void SendInnerMsg(int msgid, byte[] data)
        {
            if (tcpClient != null)
            {
                tcpClient.Send(msgid, data);
            }
            else
            {
                Debug.LogError("not have Net");
            }
        }

        public void SendInnerMsgV2(InnerMsgDef msgid, byte[] data)
        {
            this.SendInnerMsg((int)msgid, data);
        }


        /// <summary>
        /// The guard keeps a second call from starting another copy of the coroutine.
        /// </summary>
        private void Init()
        {
            if (netMsgCoroutine == null)
            {
                netMsgCoroutine = StartCoroutine(NetMsgCoroutine());
            }
        }

        /// <summary>
        /// Every Connect closes the old socket, builds a new one and binds its callbacks to this
        /// manager.
        /// </summary>
        private void InitNet()
        {
            // Stops the old timer first, so it cannot send heartbeats through the socket that is
            // about to be replaced.
            StopHeartBeat();
            if (tcpClient != null)
            {
                tcpClient.Close();
            }
            tcpClient = new ClientSocket();
            tcpClient.logCtrl = this.logCtrl;
            // These three callbacks feed the shared queue or the status field, so their effects
            // reach handlers only in a later Update.
            tcpClient.onConnect = HandleConnect;
            tcpClient.onData = HandlePacketData;
            tcpClient.onException = ExceptionHandler;
        }

        /// <summary>
        /// Sets the status to None before closing. ExceptionHandler acts only in ConnectSuccess, so
        /// it ignores exceptions reported while the status stays None. The key reset means
        /// encrypted traffic needs a new MT_CLIENTKEY.
        /// </summary>
        public void CloseNet()
        {
            netStatus = NetStatus.None;
            _pCrypto.KeyReset();
            StopHeartBeat();
            if (tcpClient != null)
            {
                tcpClient.Close();
            }
        }


        /// <summary>
        /// Drops every message still waiting for dispatch, including a pending connect result, so
        /// its onConnect callback would not run.
        /// </summary>
        public void ClearMsg()
        {
            lock (netMsgQueue)
            {
                netMsgQueue.Clear();
            }
        }

        /// <summary>
        /// Closes the socket and stops the timer thread so it does not keep firing after quit.
        /// </summary>
        private void OnApplicationQuit()
        {
            // 关闭socket
            if (tcpClient != null)
            {
                tcpClient.Close();
            }
            StopHeartBeat();
        }

        private void OnApplicationPause(bool pause)
        {
            isApplicationPause = pause;
        }


        /// <summary>
        /// Only a connected session turns an exception into a disconnect. CloseNet runs first, and
        /// the exception text is then queued as MT_NETEX, so Handle_Disconnect shows its dialog on
        /// the main thread.
        /// </summary>
        private void ExceptionHandler(Exception ex)
        {
            if (netStatus == NetStatus.ConnectSuccess)
            {
                CloseNet();
                // Encoded with Encoding.Default here and decoded with the same encoding in
                // Handle_Disconnect.
                byte[] _packetData = System.Text.Encoding.Default.GetBytes(ex.Message);
                HandlePacketData((int)InnerMsgDef.MT_NETEX, _packetData);
            }
        }

        /// <summary>
        /// The payload is the single byte built in HandleConnect, where 1 means success. The
        /// callback is cleared after it runs, so a later connect result is ignored unless Connect
        /// sets a new callback.
        /// </summary>
        private void Handle_ConnectResult(byte[] data)
        {
            if (null != onConnect)
            {
                bool success = data[0] == 1;
                this.onConnect(success);
                this.onConnect = null;
            }
        }

        IEnumerator IE_SelectTimer()
        {
            yield return new WaitUntil(MB_Singleton<SwitchCraftMgr>.Get().allOk);
        }

        /// <summary>
        /// Parses the JSON built by the static Log, Error and Warning helpers and prints it on the
        /// main thread with the matching Unity log level. A type outside the three known values
        /// prints nothing.
        /// </summary>
        private void Handle_NetLog(byte[] data)
        {
            NetLogMsg netLogMsg = SimpleJson.SimpleJson.DeserializeObject<NetLogMsg>(System.Text.Encoding.Default.GetString(data));
            if (netLogMsg.type == (int)NetLog.Type.Log)
            {
                Debug.Log(netLogMsg.msg);
            }
            else if (netLogMsg.type == (int)NetLog.Type.Error)
            {
                Debug.LogError(netLogMsg.msg);
            }
            else if (netLogMsg.type == (int)NetLog.Type.Warning)
            {
                Debug.LogWarning(netLogMsg.msg);
            }
        }

        /// <summary>
        /// Handles MT_NETEX, which comes either from a socket exception or from the heartbeat
        /// timeout. It starts the 30-second countdown shown on the dialog buttons, closes the
        /// network and asks the user to reconnect or go back to login.
        /// </summary>
        private void Handle_Disconnect(byte[] data)
        {
            string disconnectReason = System.Text.Encoding.Default.GetString(data);
            Debug.LogError("Handle_Disconnect : " + disconnectReason);

            // Update lowers this by one each second and refreshes the dialog until it reaches 0 or
            // StopReconnectCount clears it.
            curReconnectCount = maxReconnectTime;
            curReconnectDelta = 0;

            CloseNet();

            // If the current desk is of type TABLE_SNAILRACE, the asset updater is told it cannot
            // continue while the connection is down.
            NetObject desk = NetObjMgr.Instance.GetDesk();
            if (desk != null)
            {
                if (desk.GetInt("Type") == (int)FishGameDefine.TableType.TABLE_SNAILRACE)
                {
                    AssetsUpdater updater = AssetsUpdater.Instance();
                    if (updater != null)
                    {
                        updater.couldContinue = false;
                    }
                }
            }

            // The countdown value is passed as the dialog timeout. Choosing reconnect calls
            // onDisconnect, and the other choice goes back to login through the Lua bridge.
            AlertDialog.ShowQuestionTimeOut("您的网络不是很稳定，请选择？", "重连", "返回登录", select =>
            {
                if (select == true)
                {
                    if (onDisconnect != null)
                        onDisconnect();
                }
                else
                {
                    MB_Singleton<GlobalCSharpCallLua>.Get().GoBackLogin();
                }
            }, curReconnectCount);
        }

        /// <summary>
        /// Maps each server message type to its handler once, during Awake. Because RegInnerMsg
        /// keeps the first registration, these bindings are fixed for the component's lifetime.
        /// </summary>
        private void RegInnerMsgHandlers()
        {
            //绑定收到服务器Msg后，对应的回调
            RegInnerMsg((int)InnerMsgDef.MT_RESPONSE_IP, OnClientAddrRes);

            RegInnerMsg((int)InnerMsgDef.MT_CUSTOM, this.Handle_Custom);
            RegInnerMsg((int)InnerMsgDef.MT_RESPONSE, this.Handle_Response);

            RegInnerMsg((int)InnerMsgDef.MT_HEARTBEAT, Handle_HeartBeat);
            RegInnerMsg((int)InnerMsgDef.MT_NETEX, Handle_Disconnect);
            RegInnerMsg((int)InnerMsgDef.MT_CONNECT_RESULT, Handle_ConnectResult);
            RegInnerMsg((int)InnerMsgDef.MT_CLIENTKEY, Handle_ClientKey);
            RegInnerMsg((int)InnerMsgDef.MT_NETLOG, Handle_NetLog);

            RegInnerMsg((int)InnerMsgDef.MT_LOADOBJECT, OnLoadObj);
            RegInnerMsg((int)InnerMsgDef.MT_DELETEOBJECT, OnDeleteObj);
            RegInnerMsg((int)InnerMsgDef.MT_SYNCPROPERTY, OnSyncPro);

            RegInnerMsg((int)InnerMsgDef.MT_ADDVIEWPORT, OnAddViewport);
            RegInnerMsg((int)InnerMsgDef.MT_REMOVEVIEWPORT, OnRemoveViewport);
            RegInnerMsg((int)InnerMsgDef.MT_LOADVPITEM, OnLoadVpitem);
            RegInnerMsg((int)InnerMsgDef.MT_REMOVEVPITEM, OnRemoveVpitem);
            RegInnerMsg((int)InnerMsgDef.MT_SYNCVPITEMPRO, OnSyncVpitemPro);

            RegInnerMsg((int)InnerMsgDef.MT_REC_ADDROW, OnAddRow);
            RegInnerMsg((int)InnerMsgDef.MT_REC_DELROW, OnDelRow);
            RegInnerMsg((int)InnerMsgDef.MT_REC_SETVAL, OnSetRow);
            RegInnerMsg((int)InnerMsgDef.MT_REC_CLEARREC, OnClearRec);
            RegInnerMsg((int)InnerMsgDef.MT_REC_SETVALMORE, OnSetRowMore);
        }

        //游客绑定
        public void Bind()
        {
            Debug.LogError("-------------startBind----------");
            PanelProgressCircle.Get().Show();
            this.StartLogin(false, true);
        }

        /// <summary>
        /// Bind variant that passes a login type through StartLoginEx to the SDK.
        /// </summary>
        public void BindEx(int loginType)
        {
            this.StartLoginEx(loginType, false, true);
        }

        /// <summary>
        /// Fire-and-forget report: a failed POST is only logged, with the caller's flag, and
        /// nothing is retried.
        /// </summary>
        IEnumerator AsyncNotifyServer(WWWForm InForm, string InFlag)
        {
            WWW postResult = new WWW(MB_Singleton<App>.Get().NotifyServerUrl, InForm);
            yield return postResult;

            if (postResult.error != null)
            {
                Debug.Log("Notify Server Error: " + postResult.error +
                          "; Error flag: " + InFlag);
            }
        }
        /// <summary>
        /// Only type and desc go to the server. The flag appears only in the error log.
        /// </summary>
        public void PostNotifyToServer(string InType, string InDesc, string InFlag)
        {
            WWWForm form = new WWWForm();
            form.AddField("type", InType);
            form.AddField("desc", InDesc);
            StartCoroutine(AsyncNotifyServer(form, InFlag));
        }

        /// <summary>
        /// Picks the login path in order. First comes the SDK channel login when IsChannel and
        /// GAME_HAS_LOGIN are set and isquick is false. Next comes the channel quick login whenever
        /// GAME_HAS_LOGIN is set. Otherwise saved credentials lead to Login, and without them
        /// QuickLogin runs. For example, isquick true with GAME_HAS_LOGIN true always takes the
        /// channel quick path.
        /// </summary>
        public void StartLogin(bool isquick, bool isBind)
        {
            NotifyType notifyEvent;
            // Each t_* PlayerPrefs flag is set to 1 and never cleared in this class, so every
            // analytics step here reports at most once per device.
            if (PlayerPrefs.GetInt("t_StartLogin", 0) == 0)
            {
                GameAnalytics.GetInstance().Event("登录流程4-开始登陆流程");
                notifyEvent = NotifyType.APP_LOGIN_START;
                PostNotifyToServer(notifyEvent.ToString(), "登录流程4-开始登陆流程", "NetManager.StartLogin");
                PlayerPrefs.SetInt("t_StartLogin", 1);
            }
            IsBind = isBind;
            IsChannelQuickLoginA = false;
            // Bind mode keeps the live session open, while any other login drops the old socket
            // first.
            if (tcpClient != null && !IsBind)
            {
                tcpClient.Close();
            }
            //已经连入具体渠道并且已经登陆
            if (SDKManager.Instance().IsChannel && SDKManager.Instance().GAME_HAS_LOGIN && !isquick)
            {
                ChannelLogin();
                return;
            }
            else if (SDKManager.Instance().GAME_HAS_LOGIN)
            {
                IsChannelQuickLoginA = true;
                ChannelQuickLogin();
                return;
            }

            // Saved credentials: both must be non-empty for the password login, otherwise quick
            // login runs.
            string account = PlayerPrefs.GetString("fastAccount", "");
            string passwd = PlayerPrefs.GetString("fastPwd", "");
            //--登陆态有效，发起有密码登录
            if (!string.IsNullOrEmpty(account) && !string.IsNullOrEmpty(passwd))
            {
                Login(account, passwd);
            }
            //--登陆态失效，重新发起快速登录流程
            else
            {
                QuickLogin();
            }
        }
        /// <summary>
        /// Same routing as StartLogin, except the channel branch passes loginType to the SDK and
        /// uses its own one-time analytics flag.
        /// </summary>
        public void StartLoginEx(int loginType, bool isquick, bool isBind)
        {
            IsBind = isBind;
            IsChannelQuickLoginA = false;
            //"登录流程4-开始登陆流程"
            NotifyType notifyEvent;
            if (PlayerPrefs.GetInt("t_StartLoginEx", 0) == 0)
            {
                GameAnalytics.GetInstance().Event("登录流程4-开始登陆流程");
                notifyEvent = NotifyType.APP_LOGIN_START;
                PostNotifyToServer(notifyEvent.ToString(), "登录流程4-开始登陆流程", "NetManager.StartLoginEx");
                PlayerPrefs.SetInt("t_StartLoginEx", 1);
            }
            if (tcpClient != null && !IsBind)
            {
                tcpClient.Close();
            }
            //已经连入具体渠道并且已经登陆
            if (SDKManager.Instance().IsChannel && SDKManager.Instance().GAME_HAS_LOGIN && !isquick)
            {
                ChannelLoginEx(loginType);
                return;
            }
            else if (SDKManager.Instance().GAME_HAS_LOGIN)
            {
                IsChannelQuickLoginA = true;
                ChannelQuickLogin();
                return;
            }

            string account = PlayerPrefs.GetString("fastAccount", "");
            string passwd = PlayerPrefs.GetString("fastPwd", "");
            //--登陆态有效，发起有密码登录
            if (!string.IsNullOrEmpty(account) && !string.IsNullOrEmpty(passwd))
            {
                Login(account, passwd);
            }
            //--登陆态失效，重新发起快速登录流程
            else
            {
                QuickLogin();
            }
        }

        /// <summary>
        /// Serializes the credentials with SDK type, app version and device id, then posts them
        /// through IE_Login. Nothing is sent on the socket until that reply succeeds.
        /// </summary>
        public void Login(string account, string passwd)
        {
            NotifyType notifyEvent;
            if (PlayerPrefs.GetInt("t_Login", 0) == 0)
            {
                GameAnalytics.GetInstance().Event("登录流程5-账号密码登录");
                notifyEvent = NotifyType.APP_LOGIN_START;
                PostNotifyToServer(notifyEvent.ToString(), "登录流程5-账号密码登录", "NetManager.Login");
                PlayerPrefs.SetInt("t_Login", 1);
            }
            string postData = SimpleJson.SimpleJson.SerializeObject(new JsonObject
            {
                { "UN", account },
                { "PW",  passwd },
                { "sdkType", SDKManager.Instance().GAME_SDK_TYPE },
                { "version", UnityEngine.Application.version },
                { "deviceID", SDKManager.Instance().GetDeviceId() }
            });
            this.StartCoroutine(IE_Login(postData));
        }

        /// <summary>
        /// Every HTTP login form carries the current tick count, an empty sign field, the device id
        /// and the caller's JSON in "data".
        /// </summary>
        private WWWForm MakeWebForm(string args)
        {
            WWWForm wwwForm = new WWWForm();
            wwwForm.AddField("time", DateTime.Now.Ticks.ToString());
            //近期没有加密体现，考虑再加密也没意义
            wwwForm.AddField("sign", "");
            //deviceid字段
            wwwForm.AddField("deviceID", SDKManager.Instance().GetDeviceId());
            wwwForm.AddField("data", args);

            return wwwForm;
        }

        /// <summary>
        /// Runs after a login reply with result 0. int.Parse throws if "uid" is not numeric.
        /// NeedVerify is cleared because the new entry connection has no key yet. On success the
        /// outcome is recorded for Update, and a payload-less inner message 17 is sent.
        /// </summary>
        private void ConnectToServer(JsonObject json)
        {
            if (PlayerPrefs.GetInt("t_ConnectToServer", 0) == 0)
            {
                GameAnalytics.GetInstance().Event("登录流程10-连接Entry服务器");
                PostNotifyToServer(NotifyType.APP_LOGIN_START.ToString(), "登录流程10-连接Entry服务器", "NetManager.ConnectToServer");
                PlayerPrefs.SetInt("t_ConnectToServer", 1);
            }
            m_token = json["token"].ToString();
            m_uid = int.Parse(json["uid"].ToString());

            string ip = GetHostAddr(URLManager.Get().GetEntryAdd());
            int port = URLManager.Get().GetEntryPort();
            NetVerify.NeedVerify = false;
            Debug.Log("Connect entry addr = " + ip + " port = " + port);
            Connect(ip, port, res =>
            {
                if (res)
                {
                    // Recorded here and reported from Update on the next frame.
                    listPostNotify.Add(PostNotify.NOTIFY_CON_SUCCESS);
                    // 请求网关地址  
                    this.SendInnerMsg(17, null);
                }
                else
                {
                    listPostNotify.Add(PostNotify.NOTIFY_CON_FAILED);
                    PanelProgressCircle.Get().Hide();

                    ShowDialog("连接服务器失败");
                }
            });
        }

        /// <summary>
        /// Reports the result through cb as an int, where 0 means the check failed.
        /// </summary>
        public void TryToCheckProxy(string proxyId, System.Action<int> cb)
        {
            StartCoroutine(IE_CheckProxy(proxyId, cb));
        }

        /// <summary>
        /// Posts proxyId to the URL from SwitchCraftMgr config. An HTTP error or a non-zero "code"
        /// shows a dialog and passes 0. A code of 0 parses "msg" as the id; for example
        /// {"code":0,"msg":"42"} calls cb(42).
        /// </summary>
        IEnumerator IE_CheckProxy(string proxyId, System.Action<int> cb)
        {
            WWWForm wwwForm = new WWWForm();

            wwwForm.AddField("proxyId", proxyId);

            string url = MB_Singleton<SwitchCraftMgr>.Get().GetConfig("proxyBackUrl", "http://127.0.0.1:8080/client/check");

            WWW wwwRequest = new WWW(url, wwwForm);

            yield return wwwRequest;

            if (wwwRequest.error != null)
            {
                Debug.LogError("CheckProxy: www.error " + wwwRequest.error);
                PanelProgressCircle.Get().Hide();

                ShowDialog("非法的编号");
                cb(0);
            }
            else
            {
                if (null != cb)
                {

                    JsonObject json = (JsonObject)SimpleJson.SimpleJson.DeserializeObject(wwwRequest.text);

                    if (int.Parse(json["code"].ToString()) == 0)
                    {
                        int egId = int.Parse(json["msg"].ToString());
                        cb(egId);
                    }
                    else
                    {
                        ShowDialog(json["msg"].ToString());
                        cb(0);
                    }

                }

            }
        }

        /// <summary>
        /// Posts the form to the login URL plus "/login". Result 0 moves on to ConnectToServer. Any
        /// other result hides the progress circle and shows the prompt from GetLoginFailedPrompt.
        /// </summary>
        IEnumerator IE_Login(string args)
        {
            WWWForm wwwForm = MakeWebForm(args);

            string url = URLManager.Get().GetLoginUrl() + "/login";
            Debug.Log("login server:" + url);
            WWW wwwRequest = new WWW(url, wwwForm);

            yield return wwwRequest;

            if (wwwRequest.error != null)
            {
                Debug.LogError("Login: www.error " + wwwRequest.error);
                PanelProgressCircle.Get().Hide();

                ShowDialog("连接登录服务器失败");
            }
            else
            {
                Debug.Log("Login: response received");

                JsonObject json = (JsonObject)SimpleJson.SimpleJson.DeserializeObject(wwwRequest.text);
                int result = int.Parse(json["result"].ToString());

                if (result == 0)
                {
                    ConnectToServer(json);
                }
                else
                {
                    Debug.LogError("Login: Login failed " + result);
                    PanelProgressCircle.Get().Hide();

                    ShowDialog(GetLoginFailedPrompt(json));
                }
            }
        }

        /// <summary>
        /// The user name is 8 characters of the device id starting at index 1, plus "_" and the CDN
        /// URL. For example, "A12345678Z" gives "12345678_" followed by the URL. Substring throws
        /// if the device id is shorter than 9 characters.
        /// </summary>
        public void ChannelQuickLogin()
        {
            NotifyType notifyEvent;
            if (PlayerPrefs.GetInt("t_ChannelQuickLogin", 0) == 0)
            {
                GameAnalytics.GetInstance().Event("登录流程5-开始渠道快速登陆");
                notifyEvent = NotifyType.APP_LOGIN_START;
                PostNotifyToServer(notifyEvent.ToString(), "登录流程5-开始渠道快速登陆", "NetManager.ChannelQuickLogin");
                PlayerPrefs.SetInt("t_ChannelQuickLogin", 1);
            }
            string userName = AppData.DeviceId.Substring(1, 8) + "_" + SDKManager.Instance().GAME_CDN_URL;
            StartCoroutine(IE_ChannelQuickLogin(userName));
        }

        /// <summary>
        /// Result 0 continues to ConnectToServer. Result 1 falls back to a full non-quick login:
        /// for two specific GAME_SERVER_NAME values it goes through StartLoginEx with the reply's
        /// sdkKind, and otherwise through StartLogin. Any other result shows the mapped failure
        /// prompt.
        /// </summary>
        public IEnumerator IE_ChannelQuickLogin(string userName)
        {

            JsonObject json = new JsonObject();
            json["UN"] = userName;
            json["CH"] = SDKManager.Instance().GAME_SDK_TYPE;
            json["version"] = UnityEngine.Application.version;
            json["deviceID"] = SDKManager.Instance().GetDeviceId();

            string args = SimpleJson.SimpleJson.SerializeObject(json);
            WWWForm wwwForm = MakeWebForm(args);
            WWW wwwRequest = new WWW(URLManager.Get().GetLoginUrl() + "/quickLogin/channel.js", wwwForm);
            yield return wwwRequest;

            if (wwwRequest.error != null)
            {
                Debug.LogError("Login: www.error " + wwwRequest.error);
                PanelProgressCircle.Get().Hide();

                ShowDialog("连接登录服务器失败");
            }
            else
            {
                Debug.Log("Login: response received");

                JsonObject jsonRes = (JsonObject)SimpleJson.SimpleJson.DeserializeObject(wwwRequest.text);
                int result = int.Parse(jsonRes["result"].ToString());

                if (result == 0)
                {
                    ConnectToServer(jsonRes);
                }
                else if (result == 1)
                {
                    Debug.LogError("--------result == 1--------");
                    if (SDKManager.Instance().GAME_SERVER_NAME == "tencent"
						|| SDKManager.Instance().GAME_SERVER_NAME == "tencentQMCJ")
                    {
						Debug.LogError("sdkKind: " + int.Parse(jsonRes["sdkKind"].ToString()));
                        StartLoginEx(int.Parse(jsonRes["sdkKind"].ToString()), false, false);
                    }
                    else
                    {
                        StartLogin(false, false);
                    }
                }
                else
                {
                    Debug.LogError("Login: Login failed " + result);
                    PanelProgressCircle.Get().Hide();

                    ShowDialog(GetLoginFailedPrompt(jsonRes));
                }
            }
        }

        /// <summary>
        /// Builds the same device-based user name as ChannelQuickLogin and starts IE_QuickLogin.
        /// </summary>
        public void QuickLogin()
        {
            NotifyType notifyEvent;
            if (PlayerPrefs.GetInt("t_QuickLogin", 0) == 0)
            {
                GameAnalytics.GetInstance().Event("登录流程5-开始快速登陆");
                notifyEvent = NotifyType.APP_LOGIN_START;
                PostNotifyToServer(notifyEvent.ToString(), "登录流程5-开始快速登陆", "NetManager.QuickLogin");
                PlayerPrefs.SetInt("t_QuickLogin", 1);
            }
            string userName = AppData.DeviceId.Substring(1, 8) + "_" + SDKManager.Instance().GAME_CDN_URL;
            StartCoroutine(IE_QuickLogin(userName));
        }

        /// <summary>
        /// A two-step login. This reply returns a password in "data", which is then used for a
        /// normal Login. When "isNew" is 1, a REGISTER action is logged with the SDK first.
        /// </summary>
        public IEnumerator IE_QuickLogin(string userName)
        {
            string args = SimpleJson.SimpleJson.SerializeObject(new JsonObject
            {
                { "UN", userName },
                { "CH", SDKManager.Instance().GAME_SDK_TYPE },
                { "version", UnityEngine.Application.version }
            });
            WWWForm wwwForm = MakeWebForm(args);
            string url = URLManager.Get().GetLoginUrl() + "/quickLogin";
            Debug.Log(url);
            WWW wwwRequest = new WWW(url, wwwForm);
            yield return wwwRequest;
            if (wwwRequest.error == null)
            {

                JsonObject json = (JsonObject)SimpleJson.SimpleJson.DeserializeObject(wwwRequest.text);
                int result = int.Parse(json["result"].ToString());
                if (result == 0)
                {
                    string password = json["data"].ToString();
                    if (int.Parse(json["isNew"].ToString()) == 1)
                        SDKManager.Instance().logAction("REGISTER");
                    Login(userName, password);
                }
                else
                {
                    PanelProgressCircle.Get().Hide();
                    ShowDialog(GetLoginFailedPrompt(json));
                }

            }
            else
            {
                Debug.LogError("Login: www.error " + wwwRequest.error);
                PanelProgressCircle.Get().Hide();

                ShowDialog("连接登录服务器失败");
            }
        }

        /// <summary>
        /// Hands off to the SDK login, and only when GAME_HAS_LOGIN is set. Otherwise the call does
        /// nothing apart from the one-time analytics.
        /// </summary>
        public void ChannelLogin()
        {
            NotifyType notifyEvent;
            if (PlayerPrefs.GetInt("t_ChannelLogin", 0) == 0)
            {
                GameAnalytics.GetInstance().Event("登录流程5-开始渠道登陆");
                notifyEvent = NotifyType.APP_LOGIN_START;
                PostNotifyToServer(notifyEvent.ToString(), "登录流程5-开始渠道登陆", "NetManager.ChannelLogin");
                PlayerPrefs.SetInt("t_ChannelLogin", 1);
            }
            if (SDKManager.Instance().GAME_HAS_LOGIN)
            {
                SDKManager.Instance().Login();
            }
        }

        public void ChannelLoginEx(int loginType)
        {
            if (SDKManager.Instance().GAME_HAS_LOGIN)
            {
                SDKManager.Instance().LoginEx(loginType);
            }
        }

        //--渠道登陆结果
        public void ChannelLoginResult(string result)
        {
            NotifyType notifyEvent;
            if (PlayerPrefs.GetInt("t_ChannelLoginResult", 0) == 0)
            {
                GameAnalytics.GetInstance().Event("登录流程7-渠道登录结果：" + result);
                notifyEvent = NotifyType.APP_LOGIN_START;
                PostNotifyToServer(notifyEvent.ToString(), "登录流程7-渠道登录结果：" + result, "NetManager.ChannelLoginResult");
                PlayerPrefs.SetInt("t_ChannelLoginResult", 1);
            }
            JsonObject info = (JsonObject)SimpleJson.SimpleJson.DeserializeObject(result);
            int code = Utilss.GetInt(info, "code", -1);
            if (code != 0)
            {
                if (IsBind)
                {
                    PanelProgressCircle.Get().Hide();
                    MB_Singleton<GlobalCSharpCallLua>.Get().BindChannel("");
                }

                else if (code == 1254)
                {
                    MB_Singleton<GlobalCSharpCallLua>.Get().GoBackLogin();
                    PanelProgressCircle.Get().Hide();
                }
                else if (code == 2000 || code == 2001)
                {

                    MB_Singleton<LandPanel>.Get().CheckNextLogin(true, false);
                }
				else if (code == 1004 || code == 1005)
                {
                    MB_Singleton<LandPanel>.Get().CheckNextLogin(false, true);
                }
                else
                {
                    MB_Singleton<LandPanel>.Get().CheckNextLogin(false, false);
                }
                return;
            }
            // The SDK's "extraInfo" is passed through unchanged as checkInfo, next to device and
            // version fields.
            JsonObject json = new JsonObject()
            {
                { "deviceID", SDKManager.Instance().IMEI },
                { "version", SDKManager.Instance().VersionName },
                { "sdkVersion", SDKManager.Instance().SDK_VERSION },
                { "checkInfo", info["extraInfo"] }
            };

            JsonObject loginInfo = new JsonObject();
            loginInfo["userId"] = Utilss.GetString(info, "userId", "");
            loginInfo["appname"] = SDKManager.Instance().GAME_SERVER_ID;
            loginInfo["channelId"] = SDKManager.Instance().GAME_SDK_TYPE;
            loginInfo["version"] = UnityEngine.Application.version;
            json["loginInfo"] = loginInfo;

            string postData = SimpleJson.SimpleJson.SerializeObject(json);
            // In bind mode the finished JSON goes to the Lua side instead of the login server, and
            // no HTTP request is made.
            if (IsBind)
            {
                Debug.LogError("-----------------BindChannelLoginResult-------------------");
                PanelProgressCircle.Get().Hide();
                MB_Singleton<GlobalCSharpCallLua>.Get().BindChannel(postData);
                return;
            }

            // IE_ChannelLogin posts these UTF-8 bytes as a raw JSON body, not as a form.
            byte[] bytes = SuperUtils.GetUtf8Bytes(postData);
            StartCoroutine(IE_ChannelLogin(bytes));
        }

        /// <summary>
        /// Headers for the raw JSON body sent by IE_ChannelLogin.
        /// </summary>
        Dictionary<string, string> MakeWebHeader()
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("Content-Encoding", "UTF-8");
            dic.Add("Content-Type", "application/json");
            return dic;
        }

        /// <summary>
        /// Posts to the login URL plus the SDK's login path. A reply with result 0 continues to
        /// ConnectToServer; other results and HTTP errors hide the progress circle and show a
        /// dialog.
        /// </summary>
        IEnumerator IE_ChannelLogin(byte[] postData)
        {
            NotifyType notifyEvent;
            if (PlayerPrefs.GetInt("t_IE_ChannelLogin", 0) == 0)
            {
                GameAnalytics.GetInstance().Event("登录流程8-向登录服务器发起SDK登录验证");
                notifyEvent = NotifyType.APP_LOGIN_START;
                PostNotifyToServer(notifyEvent.ToString(), "登录流程8-向登录服务器发起SDK登录验证", "NetManager.IE_ChannelLogin");
                PlayerPrefs.SetInt("t_IE_ChannelLogin", 1);
            }
            Dictionary<string, string> headers = MakeWebHeader();

            string url = URLManager.Get().GetLoginUrl() + SDKManager.Instance().GAME_LOGIN_URL;
            Debug.LogError(url);

            WWW wwwRequest = new WWW(url, postData, headers);
            yield return wwwRequest;

            if (wwwRequest.error == null)
            {
                Debug.LogError("wwwRequest.text: response received");

                JsonObject json = (JsonObject)SimpleJson.SimpleJson.DeserializeObject(wwwRequest.text);

                // "extra" holds a JSON string, so it is deserialized a second time. The userId
                // check runs on that raw string before the parsed object is indexed.
                string extra = json["extra"].ToString();
                JsonObject extraJson = (JsonObject)SimpleJson.SimpleJson.DeserializeObject(extra);
                if (extra.Contains("userId"))
                {
                    SDKManager.Instance().ChannelUserId = extraJson["userId"].ToString();
                }

                if (PlayerPrefs.GetInt("t_IE_ChannelLoginRes", 0) == 0)
                {
                    GameAnalytics.GetInstance().Event("登录流程9-登录服务器登录结果");
                    notifyEvent = NotifyType.APP_LOGIN_START;
                    PostNotifyToServer(notifyEvent.ToString(), "登录流程9-登录服务器登录结果" + wwwRequest.text, "NetManager.IE_ChannelLogin");
                    PlayerPrefs.SetInt("t_IE_ChannelLoginRes", 1);
                }

                int code = int.Parse(json["result"].ToString());
                if (code == 0)
                {
                    ConnectToServer(json);
                }
                else
                {
                    PanelProgressCircle.Get().Hide();
                    ShowDialog(GetLoginFailedPrompt(json));
                }
            }
            else
            {
                if (PlayerPrefs.GetInt("t_IE_ChannelLoginRes", 0) == 0)
                {
                    GameAnalytics.GetInstance().Event("登录流程9-登录服务器登录出错");
                    notifyEvent = NotifyType.APP_LOGIN_START;
                    PostNotifyToServer(notifyEvent.ToString(), "登录流程9-登录服务器登录出错" + wwwRequest.error, "NetManager.IE_ChannelLogin");
                    PlayerPrefs.SetInt("t_IE_ChannelLoginRes", 1);
                }
                Debug.LogError("wwwRequest.error: " + wwwRequest.error);
                PanelProgressCircle.Get().Hide();

                ShowDialog("连接登录服务器失败");
            }
        }

        /// <summary>
        /// Stores the gate address from the AllocGate reply and connects to it as a fresh,
        /// non-reconnect login.
        /// </summary>
        private void OnClientAddrRes(byte[] data)
        {
            AllocGate res = AllocGate.Parser.ParseFrom(data);
            m_gateAddr = res.Addr;
            m_gatePort = res.Port;
            Debug.Log("Login: OnClientAddrRes " + m_gateAddr + ":" + m_gatePort);
            if (PlayerPrefs.GetInt("t_OnClientAddrRes", 0) == 0)
            {
                PostNotifyToServer(NotifyType.APP_LOGIN_START.ToString(), "登录流程11-获取地址 " + m_gateAddr + ":" + m_gatePort, "NetManager.OnClientAddrRes");
                PlayerPrefs.SetInt("t_OnClientAddrRes", 1);
            }
            ConnectGate();
        }

        /// <summary>
        /// NeedReconnect stays true from here until the gate connect result arrives. A success
        /// starts the heartbeat when autoHeartBeat is on. A failure during reconnect offers only a
        /// way back to login, while a failure during first login shows a plain dialog.
        /// </summary>
        private void ConnectGate(bool bReconnect = false)
        {
            reconnecting = bReconnect;
            if (PlayerPrefs.GetInt("t_ConnectGate", 0) == 0)
            {
                PostNotifyToServer(NotifyType.APP_LOGIN_START.ToString(), "登录流程12-连接Gate服务器", "NetManager.ConnectGate");
                PlayerPrefs.SetInt("t_ConnectGate", 1);
            }
            NetVerify.NeedVerify = false;
            NeedReconnect = true;
            Debug.Log("Connect gate addr = " + m_gateAddr + " port = " + m_gatePort);
            // Resets status, key and heartbeat before Connect replaces the entry socket with the
            // gate socket.
            CloseNet();
            Connect(m_gateAddr, m_gatePort, res =>
            {
                NeedReconnect = false;
                if (res)
                {
                    listPostNotify.Add(PostNotify.NOTIFY_CON_GATE_SUCCESS);
                    if (autoHeartBeat)
                        this.StartHeartBeat();
                    if (reconnecting)
                        MB_Singleton<GlobalCSharpCallLua>.Get().CloseUI("ReconnectPanel");
                }
                else
                {
                    listPostNotify.Add(PostNotify.NOTIFY_CON_GATE_FAILED);
                    Debug.LogError("Login: Connect gate failed ");
                    if (reconnecting)
                    {
                        MB_Singleton<GlobalCSharpCallLua>.Get().CloseUI("ReconnectPanel");

                        AlertDialog.ShowConfirm("连接服务器失败", () =>
                        {
                            MB_Singleton<GlobalCSharpCallLua>.Get().GoBackLogin();
                        });
                    }
                    else
                    {
                        PanelProgressCircle.Get().Hide();
                        ShowDialog("连接服务器失败");
                    }
                }
            });
        }

        /// <summary>
        /// Codes compared with the "result" field of login-server replies in GetLoginFailedPrompt,
        /// and with LoginRes.Code in OnLoginRes.
        /// </summary>
        public enum LoginAccountResult
        {
            LoginAccountResult_Success = 0,                 // - 登陆成功
            LoginAccountResult_Failed = 1,                  // - 登陆失败
            LoginAccountResult_Mismatch = 2,                // - 账号密码不匹配
            LoginAccountResult_NoAccount = 3,               // - 账号未注册
            LoginAccountResult_NotInWhiteList = 9,          // - 玩家不在白名单中
            LoginAccountResult_Maintenance = 10,            // - 服务器处于维护状态
            LoginAccountResult_deviceLimit = 100,           // - 设备限制
            LoginAccountResult_decodeError = -1,            // - 解密出错
            LoginAccountResult_tryAgain = -2,               // - 再尝试连接
            LoginAccountResult_wrongChannel = 4,            // - 请登录正确的渠道
        }

        //初始化秘钥
        private void Handle_ClientKey(byte[] data)
        {
            NetVerify.NeedVerify = true;
            bool initkey = _pCrypto.DecryptKey(data);
            if (!initkey)
            {
                if (PlayerPrefs.GetInt("t_Handle_ClientKey", 0) == 0)
                {
                    PostNotifyToServer(NotifyType.APP_LOGIN_START.ToString(), "登录流程13-解析秘钥失败", "NetManager.Handle_ClientKey");
                    PlayerPrefs.SetInt("t_Handle_ClientKey", 1);
                }
                Debug.LogError("Init verify failed.");
                return;
            }

            //发起登录，此时才正真进入游戏了
            if (PlayerPrefs.GetInt("t_Handle_ClientKey", 0) == 0)
            {
                PostNotifyToServer(NotifyType.APP_LOGIN_START.ToString(), "登录流程13-解析秘钥成功，游戏登录", "NetManager.Handle_ClientKey");
                PlayerPrefs.SetInt("t_Handle_ClientKey", 1);
            }
            if (reconnecting)
            {
                Login loginReconnect = new Login();
                loginReconnect.Uid = m_uid;
                loginReconnect.Id = m_uid;
                loginReconnect.Token = m_token;
                loginReconnect.DeviceId = SDKManager.Instance().GetDeviceId();
                loginReconnect.DeviceName = UnityEngine.SystemInfo.deviceName;
                loginReconnect.CliName = "WQFish";
                loginReconnect.CliVer = UnityEngine.Application.version;
                loginReconnect.MacAddr = "";
                loginReconnect.PhoneBrand = SDKManager.Instance().Manufacturer;
                loginReconnect.PhoneModel = SDKManager.Instance().Model;
                this.SendInnerMsg((int)InnerMsgDef.MT_RECONNECTGATE, loginReconnect.ToByteArray());
            }
            else
            {
                EnterGame();
                this.SendInnerMsg((int)InnerMsgDef.MT_HEARTBEAT, null);
            }
        }

        /// <summary>
        /// Does nothing when NetObjMgr already holds a main role. This keeps a second login from
        /// being sent in a session that already has a player object.
        /// </summary>
        public void EnterGame()
        {
            if (NetObjMgr.Instance.GetMainRole() != null)
            {
                //玩家已经登陆游戏
                Debug.LogError("已经登陆");
                return;
            }

            Login login = new Login();
            login.Uid = m_uid;
            login.Id = m_uid;
            login.Token = m_token;
            login.DeviceId = SDKManager.Instance().GetDeviceId();
            login.DeviceName = UnityEngine.SystemInfo.deviceName;
            login.CliName = "WQFish";
            login.CliVer = UnityEngine.Application.version;
            login.MacAddr = "";
            login.PhoneBrand = SDKManager.Instance().Manufacturer;
            login.PhoneModel = SDKManager.Instance().Model;
            login.TestPay = SDKManager.Instance().PayModule;
            Debug.Log("phoneBrand: " + login.PhoneBrand + ",phoneModel: " + login.PhoneModel);
            SendInnerMsg((int)InnerMsgDef.MT_LOGIN, login.ToByteArray());
        }


        /// <summary>
        /// On a success code, hides the progress circle and sets the analytics account to the
        /// returned uid.
        /// </summary>
        private void OnLoginRes(byte[] data)
        {
            LoginRes res = LoginRes.Parser.ParseFrom(data);
            if (res.Code == (int)LoginAccountResult.LoginAccountResult_Success)
            {
                PanelProgressCircle.Get().Hide();
                GameAnalytics.GetInstance().SetAccount(res.Uid.ToString());
            }
        }

        public delegate void RequestLoginV(string userName, string passWorld, System.Action<int> HintLoginFailCal);

        /// <summary>
        /// Forwards to the hook only when one is set. Without a hook, cal is never called.
        /// </summary>
        public void RequestLoginV2(string userName, string password, Action<int> cal)
        {
            if (this.requestLoginV2 != null)
            {
                this.requestLoginV2(userName, password, cal);
            }
        }

        public void RequestPhoneRegister(string userName, string password, Action<int> cal)
        {
            if (this.requestPhoneRegister != null)
            {
                this.requestPhoneRegister(userName, password, cal);
            }
        }

        /// <summary>
        /// 获取验证码 codeType 4 注册  0 绑定  1忘记密码
        /// </summary>
        /// <param name="phoneNumber"></param>
        /// <param name="accountNumber"></param>
        /// <param name="deviceUniqueIdentifier"></param>
        /// <param name="codeType"></param>
        public void GetSmsCode(string phoneNumber, string accountNumber, string deviceUniqueIdentifier, int codeType)
        {
            this.StartCoroutine(this.RequestSmsCode(phoneNumber, accountNumber, deviceUniqueIdentifier, codeType));

        }

        /// <summary>
        /// Unlike the login requests, this form carries only "data". Result 4 is read according to
        /// codeType: 4 means the phone is already registered, 0 means already bound, and any other
        /// value means the account has no phone bound.
        /// </summary>
        IEnumerator RequestSmsCode(string phoneNumber, string accountNumber, string deviceUniqueIdentifier, int codeType)
        {
            string args = SimpleJson.SimpleJson.SerializeObject(new JsonObject
            {
                { "phone",phoneNumber },
                { "codeType",codeType },
                { "username",  accountNumber },
                { "deviceID", deviceUniqueIdentifier },
                { "CH", SDKManager.Instance().GAME_SDK_TYPE }

            });

            WWWForm wwwForm = new WWWForm();
            wwwForm.AddField("data", args);

            WWW wwwRequest = new WWW(URLManager.Get().GetLoginUrl() + "/smsService", wwwForm);

            yield return wwwRequest;

            if (wwwRequest.error != null)
            {
                AlertDialog.ShowConfirm("请求验证码失败，请稍后重试");
            }
            else
            {
                JsonObject json = (JsonObject)SimpleJson.SimpleJson.DeserializeObject(wwwRequest.text);
                int result = int.Parse(json["result"].ToString());

                if (result == 0)
                {
                    AlertDialog.ShowConfirm("获取验证码成功");
                }
                else if (result == 3)
                {
                    AlertDialog.ShowConfirm("您当前的手机号已达绑定上限");
                }
                else if (result == 4)
                {
                    if (codeType == 4)
                    {
                        AlertDialog.ShowConfirm("该手机号已被注册");
                    }
                    else if (codeType == 0)
                    {
                        AlertDialog.ShowConfirm("该手机号已被绑定");
                    }
                    else
                    {
                        AlertDialog.ShowConfirm("该账号未绑定手机号");
                    }
                }
                else if (result == 5)
                {
                    AlertDialog.ShowConfirm("您注册账号数量已达到上限");
                }
                else if (result == 6)
                {
                    AlertDialog.ShowConfirm("该账号已被注册");
                }
                else
                {
                    AlertDialog.ShowConfirm("获取验证码失败");
                }
            }
        }

        /// <summary>
        /// Creates the object, then marks it as main role when its Uid matches the logged-in uid,
        /// or as desk when its type is NETOBJTYPE_DESK. The main role also triggers an SDK report,
        /// CREATE when IsNew is set and LOGIN otherwise.
        /// </summary>
        private void OnLoadObj(byte[] data)
        {
            LoadObject msg = LoadObject.Parser.ParseFrom(data);
            byte[] details = msg.Data.ToByteArray();
            NetObject netObj = NetObjMgr.Instance.AddNetObj((long)msg.ObjectId, details);

            Debug.Log("OnLoadObj, uid is " + netObj.GetInt("Uid") + ", ObjectId = " + msg.ObjectId + " ,object type = " + msg.Type);
            if (netObj.GetInt("Uid") == m_uid)
            {
                netObj.SetMain(true);
                NetObjMgr.Instance.SetMainRole((long)msg.ObjectId);

                if (NetObjMgr.Instance.GetMainRole().GetBool("IsNew"))
                {
                    SDKManager.Instance().Report(SDKReportType.CREATE);
                }
                else
                {
                    SDKManager.Instance().Report(SDKReportType.LOGIN);
                }
            }
            else
            {
                if (msg.Type == (int)InnerMsgDef.NETOBJTYPE_DESK)
                {
                    netObj.SetDesk(true);
                    NetObjMgr.Instance.SetDesk((long)msg.ObjectId);
                }
            }

            // These calls come after the main and desk flags are set, so add listeners can query
            // them. Firing the property and record change callbacks lets listeners read the
            // initial state.
            NetObjMgr.Instance.CallAddObj(netObj);
            netObj.Properties.CallChangedCallBack();
            foreach (string key in netObj.Records.Keys)
            {
                netObj.Records[key].CallChangedCallBack();
            }
        }

        /// <summary>
        /// Delete listeners run before removal, so they can still read the object. Removal is
        /// attempted even when the id is unknown.
        /// </summary>
        private void OnDeleteObj(byte[] data)
        {
            DeleteObject msg = DeleteObject.Parser.ParseFrom(data);
            NetObject netObj = NetObjMgr.Instance.GetNetObj((long)msg.ObjectId);
            if (null != netObj)
            {
                NetObjMgr.Instance.CallDelObj(netObj);
            }
            NetObjMgr.Instance.RemoveNetObj((long)msg.ObjectId);
        }

        /// <summary>
        /// Property updates for ids that are not present are dropped.
        /// </summary>
        private void OnSyncPro(byte[] data)
        {
            PropertySync res = PropertySync.Parser.ParseFrom(data);
            byte[] details = res.Data.ToByteArray();
            NetObject netObj = NetObjMgr.Instance.GetNetObj((long)res.ObjectId);
            if (null != netObj)
            {
                netObj.Sync(res.Count, details);
            }
        }

        //接受服务器通知，服务器要我们开始同步啦
        private void OnAddViewport(byte[] data)
        {
            AddViewport msg = AddViewport.Parser.ParseFrom(data);
            byte[] details = msg.Data.ToByteArray();
            NetObjMgr.Instance.AddViewPort(msg.Viewid, (long)msg.ObjectId, details);
        }

        private void OnRemoveViewport(byte[] data)
        {
            RemoveViewport msg = RemoveViewport.Parser.ParseFrom(data);
            NetObjMgr.Instance.RemoveViewPort(msg.Viewid);
        }

        /// <summary>
        /// Viewport item messages look up the viewport by id and act on the item at the given
        /// position.
        /// </summary>
        private void OnLoadVpitem(byte[] data)
        {
            LoadVpitem msg = LoadVpitem.Parser.ParseFrom(data);
            NetObjMgr.Instance.GetViewPort(msg.Viewid).AddItem(msg.Pos, msg.Data.ToByteArray());
        }

        private void OnRemoveVpitem(byte[] data)
        {
            RemoveVpitem msg = RemoveVpitem.Parser.ParseFrom(data);
            NetObjMgr.Instance.GetViewPort(msg.Viewid).RemoveItem(msg.Pos);
        }

        private void OnSyncVpitemPro(byte[] data)
        {
            SyncVpitemPro msg = SyncVpitemPro.Parser.ParseFrom(data);
            NetObjMgr.Instance.GetViewPort(msg.Viewid).GetItem(msg.Pos).Sync(msg.Count, msg.Data.ToByteArray());
        }

        /// <summary>
        /// Record messages share one pattern: a missing object or record ends the handler quietly.
        /// Otherwise the record is changed and its change callback fires once.
        /// </summary>
        private void OnAddRow(byte[] data)
        {
            RecAddRow msg = RecAddRow.Parser.ParseFrom(data);
            NetObject netObj = NetObjMgr.Instance.GetNetObj((long)msg.ObjectId);
            if (netObj == null)
            {
                Debug.Log("OnAddRow obj == null, ObjectId = " + msg.ObjectId);
                return;
            }

            Record rec = netObj.GetRecord(msg.Name);
            if (rec == null)
            {
                Debug.Log("OnAddRow rec == null");
                return;
            }

            rec.AddRow(msg.Row, msg.Data.ToByteArray());
            rec.CallChangedCallBack();
        }

        private void OnDelRow(byte[] data)
        {
            RecDelRow msg = RecDelRow.Parser.ParseFrom(data);
            NetObject netObj = NetObjMgr.Instance.GetNetObj((long)msg.ObjectId);
            if (null == netObj)
            {
                return;
            }

            Record rec = netObj.GetRecord(msg.Name);
            if (null == rec)
            {
                return;
            }

            rec.DelRow(msg.Row);
            rec.CallChangedCallBack();
        }

        private void OnSetRow(byte[] data)
        {
            RecSetVal msg = RecSetVal.Parser.ParseFrom(data);
            NetObject netObj = NetObjMgr.Instance.GetNetObj((long)msg.ObjectId);
            if (null == netObj)
            {
                return;
            }

            Record rec = netObj.GetRecord(msg.Name);
            if (null == rec)
            {
                return;
            }

            rec.SetVal(msg.Row, msg.Col, msg.Data.ToByteArray());
            rec.CallChangedCallBack();
        }

        /// <summary>
        /// Parsed with the RecSetVal message, using the row and data fields to set the whole row at
        /// once.
        /// </summary>
        private void OnSetRowMore(byte[] data)
        {
            RecSetVal msg = RecSetVal.Parser.ParseFrom(data);
            NetObject netObj = NetObjMgr.Instance.GetNetObj((long)msg.ObjectId);
            if (netObj == null)
            {
                Debug.Log("OnSetRowMore obj == null, ObjectId = " + msg.ObjectId);
                return;
            }

            Record rec = netObj.GetRecord(msg.Name);
            if (rec == null)
            {
                Debug.Log("OnSetRowMore rec == null");
                return;
            }

            rec.SetRowMore(msg.Row, msg.Data.ToByteArray());
            rec.CallChangedCallBack();
        }

        /// <summary>
        /// Only ObjectId and Name from the RecSetVal message are used here.
        /// </summary>
        private void OnClearRec(byte[] data)
        {
            RecSetVal msg = RecSetVal.Parser.ParseFrom(data);
            NetObject netObj = NetObjMgr.Instance.GetNetObj((long)msg.ObjectId);
            if (null == netObj)
            {
                return;
            }

            Record rec = netObj.GetRecord(msg.Name);
            if (null == rec)
            {
                return;
            }

            rec.ClearRecord();
            rec.CallChangedCallBack();
        }

        /// <summary>
        /// Returns null when the queue is empty, which ends the drain loop in Update.
        /// </summary>
        private NetMessage GetNetMessage(Queue<NetMessage> queue)
        {
            lock (queue)
            {
                if (queue.Count == 0)
                {
                    return null;
                }
                return queue.Dequeue();
            }
        }

        IEnumerator NetMsgCoroutine()
        {
            yield return null;
        }

        /// <summary>
        /// Stops the disconnect countdown, so Update stops updating the dialog buttons.
        /// </summary>
        public void StopReconnectCount()
        {
            curReconnectCount = 0;
            curReconnectDelta = 0;
        }

        /// <summary>
        /// Set by Init so the coroutine starts only once.
        /// </summary>
        Coroutine netMsgCoroutine = null;
        private System.Timers.Timer timer;
        // The main thread and the timer's own thread both start and stop the timer.
        private readonly object timerLock = new object();
        /// <summary>
        /// Time of the last heartbeat reply or tolerated timeout. SendHeartBeat measures overdue
        /// time from it.
        /// </summary>
        private DateTime lastTime;
        /// <summary>
        /// Milliseconds since lastTime, as measured at the latest timer tick.
        /// </summary>
        private int timeOut = 0;

        /// <summary>
        /// Each frame, Update reports recorded connect outcomes, advances the disconnect countdown,
        /// and then dispatches every queued network message.
        /// </summary>
        void Update()
        {
            // Entries are only added by connect callbacks, which run during the dispatch step
            // below. They are reported on the next frame, and nothing is added while this loop
            // enumerates.
            if (listPostNotify.Count > 0)
            {
                foreach (PostNotify item in listPostNotify)
                {
                    switch (item)
                    {
                        case PostNotify.NOTIFY_CON_SUCCESS:
                            if (PlayerPrefs.GetInt("t_NOTIFY_CON_SUCCESS", 0) == 0)
                            {
                                PostNotifyToServer(NotifyType.APP_LOGIN_START.ToString(), "登录流程10-连接Entry服务器成功", "NOTIFY_CON_SUCCESS");
                                PlayerPrefs.SetInt("t_NOTIFY_CON_SUCCESS", 1);
                            }
                            break;
                        case PostNotify.NOTIFY_CON_FAILED:
                            if (PlayerPrefs.GetInt("t_NOTIFY_CON_FAILED", 0) == 0)
                            {
                                PostNotifyToServer(NotifyType.APP_LOGIN_START.ToString(), "登录流程10-连接Entry服务器失败", "NOTIFY_CON_FAILED");
                                PlayerPrefs.SetInt("t_NOTIFY_CON_FAILED", 1);
                            }
                            break;
                        case PostNotify.NOTIFY_CON_GATE_SUCCESS:
                            if (PlayerPrefs.GetInt("t_NOTIFY_CON_GATE_SUCCESS", 0) == 0)
                            {
                                PostNotifyToServer(NotifyType.APP_LOGIN_START.ToString(), "登录流程12-连接Gate服务器成功", "NOTIFY_CON_GATE_SUCCESS");
                                PlayerPrefs.SetInt("t_NOTIFY_CON_GATE_SUCCESS", 1);
                            }
                            break;
                        case PostNotify.NOTIFY_CON_GATE_FAILED:
                            if (PlayerPrefs.GetInt("t_NOTIFY_CON_GATE_FAILED", 0) == 0)
                            {
                                PostNotifyToServer(NotifyType.APP_LOGIN_START.ToString(), "登录流程12-连接Gate服务器失败", "NOTIFY_CON_GATE_FAILED");
                                PlayerPrefs.SetInt("t_NOTIFY_CON_GATE_FAILED", 1);
                            }
                            break;
                    }
                }
                listPostNotify.Clear();
            }

            //重连计数更新
            if (curReconnectCount > 0)
            {
                curReconnectDelta += Time.deltaTime;
                if (curReconnectDelta > 1)
                {
                    curReconnectCount--;
                    curReconnectDelta = curReconnectDelta - 1;
                    AlertDialog.updateBtnInfo(false, curReconnectCount);
                }
            }

            NetMessage netMessage = null;
            // Runs until the queue is empty, so messages queued by handlers during this loop are
            // also dispatched in the same frame.
            while ((netMessage = GetNetMessage(netMsgQueue)) != null)
            {
                DispatchNetMessage(netMessage);
            }
        }

        /// <summary>
        /// A message id with no registered handler is only logged.
        /// </summary>
        private void DispatchNetMessage(NetMessage netMessage)
        {
            Action<byte[]> action;
            if (netMsgHandlerDic.TryGetValue(netMessage.msgid, out action))
            {
                action(netMessage.data);
            }
            else
            {
                Debug.LogError(string.Format("dispatch> unknown msgid:{0}", netMessage.msgid));
                netMsgHandlerDic.Remove(netMessage.msgid);
            }
        }

        //处理packet数据（协议类型先缓存）
        private void HandlePacketData(int msgid, byte[] data)
        {
            lock (netMsgQueue)
            {
                var netMessage = new NetMessage(msgid, data);
                netMsgQueue.Enqueue(netMessage);
            }
        }

        /// <summary>
        /// The status changes at once on the calling thread. The callback waits for the queued
        /// MT_CONNECT_RESULT, whose single byte 1 or 0 Handle_ConnectResult reads.
        /// </summary>
        private void HandleConnect(bool value)
        {
            netStatus = value ? NetStatus.ConnectSuccess : NetStatus.DisConnect;
            byte[] byte_bool = new byte[] { value ? (byte)1 : (byte)0 };
            this.HandlePacketData((int)InnerMsgDef.MT_CONNECT_RESULT, byte_bool);
        }

        /// <summary>
        /// Unwraps the custom envelope and calls the app handler for its inner id. An unknown id is
        /// dropped, and a null handler is removed when its first message arrives.
        /// </summary>
        private void Handle_Custom(byte[] data)
        {
            CustomMsg msg = CustomMsg.Parser.ParseFrom(data);
            int msgid = msg.Msgid;
            if (customMsgHandlerDic.ContainsKey(msgid))
            {
                if (customMsgHandlerDic[msgid] == null)
                {
                    customMsgHandlerDic.Remove(msgid);
                }
                else
                {
                    customMsgHandlerDic[msgid](msg.Data.ToByteArray());
                }
            }
        }

        /// <summary>
        /// The callback runs before its entry is removed. If it throws, the entry stays; replies
        /// with unknown ids are ignored.
        /// </summary>
        private void Handle_Response(byte[] data)
        {
            ResponseMsg msg = ResponseMsg.Parser.ParseFrom(data);
            int reqid = msg.Reqid;
            if (requestMsgHanlderMap.ContainsKey(reqid))
            {
                requestMsgHanlderMap[reqid](msg.Data.ToByteArray());
                requestMsgHanlderMap.Remove(reqid);
            }
        }

        /// <summary>
        /// The payload is a UTF-8 number for Util.ParseDateTime. An empty or non-numeric payload
        /// skips the time update, but the heartbeat is still reset. For example, going from a last
        /// time of 23:59:58 to 00:00:01 sends "Refresh24Time" to the Lua side.
        /// </summary>
        private void Handle_HeartBeat(byte[] data)
        {
            string heartBeat = System.Text.Encoding.UTF8.GetString(data);
            long tmptime = 0;
            if (!String.IsNullOrEmpty(heartBeat) && long.TryParse(heartBeat, out tmptime))
            {
                DateTime newtime = Util.ParseDateTime(tmptime);
                if (LastServeTime.Hour == 23 && newtime.Hour == 0)
                {
                    MB_Singleton<GlobalCSharpCallLua>.Get().CSharpMessageSend("Refresh24Time");
                }
                LastServeTime = newtime;
                SLTime = Util.DateDiff(newtime, System.DateTime.Now);
            }

            ResetHeartBeat();
        }

        /// <summary>
        /// StopHeartBeat takes the same lock again, which C# lock allows on one thread. The new
        /// timer fires every interval on a thread-pool thread. Counters restart at 0, so no earlier
        /// timeouts carry over.
        /// </summary>
        private void StartHeartBeat(string args = null)
        {
            lock (timerLock)
            {
                if (timer != null)
                {
                    StopHeartBeat();
                }
                lastTime = DateTime.Now;
                timer = new System.Timers.Timer();
                timer.Interval = heartBeatInterval;
                timer.Elapsed += new System.Timers.ElapsedEventHandler(SendHeartBeat);
                timer.Start();
                timeOut = 0;
                heartBeatTimeOutCount = 0;
            }
        }

        DateTime sendHeartBeatTime = DateTime.Now;

        /// <summary>
        /// Runs on the timer thread each interval. If more than heartBeatInterval has passed since
        /// lastTime, HeartBeatTimeOut decides whether to keep pinging. For example, with no reply
        /// since the last reset, a tick 6000 ms later is overdue.
        /// </summary>
        private void SendHeartBeat(object source, System.Timers.ElapsedEventArgs e)
        {
            TimeSpan timeSpan = DateTime.Now - lastTime;
            timeOut = (int)timeSpan.TotalMilliseconds;

            sendHeartBeatTime = DateTime.Now;
            bool haveHeartBeat = true;
            if (timeOut > heartBeatInterval)
            {
                haveHeartBeat = HeartBeatTimeOut();
            }
            if (haveHeartBeat)
            {
                this.SendInnerMsg((int)InnerMsgDef.MT_HEARTBEAT, null);
            }
        }

        /// <summary>
        /// Moves lastTime forward on every reply. The timeout count is cleared only when the reply
        /// came within half an interval of the last send; for example, 1000 ms after the send
        /// clears it, but 2000 ms leaves it unchanged.
        /// </summary>
        void ResetHeartBeat()
        {
            DateTime time = DateTime.Now;
            TimeSpan span = DateTime.Now - sendHeartBeatTime;

            //距sendHeartBeatTime不到半个心跳间隔就收到心跳返回 代表该网络状况良好
            if (span.TotalMilliseconds < heartBeatInterval / 2)
            {
                heartBeatTimeOutCount = 0;
            }
            timeOut = 0;
            lastTime = time;
        }


        /// <summary>
        /// While the SDK activity is open, an overdue tick counts as a reply. Otherwise each of the
        /// first three overdue ticks is tolerated and resets lastTime. The fourth queues MT_NETEX
        /// "HeartBeatTimeOut", stops the timer and suppresses the ping.
        /// </summary>
        bool HeartBeatTimeOut()
        {
            if (SDKManager.Instance().isInSDKActivity)
            {
                ResetHeartBeat();
                return true;
            }
            if (heartBeatTimeOutCount < 3)
            {
                lastTime = DateTime.Now;
                heartBeatTimeOutCount++;
                return true;
            }
            byte[] _packetData = System.Text.Encoding.Default.GetBytes("HeartBeatTimeOut");
            HandlePacketData((int)InnerMsgDef.MT_NETEX, _packetData);
            StopHeartBeat();
            return false;
        }

        /// <summary>
        /// Does nothing when no timer exists, so CloseNet and InitNet can call it freely.
        /// </summary>
        public void StopHeartBeat(string args = null)
        {
            lock (timerLock)
            {
                if (timer != null)
                {
                    timer.Stop();
                    timer.Dispose();
                    timer = null;
                }
            }
        }

        /// <summary>
        /// An empty prompt is neither logged nor shown.
        /// </summary>
        void ShowDialog(string prompt)
        {
            if (!string.IsNullOrEmpty(prompt))
            {
                Debug.LogError(prompt);
                AlertDialog.ShowConfirm(prompt);
            }
        }

        /// <summary>
        /// Maps a failed login result to a user prompt. For result 10 the server's "mainInfo" text
        /// is used when it is non-empty. Any result not listed, including 0, falls to the generic
        /// failure text.
        /// </summary>
        string GetLoginFailedPrompt(JsonObject json)
        {
            int result = int.Parse(json["result"].ToString());
            string lblContent = "";
            switch (result)
            {
                case (int)LoginAccountResult.LoginAccountResult_Failed:
                    lblContent = "登陆失败";
                    break;
                case (int)LoginAccountResult.LoginAccountResult_Mismatch:
                    lblContent = "账号密码不匹配";
                    break;
                case (int)LoginAccountResult.LoginAccountResult_NoAccount:
                    lblContent = "账号未注册";
                    break;
                case (int)LoginAccountResult.LoginAccountResult_NotInWhiteList:
                    lblContent = "玩家不在白名单中，拒绝登陆";
                    break;
                case (int)LoginAccountResult.LoginAccountResult_Maintenance:
                    lblContent = (Utilss.GetString(json, "mainInfo", "").Equals("")) ? "服务器处于维护状态" : json["mainInfo"].ToString();
                    break;
                case (int)LoginAccountResult.LoginAccountResult_deviceLimit:
                    lblContent = "设备限制";
                    break;
                case (int)LoginAccountResult.LoginAccountResult_decodeError:
                    lblContent = "数据解密错误";
                    break;
                case (int)LoginAccountResult.LoginAccountResult_tryAgain:
                    lblContent = "再尝试连接";
                    break;
                case (int)LoginAccountResult.LoginAccountResult_wrongChannel:
                    lblContent = "请登录正确的渠道";
                    break;
                default:
                    lblContent = "连接登录服务器失败";
                    break;
            }

            return lblContent;
        }

        // 请求服务器时间  
        public void RequestServerTime(System.Action<long> callback)
        {
            this.Request((int)InnerMsgDef.MSG_SERVERTIME, null, (byte[] data) =>
            {
                ServerTime res = ServerTime.Parser.ParseFrom(data);
                if (callback != null)
                {
                    callback(res.Time);
                }
            });
        }

        /// <summary>
        /// Serializes the protobuf into a MemoryStream. Flush is needed so the stream's buffered
        /// bytes are written before ToArray, and SendMsg then wraps the bytes in a custom envelope.
        /// </summary>
        public void FishSkillInitToS(int type, JsonObject jo)
        {

            FishSkillInitData cmd = new FishSkillInitData();
            cmd.Type = type;
            cmd.JsonData = jo.ToString();

            MemoryStream ms = new MemoryStream();
            CodedOutputStream o_stream = new CodedOutputStream(ms);
            cmd.WriteTo(o_stream);
            o_stream.Flush();
            byte[] bytes = ms.ToArray();

            SendMsg((int)MSGhead.SkillInit, bytes);
        }

        /// <summary>
        /// Copies the ids into the repeated FishIndex field in list order, then sends them the same
        /// way as FishSkillInitToS.
        /// </summary>
        public void FishSkillCommitToS(int type, List<int> fishsId)
        {
            FishSkillCommitData cmd = new FishSkillCommitData();
            cmd.Type = type;
            for (int i = 0; i < fishsId.Count; i++)
                cmd.FishIndex.Add(fishsId[i]);

            MemoryStream ms = new MemoryStream();
            CodedOutputStream o_stream = new CodedOutputStream(ms);
            cmd.WriteTo(o_stream);
            o_stream.Flush();
            byte[] bytes = ms.ToArray();

            SendMsg((int)MSGhead.SkillCommit, bytes);
        }

        /// <summary>
        /// Opens ReconnectPanel through the Lua bridge with time 0 and isSelfHide false, so it
        /// stays open until a later call with isShow false closes it by name.
        /// </summary>
        public void ShowTip(bool isShow, string content = "")
        {
            if (isShow)
            {
                JsonObject jo = new JsonObject();
                jo["uiName"] = "ReconnectPanel";
                jo["content"] = content;
                jo["time"] = 0;
                jo["isSelfHide"] = false;
                MB_Singleton<GlobalCSharpCallLua>.Get().CLOpenUIAsyncOfS(jo.ToString());
            }
            else
            {
                MB_Singleton<GlobalCSharpCallLua>.Get().CloseUI("ReconnectPanel");
            }
        }

        public enum S2CMsgDef
        {
            S2C_OUT_FISH = 0,
            S2C_FISH_DEAD = 1,
            S2C_SYNC_FIRE = 3,
            S2C_FORMATION = 4,
        }

        /// <summary>
        /// Reads the singleton's _instance directly, so it must not be called before Awake. The
        /// message is routed through the queue and printed by Handle_NetLog on the main thread.
        /// type is left at its NetLogMsg default.
        /// </summary>
        public static void Log(string msg)
        {
            string data = SimpleJson.SimpleJson.SerializeObject(new NetLogMsg
            {
                msg = msg
            });
            byte[] _packetData = System.Text.Encoding.Default.GetBytes(data);
            MB_Singleton<NetManager>._instance.HandlePacketData((int)InnerMsgDef.MT_NETLOG, _packetData);
        }

        /// <summary>
        /// Same route as Log, with the Error type set so Handle_NetLog uses Debug.LogError.
        /// </summary>
        public static void Error(string msg)
        {
            string data = SimpleJson.SimpleJson.SerializeObject(new NetLogMsg
            {
                type = (int)NetLog.Type.Error,
                msg = msg
            });
            byte[] _packetData = System.Text.Encoding.Default.GetBytes(data);
            MB_Singleton<NetManager>._instance.HandlePacketData((int)InnerMsgDef.MT_NETLOG, _packetData);
        }

        /// <summary>
        /// Same route as Log, with the Warning type set so Handle_NetLog uses Debug.LogWarning.
        /// </summary>
        public static void Warning(string msg)
        {
            string data = SimpleJson.SimpleJson.SerializeObject(new NetLogMsg
            {
                type = (int)NetLog.Type.Warning,
                msg = msg
            });
            byte[] _packetData = System.Text.Encoding.Default.GetBytes(data);
            MB_Singleton<NetManager>._instance.HandlePacketData((int)InnerMsgDef.MT_NETLOG, _packetData);
        }
    }

}
