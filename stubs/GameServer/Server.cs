// Stand-in for the game's servers: HTTP (resources, CDN/server list, login) and the TCP entry and gate servers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Google.Protobuf;
using NorvaBex.GameClient.Network;

namespace GameServer
{
    public class ServerOptions
    {
        public int HttpPort = 8080;
        public int EntryPort = 9000;
        public int GatePort = 9001;
        /// <summary>Resource folder the HTTP server serves; null for the www folder beside GameServer.csproj.</summary>
        public string WwwRoot;
        /// <summary>Path of the channel login URL (SDKManager.GAME_LOGIN_URL).</summary>
        public string ChannelLoginPath = "/channelLogin";
        /// <summary>Gold of a new role.</summary>
        public long StartGold = 10000;
        /// <summary>The desk's Type property.</summary>
        public int DeskType = 0;
    }

    /// <summary>A message a client sent to the gate, kept for the admin view and tests.</summary>
    public class ReceivedMessage
    {
        public int Uid;
        public int MsgId;
        /// <summary>CustomMsg.Msgid for MT_CUSTOM, RequestMsg.Msgid for MT_Request, else -1.</summary>
        public int InnerId = -1;
        public byte[] Data;
    }

    /// <summary>
    /// Listens on 127.0.0.1 only. The entry server answers the gate request (raw id 17) with the
    /// gate's address; the gate sends the client key, checks logins against the tokens the web
    /// login issued, loads the player's role and desk, answers heartbeats and requests, and sends
    /// whatever the admin endpoints ask for.
    /// </summary>
    public partial class Server : IDisposable
    {
        /// <summary>The gate request the client sends to the entry server.</summary>
        public const int MsgRequestGate = 17;
        /// <summary>LoadObject.Type of a player role (any type other than the desk's).</summary>
        public const int RoleType = 1;
        public const long DeskObjectId = 1;
        public const int Seats = 4;

        public readonly ServerOptions Options;
        public readonly Accounts Accounts = new Accounts();
        public readonly List<ReceivedMessage> Received = new List<ReceivedMessage>();

        /// <summary>Added to the clock the heartbeat and MSG_SERVERTIME report.</summary>
        public long ClockOffsetMs;
        /// <summary>While set, heartbeats are not answered.</summary>
        public volatile bool Silent;
        /// <summary>While set, logins answer result 10 (maintenance) with this text as mainInfo, if it is not empty.</summary>
        public volatile string Maintenance;

        private HttpServer _http;
        private TcpListener _entry;
        private TcpListener _gate;
        private readonly List<Session> _sessions = new List<Session>();
        private readonly Random _random = new Random();

        public Server(ServerOptions options)
        {
            Options = options;
        }

        public int HttpPort
        {
            get { return _http.Port; }
        }

        public int EntryPort
        {
            get { return ((IPEndPoint)_entry.LocalEndpoint).Port; }
        }

        public int GatePort
        {
            get { return ((IPEndPoint)_gate.LocalEndpoint).Port; }
        }

        public long NowMs
        {
            get { return (long)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds + ClockOffsetMs; }
        }

        public void Start()
        {
            Options.WwwRoot = Options.WwwRoot ?? Program.DefaultWww();
            _http = new HttpServer(IPAddress.Loopback, Options.HttpPort, HandleHttp);
            _http.Start();
            _entry = Listen(Options.EntryPort, false);
            _gate = Listen(Options.GatePort, true);
        }

        public void Dispose()
        {
            if (_http != null)
            {
                _http.Stop();
            }
            if (_entry != null)
            {
                _entry.Stop();
            }
            if (_gate != null)
            {
                _gate.Stop();
            }
            foreach (Session s in SessionsCopy())
            {
                s.Close();
            }
        }

        /// <summary>Logged-in gate sessions, all or the one of a uid.</summary>
        public List<Session> Players(int uid = 0)
        {
            List<Session> list = new List<Session>();
            foreach (Session s in SessionsCopy())
            {
                if (s.IsGate && s.LoggedIn && (uid == 0 || s.Account.Uid == uid))
                {
                    list.Add(s);
                }
            }
            return list;
        }

