// Part of the stand-in for the game's servers (stubs/GameServer): admin endpoints that make the gate send.
using System;
using System.Collections.Generic;
using Google.Protobuf;
using Newtonsoft.Json.Linq;
using NorvaBex.GameClient.Network;

namespace GameServer
{
    /// <summary>
    /// GET /admin/&lt;action&gt;?... Messages go to every logged-in player, or to the one named by
    /// uid=. obj= is an object id, or "role"/"desk" for the player's own. Values are written
    /// type:value (short, int, long, bool, float, double, string); property lists as
    /// Name:type:value,...; cell lists as type:value,...
    /// </summary>
    public partial class Server
    {
        private HttpResponse HandleAdmin(HttpRequest req)
        {
            try
            {
                return HttpResponse.Text(Admin(req.Path.Substring("/admin/".Length), req.Query));
            }
            catch (Exception e)
            {
                return HttpResponse.Text(e.Message, status: 400);
            }
        }

        /// <summary>Runs an admin action; returns what it reports.</summary>
        public string Admin(string action, Dictionary<string, string> q)
        {
            int uid = q.ContainsKey("uid") ? int.Parse(q["uid"]) : 0;
            int sent = 0;
            switch (action)
            {
                case "sessions":
                    JArray list = new JArray();
                    foreach (Session s in Players())
                    {
                        list.Add(new JObject { ["uid"] = s.Account.Uid, ["name"] = s.Account.Name, ["role"] = s.RoleId, ["desk"] = s.DeskId, ["seat"] = s.Seat });
                    }
                    return list.ToString(Newtonsoft.Json.Formatting.None);
                case "received":
                    JArray got = new JArray();
                    lock (Received)
                    {
                        foreach (ReceivedMessage m in Received)
                        {
                            got.Add(new JObject { ["uid"] = m.Uid, ["msgid"] = m.MsgId, ["inner"] = m.InnerId, ["data"] = Convert.ToBase64String(m.Data ?? new byte[0]) });
                        }
                        if (q.ContainsKey("clear"))
                        {
                            Received.Clear();
                        }
                    }
                    return got.ToString(Newtonsoft.Json.Formatting.None);
                case "account":
                    Account a = Accounts.Find(q["name"]) ?? Accounts.Create(q["name"], q["pwd"]);
                    a.Password = q["pwd"];
                    return a.Uid.ToString();
                case "phone":
                    Accounts.BindPhone(q["phone"], Accounts.Find(q["account"]));
                    return "ok";
                case "clock":
                    ClockOffsetMs = q.ContainsKey("at") ? long.Parse(q["at"]) - (NowMs - ClockOffsetMs) : long.Parse(q["offset"]);
                    return NowMs.ToString();
                case "silent":
                    Silent = q["on"] == "1" || q["on"] == "true";
                    return Silent.ToString();
                case "maintenance":
                    Maintenance = q["on"] == "1" || q["on"] == "true" ? (q.ContainsKey("text") ? q["text"] : "") : null;
                    return (Maintenance != null).ToString();
                case "drop":
                    Drop(uid);
                    return "ok";
                case "raw":
                    foreach (Session s in Players(uid))
                    {
                        s.Send(int.Parse(q["msgid"]), Bytes(q));
                        sent++;
                    }
                    return sent.ToString();
                case "custom":
                    foreach (Session s in Players(uid))
                    {
                        s.Send((int)InnerMsgDef.MT_CUSTOM, new CustomMsg { Msgid = int.Parse(q["msgid"]), Data = ByteString.CopyFrom(Bytes(q)) }.ToByteArray());
                        sent++;
                    }
                    return sent.ToString();
            }
            foreach (Session s in Players(uid))
            {
                IMessage msg;
                int msgid = ObjectMessage(s, action, q, out msg);
                s.Send(msgid, msg.ToByteArray());
                sent++;
            }
            return sent.ToString();
        }

