/*
 * Drives the client's NetManager and ClientSocket against a GameServer.Server run in this process,
 * covering login paths, SMS codes, custom messages, heartbeats and disconnects, object and record
 * mirroring, and raw frame decoding. The constructor rebuilds the start scene without starting it,
 * points App's URLs at the server's HTTP port and waits until the CDN data has loaded and a
 * channel is chosen. Tests then steer the server through Admin commands and its Silent,
 * Maintenance and ClockOffsetMs fields. Until pumps EngineLoop while polling, so every wait also
 * advances the client. The static server is started once and shared by all tests; the constructor
 * puts its switches back to defaults.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using GameServer;
using NorvaBex.GameClient;
using NorvaBex.GameClient.Network;
using NorvaBex.Player;
using PlatformSDK;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace NorvaBex.Tests
{
    // The network jobs of NetManager against the in-process server stand-in.
    [Collection("Engine")]
    public class NetTests : IDisposable
    {
        /// <summary>
        /// Created on first use with every port set to 0, so the OS picks free ports; tests read
        /// them back from HttpPort and EntryPort.
        /// </summary>
        static Server server;
        readonly List<string> log = new List<string>();
        readonly NetManager net;
        readonly GameObject root;

        public NetTests()
        {
            // Each test starts from a reset loop running in real time, a fresh persistent folder
            // and an empty object manager, so a role or item left over from an earlier test cannot
            // satisfy an Until.
            EngineLoop.Reset();
            EngineLoop.RealTime = true;
            Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "norvabex-net-" + Guid.NewGuid().ToString("N"));
            NetObjMgr.Instance.Reset();
            if (server == null)
            {
                server = new Server(new ServerOptions { HttpPort = 0, EntryPort = 0, GatePort = 0, WwwRoot = GameServer.Program.DefaultWww() });
                server.Start();
            }
            server.Silent = false;
            server.Maintenance = null;
            server.ClockOffsetMs = 0;
            // Straight to the stand-in's 127.0.0.1 addresses, whatever proxy an earlier test set.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(UnityEngine.Networking.UnityWebRequest).TypeHandle);
            WebRequest.DefaultWebProxy = null;
            // Messages may be logged from socket threads, so adds and the reads in Logged both
            // take the list's lock.
            Application.logMessageReceived += (text, stack, type) => { lock (log) log.Add(text); };
            // The start scene's objects without running the start-up: only the network jobs.
            root = StartSceneSetup.Build(PublishEnv.LAN, AssetSourceType.EditorAssets);
            root.SetActive(false);
            // The start's own set-up of the alert dialog (StartScene.Init hides it).
            root.GetComponent<StartScene>().Init();
            App app = root.GetComponent<App>();
            // The App from this scene becomes the singleton, replacing any instance from an
            // earlier test, so the URLs set next are the ones NetManager reads.
            MB_Singleton<App>.SetInstance(app, true);
            app.resUrl = "http://127.0.0.1:" + server.HttpPort + "/download/";
            app.NotifyServerUrl = "http://127.0.0.1:" + server.HttpPort + "/statistics/operation";
            net = NetManager.Get();
            // Login needs a ChannelName, which is only known once the CDN list has arrived.
            JsonLoaded();
        }

        public void Dispose()
        {
            net.CloseNet();
        }

        /// <summary>
        /// Waits until CDNMgr reports allOk, then asks URLManager for the CDN data and takes the
        /// first channel key of the returned object as the channel for the rest of the test.
        /// </summary>
        void JsonLoaded()
        {
            CDNMgr.Get().Init();
            Until(CDNMgr.Get().allOk);
            SimpleJson.JsonObject list = null;
            URLManager.Get().LoadCDNData(d => list = d);
            Until(() => list != null);
            URLManager.Get().ChannelName = list.Keys.First();
        }

        /// <summary>
        /// Polls done, running one engine frame and sleeping 5 ms between checks. The assertion
        /// fails the test once the limit passes (10 s unless given), so a callback that never comes
        /// cannot hang the run.
        /// </summary>
        static void Until(Func<bool> done, double seconds = 10)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (!done())
            {
                Assert.True(sw.Elapsed.TotalSeconds < seconds, "timed out");
                EngineLoop.Tick();
                Thread.Sleep(5);
            }
        }

        bool Logged(string part)
        {
            lock (log)
            {
                return log.Any(l => l.Contains(part));
            }
        }

        const string DialogPath = "CanvasTopRoot/TopUIRoot/AlertRoot/AlertDialog/Bg/";

        // The shown dialog's text; null while it is hidden.
        static string Dialog()
        {
            // GameObject.Find skips inactive objects, which is what makes a hidden dialog read as
            // null.
            GameObject info = GameObject.Find(DialogPath + "InfoText");
            return info == null ? null : info.GetComponent<Text>().text;
        }

        /// <summary>
        /// Creates or updates the account on the server, stores it as the quick-login credentials
        /// in PlayerPrefs and starts the login. Returns once the main role object has arrived.
        /// </summary>
        NetObject LoginAs(string name, string pwd)
        {
            server.Admin("account", new Dictionary<string, string> { { "name", name }, { "pwd", pwd } });
            PlayerPrefs.SetString("fastAccount", name);
            PlayerPrefs.SetString("fastPwd", pwd);
            net.StartLogin(false, false);
            Until(() => NetObjMgr.Instance.GetMainRole() != null);
            return NetObjMgr.Instance.GetMainRole();
        }

        [Fact]
        public void AccountLoginReachesTheGateAndLoadsTheRole()
        {
            // The role's Uid must be the one the server assigned to the account.
            NetObject role = LoginAs("acc1", "pw1");
            Assert.Equal(server.Accounts.Find("acc1").Uid, role.GetInt("Uid"));
            Until(() => NetObjMgr.Instance.GetDesk() != null);
            // A first login with a new role reports a CREATE event to the channel SDK; the second
            // login below must report LOGIN instead.
            Assert.Contains(ChannelSDK.Events, e => e.StartsWith("CREATE|"));
            Until(() => net.LastServeTime != default(DateTime));
            // Each login step is posted to the operation statistics.
            Until(() => { lock (server.Notifications) return server.Notifications.Contains(NotifyType.APP_LOGIN_START.ToString()); });
            // The same role again is no longer new.
            NetObjMgr.Instance.Reset();
            LoginAs("acc1", "pw1");
            Assert.Contains(ChannelSDK.Events, e => e.StartsWith("LOGIN|"));
        }

        [Fact]
        public void AccountLoginFailuresShowTheirDialogs()
        {
            // Each failure is awaited through its dialog text, so every step must show its own
            // message before the next login starts.
            server.Admin("account", new Dictionary<string, string> { { "name", "acc2" }, { "pwd", "right" } });
            net.Login("acc2", "wrong");
            Until(() => Dialog() == "账号密码不匹配");
            // Maintenance: the server's text, else the default one.
            server.Admin("maintenance", new Dictionary<string, string> { { "on", "1" }, { "text", "维护到十点" } });
            net.Login("acc2", "right");
            Until(() => Dialog() == "维护到十点");
            server.Admin("maintenance", new Dictionary<string, string> { { "on", "1" } });
            net.Login("acc2", "right");
            Until(() => Dialog() == "服务器处于维护状态");
            // The private cdnData is the parsed CDN list; editing its entry for the current
            // channel changes where the next Login connects.
            Dictionary<string, object> entry = (Dictionary<string, object>)typeof(URLManager).GetField("cdnData", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(URLManager.Get());
            // The port is taken and freed at once, so nothing listens on it afterwards.
            TcpListener closed = new TcpListener(IPAddress.Loopback, 0);
            closed.Start();
            int port = ((IPEndPoint)closed.LocalEndpoint).Port;
            closed.Stop();
            // An entry host that does not resolve fails the connection.
            server.Admin("maintenance", new Dictionary<string, string> { { "on", "0" } });
            ((Dictionary<string, object>)entry[URLManager.Get().ChannelName])["entryAddr"] = "no-such-host.invalid";
            ((Dictionary<string, object>)entry[URLManager.Get().ChannelName])["entryPort"] = port;
            // With the entry host unresolvable, the first failure is the entry connection.
            net.Login("acc2", "right");
            Until(() => Dialog() == "连接服务器失败");
            ((Dictionary<string, object>)entry[URLManager.Get().ChannelName])["loginUrl"] = "http://127.0.0.1:" + port;
            net.Login("acc2", "right");
            Until(() => Dialog() == "连接登录服务器失败");
        }

        [Fact]
        public void QuickLoginCreatesTheDeviceAccountAndLogsIn()
        {
            // No fastAccount is stored in this test's fresh prefs, so StartLogin registers an
            // account for the device first.
            net.StartLogin(false, false);
            Until(() => NetObjMgr.Instance.GetMainRole() != null);
            Assert.Contains(ChannelSDK.Events, e => e.StartsWith("REGISTER|"));
            // The expected account name is 8 characters of DeviceId starting from index 1, an
            // underscore, then the SDK's GAME_CDN_URL.
            string name = AppData.DeviceId.Substring(1, 8) + "_" + SDKManager.Instance().GAME_CDN_URL;
            Assert.Equal(server.Accounts.Find(name).Uid, NetObjMgr.Instance.GetMainRole().GetInt("Uid"));
        }

        [Fact]
        public void ChannelLoginGoesThroughTheSdkAndItsFailureCodesTakeTheirBranches()
        {
            // These SDK meta values send StartLogin through the channel SDK, whose user ids begin
            // with "ch".
            ChannelSDK.Meta["IsChannel"] = "true";
            ChannelSDK.Meta["GAME_HAS_LOGIN"] = "true";
            net.StartLogin(false, false);
            Until(() => NetObjMgr.Instance.GetMainRole() != null);
            Assert.StartsWith("ch", SDKManager.Instance().ChannelUserId);

            // Each LoginResult is fed directly and checked at once, so each code's branch must act
            // synchronously. 2000 shows no dialog, 1004 shows the expired-login text, 1254 logs
            // GoBackLogin, and code 0 with IsBind set logs BindChannel.
            SDKManager.Instance().LoginResult("{\"code\":2000}");
            Assert.Null(Dialog());
            SDKManager.Instance().LoginResult("{\"code\":1004}");
            Assert.Equal("登录已过期，请重新登录。", Dialog());
            SDKManager.Instance().LoginResult("{\"code\":1254}");
            Assert.True(Logged("GoBackLogin"));
            net.IsBind = true;
            SDKManager.Instance().LoginResult("{\"code\":0,\"userId\":\"u1\",\"extraInfo\":{}}");
            Assert.True(Logged("BindChannel"));
        }

        [Fact]
        public void SmsCodeResultsShowTheirDialogs()
        {
            // A new phone number gets the success text. The second number is first bound to an
            // existing account, so the server refuses it with the already-registered text.
            net.GetSmsCode("13800000000", "sms1", "dev", 4);
            Until(() => Dialog() == "获取验证码成功");
            server.Admin("account", new Dictionary<string, string> { { "name", "sms2" }, { "pwd", "p" } });
            server.Admin("phone", new Dictionary<string, string> { { "phone", "13900000000" }, { "account", "sms2" } });
            net.GetSmsCode("13900000000", "sms3", "dev", 4);
            Until(() => Dialog() == "该手机号已被注册");
        }

        [Fact]
        public void CustomMessagesRequestsAndServerTimeAfterLogin()
        {
            int uid = LoginAs("msg1", "p").GetInt("Uid");
            string got = null;
            // The handler is registered before the server pushes message 300, otherwise "pong"
            // would arrive with nobody to take it.
            net.RegMsg(300, data => got = Encoding.UTF8.GetString(data));
            net.SendMsg(301, Encoding.UTF8.GetBytes("ping"));
            server.Admin("custom", new Dictionary<string, string> { { "uid", uid.ToString() }, { "msgid", "300" }, { "text", "pong" } });
            Until(() => got == "pong");
            // The message sent from the client must reach the server tagged with the logged-in
            // uid.
            Until(() => server.Received.Any(m => m.InnerId == 301 && m.Uid == uid));
            net.UnRegMsg(300);
            long time = 0;
            net.RequestServerTime(t => time = t);
            Until(() => time != 0);
            // The answer must be within the last minute of the server's clock in milliseconds.
            Assert.InRange(time, server.NowMs - 60000, server.NowMs);
        }

        [Fact]
        public void SilentServerLeadsToTheDisconnectDialogAndReconnect()
        {
            // Set through reflection before login so the session starts with heartbeats every 300.
            typeof(NetManager).GetField("heartBeatInterval", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(net, 300);
            LoginAs("hb1", "p");
            // Server midnight (UTC+8) between two heartbeats reaches Lua as Refresh24Time.
            long midnight = (long)(new DateTime(2026, 1, 1, 16, 0, 0, DateTimeKind.Utc) - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;
            server.Admin("clock", new Dictionary<string, string> { { "at", (midnight - 700).ToString() } });
            Until(() => Logged("CSharpMessageSend"));
            Assert.Equal(0, net.LastServeTime.Hour);
            // SLTime: seconds the server's UTC+8 clock is ahead of local time.
            Assert.InRange(net.SLTime - (server.ClockOffsetMs / 1000 + 8 * 3600 - (long)TimeZoneInfo.Local.GetUtcOffset(DateTime.Now).TotalSeconds), -2, 2);
            // With this handler the dialog's confirm button reconnects instead of doing nothing.
            net.onDisconnect = net.Reconnect;
            // The disconnect dialog as the session's first alert.
            typeof(AlertDialog).GetField("inst", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            server.Admin("silent", new Dictionary<string, string> { { "on", "1" } });
            Until(() => Dialog() == "您的网络不是很稳定，请选择？");
            // The countdown may already have ticked once, so 30 or 29 seconds are both accepted.
            Assert.Matches("重连（(30|29)S）", GameObject.Find(DialogPath + "btnSure/Text").GetComponent<Text>().text);
            server.Silent = false;
            DateTime before = net.LastServeTime;
            GameObject.Find(DialogPath + "btnSure").GetComponent<Button>().onClick.Invoke();
            // Success needs both a new server time and ConnectSuccess, so a reply received on the
            // old connection before the click cannot satisfy it.
            Until(() => net.LastServeTime > before && net.netStatus == NetStatus.ConnectSuccess);
            // A dropped connection asks again, reported by the socket itself; the other button goes
            // back to login.
            server.Drop();
            Until(() => GameObject.Find(DialogPath + "btnCancel") != null);
            Assert.True(Logged("Handle_Disconnect : End ReceiveData"));
            GameObject.Find(DialogPath + "btnCancel").GetComponent<Button>().onClick.Invoke();
            Assert.True(Logged("GoBackLogin"));
        }

        [Fact]
        public void ServerObjectsRecordsAndViewportsAreMirrored()
        {
            NetObject role = LoginAs("obj1", "p");
            int uid = role.GetInt("Uid");
            // Turns "a=b&c=d" into a dictionary. Splitting each pair into at most 2 parts keeps
            // any further '=' inside the value.
            var q = new Func<string, Dictionary<string, string>>(s => s.Split('&').Select(p => p.Split(new[] { '=' }, 2)).ToDictionary(p => p[0], p => p[1]));
            var changes = new List<string>();
            Action<NetObject, string> onGold = (o, k) => changes.Add(k + "=" + o.GetLong(k));
            // Property values are sent as name:type:value; the change handler records name=value
            // as the client sees it after the update.
            NetObjMgr.Instance.RegProChanged("Gold", onGold);
            server.Admin("sync", q("uid=" + uid + "&props=Gold:long:777"));
            Until(() => role.GetLong("Gold") == 777);
            Assert.Contains("Gold=777", changes);
            Action<NetObject, string> onDesk = (o, k) => changes.Add("desk " + k + "=" + o.GetInt(k));
            NetObjMgr.Instance.RegDeskProChanged("Type", onDesk);
            server.Admin("sync", q("uid=" + uid + "&obj=desk&props=Type:int:3"));
            Until(() => changes.Contains("desk Type=3"));

            // Object 50 is loaded with a Name and an empty Bag record whose columns are int and
            // string.
            server.Admin("load", q("uid=" + uid + "&obj=50&props=Name:string:box&records=Bag:int,string"));
            Until(() => NetObjMgr.Instance.GetNetObj(50L) != null);
            // Rows (7,a) and (8,b) are added. Row 0's first column is set to 9, row 1's second
            // column to "c", then row 0 is deleted. Only (8,c) is left, now at row 0, which is
            // what the wait checks.
            server.Admin("rec", q("uid=" + uid + "&op=add&obj=50&name=Bag&row=0&values=int:7,string:a"));
            server.Admin("rec", q("uid=" + uid + "&op=add&obj=50&name=Bag&row=1&values=int:8,string:b"));
            server.Admin("rec", q("uid=" + uid + "&op=set&obj=50&name=Bag&row=0&col=0&value=int:9"));
            server.Admin("rec", q("uid=" + uid + "&op=setmore&obj=50&name=Bag&row=1&values=1:string:c"));
            server.Admin("rec", q("uid=" + uid + "&op=del&obj=50&name=Bag&row=0"));
            Record bag = NetObjMgr.Instance.GetNetObj(50L).GetRecord("Bag");
            Until(() => bag.GetRows() == 1 && (string)bag.GetVal(0, 1) == "c");
            server.Admin("rec", q("uid=" + uid + "&op=clear&obj=50&name=Bag"));
            Until(() => bag.GetRows() == 0);
            server.Admin("delete", q("uid=" + uid + "&obj=50"));
            Until(() => NetObjMgr.Instance.GetNetObj(50L) == null);

            var items = new List<int>();
            // Records the slot position of every item the add-item callback reports.
            Action<NetObject> onItem = o => items.Add(o.GetPos());
            NetObjMgr.Instance.RegAddItem(onItem);
            // View 0 is created as object 60 with capacity 20, a sword is added at slot 3, then
            // only its Num is changed to 5.
            server.Admin("viewport", q("uid=" + uid + "&op=add&view=0&obj=60&props=Cap:int:20"));
            server.Admin("viewport", q("uid=" + uid + "&op=additem&view=0&pos=3&props=Id:string:sword,Num:int:1"));
            server.Admin("viewport", q("uid=" + uid + "&op=syncitem&view=0&pos=3&props=Num:int:5"));
            Until(() => NetObjMgr.Instance.GetItem("sword") != null && NetObjMgr.Instance.GetItem(3).GetInt("Num") == 5);
            // One entry shows syncitem updated the existing item without reporting it as added
            // again.
            Assert.Equal(new[] { 3 }, items);
            server.Admin("viewport", q("uid=" + uid + "&op=removeitem&view=0&pos=3"));
            Until(() => NetObjMgr.Instance.GetItem(3) == null);
        }
        [Fact]
        public void SdkManagerWrapServesLuaAndPayAnswersUnpaid()
        {
            // A separate LuaEnv, not tied to the start scene. Until still pumps the shared engine
            // loop, which lets the pay answer come back.
            using (XLua.LuaEnv env = new XLua.LuaEnv())
            {
                env.DoString(@"
                    paid = nil
                    local sdk = CS.SDKManager.Bind(CS.UnityEngine.GameObject('SDK'), { PayResult = function(data) paid = data end })
                    sdk.IsTest = true
                    sdk:SetGoodsPrice(6)
                    sdk:PayFish('order-1')
                    CS.SDKManager.channelUserId = 'lua-user'
                    info = tostring(sdk.IsTest) .. ' ' .. sdk.GAME_SDK_TYPE .. ' ' .. sdk.ChannelUserId");
                Until(() => env.Global.Get<string>("paid") != null);
                Assert.Equal("true 0 lua-user", env.Global.Get<string>("info"));
                Assert.Contains("\"paid\":false", env.Global.Get<string>("paid"));
                Assert.Contains("order-1", env.Global.Get<string>("paid"));
            }
        }

        /// <summary>
        /// Builds one frame as the socket reads it. The body is a 2-byte big-endian message id and
        /// the UTF-8 payload, encoded by NetVerify with the frame's index. It is preceded by two
        /// big-endian ints: the encoded body's length, then the index. For Frame(1, 10, "a") the
        /// body before encoding is 00 0A 61.
        /// </summary>
        static byte[] Frame(int index, int msgid, string payload)
        {
            byte[] body = new byte[] { (byte)(msgid >> 8), (byte)msgid }.Concat(Encoding.UTF8.GetBytes(payload)).ToArray();
            body = NetVerify.Verify_Encode(index, body, body.Length);
            return BitConverter.GetBytes(IPAddress.HostToNetworkOrder(body.Length)).Concat(BitConverter.GetBytes(IPAddress.HostToNetworkOrder(index))).Concat(body).ToArray();
        }

        [Fact]
        public void ClientSocketDecodesSplitAndJoinedFramesUnderVerify()
        {
            // Verification is switched on with code 4242 for index 1, so decoding only yields the
            // payloads if the socket decodes each frame with its index.
            NetVerify.NeedVerify = true;
            Assert.True(NetVerify.Verify_SetCode(1, 4242));

            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var got = new List<string>();
            ClientSocket socket = new ClientSocket { logCtrl = new LogControl() };
            socket.onData = (id, data) => { lock (got) got.Add(id + ":" + Encoding.UTF8.GetString(data)); };
            socket.Connect("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
            using (TcpClient peer = listener.AcceptTcpClient())
            {
                NetworkStream stream = peer.GetStream();
                // The first write carries two whole frames at once. The third frame is sent in two
                // parts, the first ending 5 bytes in, inside the 8-byte header, so the reader must
                // keep a partial header between reads.
                byte[] two = Frame(1, 10, "a").Concat(Frame(2, 11, "bb")).ToArray();
                byte[] third = Frame(3, 12, "ccc");
                stream.Write(two, 0, two.Length);
                stream.Write(third, 0, 5);
                // The pause makes the first 5 bytes likely to arrive as a separate read.
                Thread.Sleep(200);
                stream.Write(third, 5, third.Length - 5);
                Until(() => { lock (got) return got.Count == 3; });
                // A reset connection ends both the reader and, at the next send, the writer; each
                // reports it.
                var errors = new List<string>();
                socket.onException = e => { lock (errors) errors.Add(e.Message); };
                // Linger on with a zero timeout makes Close reset the connection instead of
                // closing it normally.
                peer.Client.LingerState = new LingerOption(true, 0);
                peer.Close();
                Thread.Sleep(100);
                // The send gives the writer a chance to hit the reset connection and report its
                // own error.
                socket.Send(13, null);
                Until(() => { lock (errors) return errors.Contains("End ReceiveData") && errors.Contains("End WriteData"); });
                socket.Close();
            }
            listener.Stop();
            NetVerify.NeedVerify = false;
            // The payloads must arrive whole, in order, with their message ids.
            Assert.Equal(new[] { "10:a", "11:bb", "12:ccc" }, got);
        }

        [Fact]
        public void ClientSocketReportsAConnectTimeoutAfterTenSeconds()
        {
            // A full backlog leaves further connection attempts unanswered.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            // Backlog 1 and three pending connects that are never accepted.
            listener.Start(1);
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            var waiting = Enumerable.Range(0, 3).Select(i => new TcpClient()).ToList();
            waiting.ForEach(c => c.BeginConnect("127.0.0.1", port, null, null));
            Thread.Sleep(200);
            bool? result = null;
            ClientSocket socket = new ClientSocket { logCtrl = new LogControl(), onConnect = ok => result = ok };
            socket.Connect("127.0.0.1", port);
            // The wait allows 12 s so the socket's 10 s connect timeout can expire first.
            Until(() => result != null, 12);
            Assert.False(result.Value);
            socket.Close();
            waiting.ForEach(c => c.Close());
            listener.Stop();
        }
    }
}