        public List<Session> SessionsCopy()
        {
            lock (_sessions)
            {
                return new List<Session>(_sessions);
            }
        }

        /// <summary>Closes the connections (all, or those of a uid).</summary>
        public void Drop(int uid = 0)
        {
            foreach (Session s in SessionsCopy())
            {
                if (uid == 0 || (s.LoggedIn && s.Account.Uid == uid))
                {
                    s.Close();
                }
            }
        }

        public void Send(int uid, int msgid, IMessage msg)
        {
            byte[] data = msg == null ? null : msg.ToByteArray();
            foreach (Session s in Players(uid))
            {
                s.Send(msgid, data);
            }
        }

        public void SendCustom(int uid, int msgid, byte[] data)
        {
            Send(uid, (int)InnerMsgDef.MT_CUSTOM, new CustomMsg { Msgid = msgid, Data = ByteString.CopyFrom(data ?? new byte[0]) });
        }

        private TcpListener Listen(int port, bool gate)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Thread t = new Thread(() =>
            {
                while (true)
                {
                    TcpClient client;
                    try
                    {
                        client = listener.AcceptTcpClient();
                    }
                    catch (Exception)
                    {
                        return;
                    }
                    Session s = new Session(client, gate);
                    lock (_sessions)
                    {
                        _sessions.Add(s);
                    }
                    new Thread(() => Run(s)) { IsBackground = true }.Start();
                }
            });
            t.IsBackground = true;
            t.Name = gate ? "gate" : "entry";
            t.Start();
            return listener;
        }