        /// <summary>The object, record and viewport messages, built for one player.</summary>
        private int ObjectMessage(Session s, string action, Dictionary<string, string> q, out IMessage msg)
        {
            string op = q.ContainsKey("op") ? q["op"] : "";
            switch (action + (op.Length > 0 ? "/" + op : ""))
            {
                case "load":
                    msg = new LoadObject { ObjectId = Obj(s, q), Type = q.ContainsKey("type") ? int.Parse(q["type"]) : 0, Data = ObjectData(q) };
                    return (int)InnerMsgDef.MT_LOADOBJECT;
                case "delete":
                    msg = new DeleteObject { ObjectId = Obj(s, q) };
                    return (int)InnerMsgDef.MT_DELETEOBJECT;
                case "sync":
                    var props = Props(q);
                    msg = new PropertySync { ObjectId = Obj(s, q), Count = props.Count, Data = PropsData(props) };
                    return (int)InnerMsgDef.MT_SYNCPROPERTY;
                case "rec/add":
                    msg = new RecAddRow { ObjectId = Obj(s, q), Name = q["name"], Row = int.Parse(q["row"]), Data = Cells(q["values"]) };
                    return (int)InnerMsgDef.MT_REC_ADDROW;
                case "rec/del":
                    msg = new RecDelRow { ObjectId = Obj(s, q), Name = q["name"], Row = int.Parse(q["row"]) };
                    return (int)InnerMsgDef.MT_REC_DELROW;
                case "rec/set":
                    msg = new RecSetVal { ObjectId = Obj(s, q), Name = q["name"], Row = int.Parse(q["row"]), Col = int.Parse(q["col"]), Data = Cells(q["value"]) };
                    return (int)InnerMsgDef.MT_REC_SETVAL;
                case "rec/setmore":
                    // values=col:type:value,...: int32 count, then int32 column and value each.
                    NetObjectWriter w = new NetObjectWriter();
                    string[] entries = q["values"].Split(',');
                    w.Int(entries.Length);
                    foreach (string e in entries)
                    {
                        int colon = e.IndexOf(':');
                        w.Int(int.Parse(e.Substring(0, colon))).Value(NetValue.Parse(e.Substring(colon + 1)));
                    }
                    msg = new RecSetVal { ObjectId = Obj(s, q), Name = q["name"], Row = int.Parse(q["row"]), Data = ByteString.CopyFrom(w.ToArray()) };
                    return (int)InnerMsgDef.MT_REC_SETVALMORE;
                case "rec/clear":
                    msg = new RecClear { ObjectId = Obj(s, q), Name = q["name"] };
                    return (int)InnerMsgDef.MT_REC_CLEARREC;
                case "viewport/add":
                    msg = new AddViewport { Viewid = int.Parse(q["view"]), ObjectId = Obj(s, q), Data = ObjectData(q) };
                    return (int)InnerMsgDef.MT_ADDVIEWPORT;
                case "viewport/remove":
                    msg = new RemoveViewport { Viewid = int.Parse(q["view"]) };
                    return (int)InnerMsgDef.MT_REMOVEVIEWPORT;
                case "viewport/additem":
                    msg = new LoadVpitem { Viewid = int.Parse(q["view"]), Pos = int.Parse(q["pos"]), Data = ObjectData(q) };
                    return (int)InnerMsgDef.MT_LOADVPITEM;
                case "viewport/removeitem":
                    msg = new RemoveVpitem { Viewid = int.Parse(q["view"]), Pos = int.Parse(q["pos"]) };
                    return (int)InnerMsgDef.MT_REMOVEVPITEM;
                case "viewport/syncitem":
                    var itemProps = Props(q);
                    msg = new SyncVpitemPro { Viewid = int.Parse(q["view"]), Pos = int.Parse(q["pos"]), Count = itemProps.Count, Data = PropsData(itemProps) };
                    return (int)InnerMsgDef.MT_SYNCVPITEMPRO;
            }
            throw new ArgumentException("unknown admin action: " + action + " " + op);
        }

        private static ulong Obj(Session s, Dictionary<string, string> q)
        {
            string obj = q.ContainsKey("obj") ? q["obj"] : "role";
            if (obj == "role")
            {
                return (ulong)s.RoleId;
            }
            if (obj == "desk")
            {
                return (ulong)s.DeskId;
            }
            return ulong.Parse(obj);
        }

        private static byte[] Bytes(Dictionary<string, string> q)
        {
            if (q.ContainsKey("text"))
            {
                return System.Text.Encoding.UTF8.GetBytes(q["text"]);
            }
            return q.ContainsKey("data") ? Convert.FromBase64String(q["data"]) : new byte[0];
        }

        private static List<KeyValuePair<string, NetValue>> Props(Dictionary<string, string> q)
        {
            var list = new List<KeyValuePair<string, NetValue>>();
            string spec;
            if (q.TryGetValue("props", out spec) && spec.Length > 0)
            {
                foreach (string e in spec.Split(','))
                {
                    int colon = e.IndexOf(':');
                    list.Add(new KeyValuePair<string, NetValue>(e.Substring(0, colon), NetValue.Parse(e.Substring(colon + 1))));
                }
            }
            return list;
        }

        private static ByteString PropsData(List<KeyValuePair<string, NetValue>> props)
        {
            NetObjectWriter w = new NetObjectWriter();
            foreach (var p in props)
            {
                w.Property(p.Key, p.Value);
            }
            return ByteString.CopyFrom(w.ToArray());
        }

        /// <summary>A whole object from props= and recs= (or records=) Name:type,type;... (records without rows).</summary>
        private static ByteString ObjectData(Dictionary<string, string> q)
        {
            List<NetRecord> records = new List<NetRecord>();
            string spec;
            if ((q.TryGetValue("recs", out spec) || q.TryGetValue("records", out spec)) && spec.Length > 0)
            {
                foreach (string r in spec.Split(';'))
                {
                    int colon = r.IndexOf(':');
                    string[] types = r.Substring(colon + 1).Split(',');
                    records.Add(new NetRecord(r.Substring(0, colon), Array.ConvertAll(types, NetValue.TypeOf)));
                }
            }
            return ByteString.CopyFrom(NetObjectWriter.Object(Props(q), records));
        }

        private static ByteString Cells(string spec)
        {
            NetObjectWriter w = new NetObjectWriter();
            foreach (string e in spec.Split(','))
            {
                w.Value(NetValue.Parse(e));
            }
            return ByteString.CopyFrom(w.ToArray());
        }
    }
}
