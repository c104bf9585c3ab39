// Part of the stand-in for the game's servers (stubs/GameServer): HTTP resources and login endpoints.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class Server
    {
        /// <summary>The types of the operation statistics received, in order.</summary>
        public readonly List<string> Notifications = new List<string>();

        private static readonly string[] TextTypes = { ".json", ".txt", ".ftxt", ".js", ".html", ".xml", ".lua", ".csv" };

        private HttpResponse HandleHttp(HttpRequest req)
        {
            string path = req.Path;
            if (path.StartsWith("/admin/", StringComparison.Ordinal))
            {
                return HandleAdmin(req);
            }
            if (req.Method == "POST")
            {
                if (path.EndsWith("/quickLogin/channel.js", StringComparison.Ordinal))
                {
                    return ChannelQuickLogin(req);
                }
                if (path.EndsWith("/quickLogin", StringComparison.Ordinal))
                {
                    return QuickLogin(req);
                }
                if (path.EndsWith("/login", StringComparison.Ordinal))
                {
                    return AccountLogin(req);
                }
                if (path.EndsWith("/smsService", StringComparison.Ordinal))
                {
                    return SmsService(req);
                }
                if (path.EndsWith(Options.ChannelLoginPath, StringComparison.Ordinal))
                {
                    return ChannelLogin(req);
                }
                if (path.EndsWith("/statistics/operation", StringComparison.Ordinal))
                {
                    // The operation statistics the client posts along its login steps.
                    Dictionary<string, string> form = req.Form();
                    string type;
                    form.TryGetValue("type", out type);
                    lock (Notifications)
                    {
                        Notifications.Add(type);
                    }
                    return HttpResponse.Text("ok");
                }
            }
            return StaticFile(req);
        }

        /// <summary>
        /// www/&lt;host&gt;/&lt;path&gt; when that file exists, else www/&lt;path&gt;. Text files have
        /// {{http_port}}, {{entry_port}} and {{gate_port}} replaced by this server's ports.
        /// </summary>
        private HttpResponse StaticFile(HttpRequest req)
        {
            string rel = req.Path.TrimStart('/');
            if (rel.Length == 0 || Array.IndexOf(rel.Split('/'), "..") >= 0)
            {
                return HttpResponse.NotFound();
            }
            string root = Options.WwwRoot;
            string file = Path.Combine(Path.Combine(root, req.Host ?? ""), rel);
            if (string.IsNullOrEmpty(req.Host) || !File.Exists(file))
            {
                file = Path.Combine(root, rel);
            }
            if (!File.Exists(file))
            {
                return HttpResponse.NotFound();
            }
            string ext = Path.GetExtension(file).ToLowerInvariant();
            if (Array.IndexOf(TextTypes, ext) >= 0)
            {
                string text = File.ReadAllText(file)
                    .Replace("{{http_port}}", HttpPort.ToString())
                    .Replace("{{entry_port}}", EntryPort.ToString())
                    .Replace("{{gate_port}}", GatePort.ToString());
                return HttpResponse.Text(text, ext == ".json" ? "application/json; charset=utf-8" : "text/plain; charset=utf-8");
            }
            return new HttpResponse { ContentType = "application/octet-stream", Body = File.ReadAllBytes(file) };
        }

        private static HttpResponse Json(JObject o)
        {
            return HttpResponse.Text(o.ToString(Newtonsoft.Json.Formatting.None), "application/json; charset=utf-8");
        }

        /// <summary>The JSON in the form's "data" field (MakeWebForm), or null.</summary>
        private static JObject FormData(HttpRequest req, out Dictionary<string, string> form)
        {
            form = req.Form();
            string data;
            if (!form.TryGetValue("data", out data))
            {
                return null;
            }
            try
            {
                return JObject.Parse(data);
            }
            catch (Exception)
            {
                return null;
            }
        }

        private static string Field(Dictionary<string, string> form, string key)
        {
            string v;
            return form.TryGetValue(key, out v) ? v : "";
        }

        private HttpResponse AccountLogin(HttpRequest req)
        {
            Dictionary<string, string> form;
            JObject data = FormData(req, out form);
            if (data == null)
            {
                return Json(new JObject { ["result"] = -1 });
            }
            string maintenance = Maintenance;
            if (maintenance != null)
            {
                return Json(maintenance.Length == 0 ? new JObject { ["result"] = 10 } : new JObject { ["result"] = 10, ["mainInfo"] = maintenance });
            }
            Account account;
            int result = Accounts.Login((string)data["UN"], (string)data["PW"], out account);
            JObject res = new JObject { ["result"] = result };
            if (result == 0)
            {
                res["token"] = account.Token;
                res["uid"] = account.Uid;
            }
            return Json(res);
        }

        private HttpResponse QuickLogin(HttpRequest req)
        {
            Dictionary<string, string> form;
            JObject data = FormData(req, out form);
            if (data == null)
            {
                return Json(new JObject { ["result"] = -1 });
            }
            string name = (string)data["UN"];
            if (string.IsNullOrEmpty(name))
            {
                return Json(new JObject { ["result"] = 1 });
            }
            bool isNew;
            Account account = Accounts.QuickLogin(name, Field(form, "deviceID"), out isNew);
            return Json(new JObject { ["result"] = 0, ["data"] = account.Password, ["isNew"] = isNew ? 1 : 0 });
        }

        /// <summary>A known device account logs straight in; otherwise 1 sends the client to its channel's login.</summary>
        private HttpResponse ChannelQuickLogin(HttpRequest req)
        {
            Dictionary<string, string> form;
            JObject data = FormData(req, out form);
            if (data == null)
            {
                return Json(new JObject { ["result"] = -1 });
            }
            Account account = Accounts.Find((string)data["UN"]);
            if (account == null)
            {
                return Json(new JObject { ["result"] = 1, ["sdkKind"] = data["CH"] ?? 0 });
            }
            return Json(new JObject { ["result"] = 0, ["token"] = Accounts.Issue(account), ["uid"] = account.Uid });
        }

        /// <summary>
        /// The channel login (raw JSON body): the channel's token in checkInfo must be the one the
        /// channel signs for the user id; the account is the channel user's, created on first use.
        /// </summary>
        private HttpResponse ChannelLogin(HttpRequest req)
        {
            JObject body;
            try
            {
                body = JObject.Parse(req.BodyText);
            }
            catch (Exception)
            {
                return Json(new JObject { ["result"] = -1, ["extra"] = "{}" });
            }
            JObject check = body["checkInfo"] as JObject;
            JObject info = body["loginInfo"] as JObject;
            string userId = check == null ? null : (string)check["userId"];
            string token = check == null ? null : (string)check["token"];
            if (string.IsNullOrEmpty(userId) || info == null || token != PlatformSDK.ChannelSDK.Sign(userId) || (string)info["userId"] != userId)
            {
                return Json(new JObject { ["result"] = 1, ["extra"] = "{}" });
            }
            string name = "channel_" + (string)info["channelId"] + "_" + userId;
            Account account = Accounts.Find(name) ?? Accounts.Create(name, "", (string)body["deviceID"]);
            return Json(new JObject
            {
                ["result"] = 0,
                ["token"] = Accounts.Issue(account),
                ["uid"] = account.Uid,
                ["extra"] = new JObject { ["userId"] = userId }.ToString(Newtonsoft.Json.Formatting.None),
            });
        }

        private HttpResponse SmsService(HttpRequest req)
        {
            Dictionary<string, string> form;
            JObject data = FormData(req, out form);
            if (data == null)
            {
                return Json(new JObject { ["result"] = -1 });
            }
            int codeType = data["codeType"] == null ? -1 : (int)data["codeType"];
            int result = Accounts.SmsCode((string)data["phone"], (string)data["username"], (string)data["deviceID"], codeType);
            return Json(new JObject { ["result"] = result });
        }
    }
}