        private void Run(Session s)
        {
            Console.WriteLine("[" + (s.IsGate ? "gate" : "entry") + "] connected " + s.Client.Client.RemoteEndPoint);
            if (s.IsGate)
            {
                SendClientKey(s);
            }
            int msgid;
            byte[] payload;
            while (s.Receive(out msgid, out payload))
            {
                try
                {
                    if (s.IsGate)
                    {
                        HandleGate(s, msgid, payload);
                    }
                    else
                    {
                        HandleEntry(s, msgid, payload);
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine("[server] message " + msgid + " failed: " + e.Message);
                }
            }
            Console.WriteLine("[" + (s.IsGate ? "gate" : "entry") + "] closed" + (s.LoggedIn ? " uid " + s.Account.Uid : ""));
            s.Close();
            lock (_sessions)
            {
                _sessions.Remove(s);
            }
        }

        private void HandleEntry(Session s, int msgid, byte[] payload)
        {
            if (msgid == MsgRequestGate)
            {
                s.Send((int)InnerMsgDef.MT_RESPONSE_IP, new AllocGate { Addr = "127.0.0.1", Port = GatePort }.ToByteArray());
            }
        }

        /// <summary>The key packet DataEncrypt.DecryptKey reads: int32 version, int16 code.</summary>
        private void SendClientKey(Session s)
        {
            short code;
            lock (_random)
            {
                code = (short)_random.Next(1, short.MaxValue);
            }
            byte[] key = new NetObjectWriter().Int(FrameCipher.Version).Short(code).ToArray();
            s.Send((int)InnerMsgDef.MT_CLIENTKEY, key);
            s.SetCipher(new FrameCipher(code));
        }

        private void HandleGate(Session s, int msgid, byte[] payload)
        {
            switch ((InnerMsgDef)msgid)
            {
                case InnerMsgDef.MT_LOGIN:
                case InnerMsgDef.MT_RECONNECTGATE:
                    Login login = Login.Parser.ParseFrom(payload);
                    Account account = Accounts.CheckToken(login.Uid, login.Token);
                    if (account == null)
                    {
                        Console.WriteLine("[gate] bad token for uid " + login.Uid + ", closing");
                        s.Close();
                        return;
                    }
                    EnterGate(s, account);
                    return;
                case InnerMsgDef.MT_HEARTBEAT:
                    if (!Silent)
                    {
                        s.Send((int)InnerMsgDef.MT_HEARTBEAT, System.Text.Encoding.UTF8.GetBytes(NowMs.ToString()));
                    }
                    return;
                case InnerMsgDef.MT_Request:
                    RequestMsg req = RequestMsg.Parser.ParseFrom(payload);
                    Record(s, msgid, req.Msgid, req.Data.ToByteArray());
                    // MSG_SERVERTIME gets the clock; other requests get their own data back.
                    ByteString answer = req.Msgid == (int)InnerMsgDef.MSG_SERVERTIME
                        ? new ServerTime { Time = NowMs }.ToByteString()
                        : req.Data;
                    s.Send((int)InnerMsgDef.MT_RESPONSE, new ResponseMsg { Reqid = req.Reqid, Data = answer }.ToByteArray());
                    return;
                case InnerMsgDef.MT_CUSTOM:
                    CustomMsg custom = CustomMsg.Parser.ParseFrom(payload);
                    Record(s, msgid, custom.Msgid, custom.Data.ToByteArray());
                    return;
                default:
                    Record(s, msgid, -1, payload);
                    return;
            }
        }

        private void Record(Session s, int msgid, int innerId, byte[] data)
        {
            lock (Received)
            {
                Received.Add(new ReceivedMessage { Uid = s.LoggedIn ? s.Account.Uid : 0, MsgId = msgid, InnerId = innerId, Data = data });
            }
        }

        /// <summary>Seats the player and loads the desk, then its role, so the desk is there once the client sets its main role.</summary>
        private void EnterGate(Session s, Account account)
        {
            bool isNew = !account.HasRole;
            account.HasRole = true;
            short seat = FreeSeat(account.Uid);
            s.Seat = seat;
            s.Account = account;
            s.RoleId = 100000 + account.Uid;
            s.DeskId = DeskObjectId;
            Console.WriteLine("[gate] uid " + account.Uid + " entered, seat " + seat + (isNew ? ", new role" : ""));

            var desk = new List<KeyValuePair<string, NetValue>>
            {
                P("DeskID", 2, (int)DeskObjectId),
                P("Type", 2, Options.DeskType),
            };
            s.Send((int)InnerMsgDef.MT_LOADOBJECT, new LoadObject
            {
                ObjectId = (ulong)s.DeskId,
                Type = (int)InnerMsgDef.NETOBJTYPE_DESK,
                Data = ByteString.CopyFrom(NetObjectWriter.Object(desk, null)),
            }.ToByteArray());

            var role = new List<KeyValuePair<string, NetValue>>
            {
                P("Uid", 2, account.Uid),
                P("Name", 7, account.Name),
                P("SeatID", 1, seat),
                P("Gold", 3, Options.StartGold),
                P("IsNew", 4, isNew),
                P("Level", 2, 1),
                P("BulletValue", 2, 1),
                P("BatteryInUse", 2, 1),
                P("BatterySkill", 4, false),
                P("LockEnd", 3, 0L),
            };
            var records = new List<NetRecord> { new NetRecord("Items", 7, 2) };
            s.Send((int)InnerMsgDef.MT_LOADOBJECT, new LoadObject
            {
                ObjectId = (ulong)s.RoleId,
                Type = RoleType,
                Data = ByteString.CopyFrom(NetObjectWriter.Object(role, records)),
            }.ToByteArray());
        }

        private short FreeSeat(int uid)
        {
            HashSet<short> used = new HashSet<short>();
            foreach (Session other in Players())
            {
                if (other.Account.Uid != uid)
                {
                    used.Add(other.Seat);
                }
            }
            for (short i = 0; i < Seats; i++)
            {
                if (!used.Contains(i))
                {
                    return i;
                }
            }
            return -1;
        }

        private static KeyValuePair<string, NetValue> P(string name, short type, object value)
        {
            return new KeyValuePair<string, NetValue>(name, new NetValue(type, value));
        }
    }
}
