using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using NorvaBex.GameClient;
using NorvaBex.Player;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace NorvaBex.Tests
{
    // Hot update with the UpdateAssetBundle source: AssetsUpdater against the resource stand-in,
    // then BundleManager and LuaBundleLoader on the downloaded bundles.
    [Collection("Engine")]
    public class HotUpdateTests : StartupHarness
    {
        /// <summary>
        /// Key in the luacode bundle whose bytes Serve replaces with the tagged Main.lua.
        /// </summary>
        const string MainLua = BundleBuilder.LuaOutPut + "Main.lua.bytes";
        /// <summary>
        /// Bundle name to asset path to bytes, as last built by Serve.
        /// </summary>
        Dictionary<string, Dictionary<string, byte[]>> bundles;

        // Serves a copy of the server's folder with bundles built for version; Main.lua in the
        // bundle logs which version it came from.
        void Serve(string version, string secondPackage = null)
        {
            // The folder is copied only on the first call, so files a test writes into www
            // afterwards stay unless BundleBuilder.Write replaces them.
            if (www == null)
            {
                www = Path.Combine(persistent, "www");
                foreach (string file in Directory.GetFiles(GameServer.Program.DefaultWww(), "*", SearchOption.AllDirectories))
                {
                    // Keeps the path relative to the served folder: a file at DefaultWww() +
                    // "/download/x" lands at www + "/download/x".
                    string copy = www + file.Substring(GameServer.Program.DefaultWww().Length);
                    Directory.CreateDirectory(Path.GetDirectoryName(copy));
                    File.Copy(file, copy);
                }
            }
            bundles = BundleBuilder.FromAssets(root ?? FindRoot());
            // The appended log line lets tests tell which version's Lua actually ran.
            bundles["luacode"][MainLua] = Encoding.UTF8.GetBytes(File.ReadAllText(Path.Combine(root ?? FindRoot(), "Assets/_Dev/Lua/Main.lua"))
                + "\nCS.UnityEngine.Debug.Log('[Lua] bundle Main " + version + "')\n");
            if (secondPackage != null)
            {
                // An empty prefab is enough to give the second package a bundle and a line in the
                // server list.
                bundles[secondPackage] = new Dictionary<string, byte[]> { { "Assets/DevHere/Prefabs/" + secondPackage + ".prefab", new byte[0] } };
            }
            BundleBuilder.Write(Path.Combine(www, "download/android"), version, bundles);
        }

        static string FindRoot()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the test binaries to the project folder. If it is never found,
            // GetDirectoryName finally yields null and Path.Combine throws.
            while (!File.Exists(Path.Combine(dir, "Assets/_Dev/Lua/Main.lua")))
            {
                // TrimEnd makes GetDirectoryName drop the last folder rather than only a trailing
                // slash.
                dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            }
            return dir;
        }

        string ServerFile(string name)
        {
            return Path.Combine(www, "download/android/" + name);
        }

        string[] ServerList()
        {
            // The first line of the list is a header, as in "0.9.3#0.9.3#1#0"; each further line
            // is name|hash|size, as in "old|0f|3".
            return File.ReadAllLines(ServerFile("AB/ab_file_list.ftxt")).Skip(1).Where(l => l.Length > 0).ToArray();
        }

        string[] Downloaded()
        {
            // Downloads are counted from log lines, one per bundle fetched.
            return log.Where(l => l.StartsWith("Download> success")).ToArray();
        }

        void StartUpdate(string luaPatch = null)
        {
            Start(luaPatch: luaPatch, source: AssetSourceType.UpdateAssetBundle);
        }

        [Fact]
        public void FirstStartDownloadsEveryBundleAndLuaBootsFromThem()
        {
            Serve("1.0.1");
            StartUpdate();
            var messages = new List<string>();
            Text text = Find<Text>("CommonLoadingPanel/Text");
            // Records each distinct loading text in order, so messages[1] and messages[2] are the
            // second and third texts shown.
            Until(() =>
            {
                if (messages.LastOrDefault() != text.text)
                {
                    messages.Add(text.text);
                }
                return log.Contains("[Lua] TryToChangeScene login");
            });
            foreach (string line in ServerList())
            {
                string[] node = line.Split('|');
                // A downloaded bundle is stored as name_hash.bundle, and its length must equal the
                // size in the list.
                var file = new FileInfo(persistent + "/AB/" + node[0] + "_" + node[1] + ".bundle");
                Assert.Equal(long.Parse(node[2]), file.Length);
            }
            Assert.Equal(ServerList().Length, Downloaded().Length);
            Assert.Equal(File.ReadAllText(ServerFile("AB/ab_file_list.ftxt")), File.ReadAllText(persistent + "/AB/ab_file_list.ftxt"));
            int n = ServerList().Length;
            // Every download must finish before the Lua from the bundle starts.
            Assert.True(Index("OnAllUpdateFinish> [" + n + "/" + n + "]") < Index("[Lua] bundle Main 1.0.1"));
            const string data = "Assets/VelroLor/Datas/GunMallConfig.json";
            // The path is relative to the working directory; the asset loaded from the downloaded
            // bundles must equal the source file.
            Assert.Equal(File.ReadAllText(data), Context.Game.Loader.LoadAsset<TextAsset>(data).text);
            Assert.Equal("检查更新", messages[1]);
            Assert.StartsWith("下载资源中", messages[2]);
        }

        [Fact]
        public void LaterStartsDownloadOnlyWhatChanged()
        {
            Serve("1.0.1");
            StartUpdate();
            Until(() => log.Contains("[Lua] TryToChangeScene login"));
            string[] before = Directory.GetFiles(persistent + "/AB", "*.bundle");

            // Restarting against an unchanged server must fetch nothing and still boot the Lua of
            // 1.0.1.
            StartUpdate();
            Until(() => log.Contains("[Lua] TryToChangeScene login"));
            Assert.Empty(Downloaded());
            Assert.Contains("[Lua] bundle Main 1.0.1", log);

            Serve("1.0.2");
            StartUpdate();
            Until(() => log.Contains("[Lua] TryToChangeScene login"));
            // Serving 1.0.2 changes only the text of Main.lua, so only the luacode bundle gets a
            // new hash and is the single download.
            string luacode = ServerList().Single(l => l.StartsWith("luacode|")).Split('|')[1];
            Assert.Equal(new[] { "Download> success, path = " + persistent + "/AB/luacode_" + luacode + ".bundle" }, Downloaded());
            string[] after = Directory.GetFiles(persistent + "/AB", "*.bundle");
            Assert.Equal(before.Length, after.Length);
            // Exactly one file was replaced, the luacode bundle with the old hash, so the old one
            // is removed.
            Assert.Single(before.Except(after));
            Assert.Contains("[Lua] bundle Main 1.0.2", log);
        }

        [Fact]
        public void NewerAppVersionAsksAndMustUpdateInsists()
        {
            Serve("1.0.1");
            // A newer app version than the installed one shows the update dialog; without
            // mustUpdate, cancelling goes on to login and does not quit.
            File.WriteAllText(ServerFile("version.txt"), "1.1.0\n");
            StartUpdate();
            Until(() => DialogText().text == "检测到新版本，是否更新到最新版本？");
            Assert.Contains("DownLoad Apk Url = http://127.0.0.1:" + server.HttpPort + "/download/android/NorvaBex.apk", log);
            Click("btnCancel");
            Until(() => log.Contains("[Lua] TryToChangeScene login"));
            Assert.False(EngineLoop.QuitRequested);

            // With mustUpdate, confirming opens the apk URL and quits, while cancelling quits
            // without opening it.
            File.WriteAllText(Path.Combine(www, "download/config/switch.json"), "{\"mustUpdate\": true}");
            StartUpdate();
            Until(() => DialogText().text.StartsWith("您的游戏版本过低"));
            Click("btnSure");
            Assert.Contains("Application.OpenURL: http://127.0.0.1:" + server.HttpPort + "/download/android/NorvaBex.apk", log);
            Assert.True(EngineLoop.QuitRequested);

            StartUpdate();
            Until(() => DialogText().text.StartsWith("您的游戏版本过低"));
            Click("btnCancel");
            Assert.True(EngineLoop.QuitRequested);
            Assert.DoesNotContain(log, l => l.StartsWith("Application.OpenURL"));
        }

        [Fact]
        public void MalformedVersionShowsNetworkErrorAndQuits()
        {
            Serve("1.0.1");
            // A version file that does not parse shows the network error dialog, and confirming
            // quits.
            File.WriteAllText(ServerFile("version.txt"), "<html>busy</html>\n");
            StartUpdate();
            Until(() => DialogText().text == "网络异常");
            Click("btnComfirm");
            Assert.True(EngineLoop.QuitRequested);

            // The same for the hot version.
            File.WriteAllText(ServerFile("version.txt"), "1.0.1\n");
            File.WriteAllText(ServerFile("hot_version.txt"), "<html>busy</html>\n");
            StartUpdate();
            Until(() => DialogText().text == "网络异常");
            Click("btnComfirm");
            Assert.True(EngineLoop.QuitRequested);
        }

        [Fact]
        public void NewerAppThanStoredListDeletesOldBundles()
        {
            Serve("1.0.1");
            Directory.CreateDirectory(persistent + "/AB");
            // Stored list whose header names version 0.9.3, below the app's 1.0.0, so the updater
            // discards the bundles recorded in it.
            File.WriteAllText(persistent + "/AB/ab_file_list.ftxt", "0.9.3#0.9.3#1#0\nold|0f|3\n");
            File.WriteAllText(persistent + "/AB/old_0f.bundle", "old");
            StartUpdate();
            Until(() => log.Contains("CheckVersion localVersion = 1.0.0  remoteVersion = 1.0.1"));
            Assert.False(File.Exists(persistent + "/AB/old_0f.bundle"));
        }

        [Fact]
        public void SecondPackageAsksLuaThenDownloadsUnlessStopped()
        {
            Serve("1.0.1", "fishscene");
            StartUpdate();
            Until(() => log.Contains("[Lua] TryToChangeScene login"));
            // Deleting the second package's bundle makes the next start report it as needed.
            string second = Directory.GetFiles(persistent + "/AB", "fishscene_*.bundle").Single();
            File.Delete(second);

            // The Lua patch defines OpenDownloadFrame so that its prompt shows up in the log.
            StartUpdate("function OpenDownloadFrame(msg) CS.UnityEngine.Debug.Log('[Lua] OpenDownloadFrame ' .. msg) end");
            Until(() => log.Contains("[Lua] TryToChangeScene login"));
            AssetsUpdater updater = AssetsUpdater.Instance();
            bool need = false, done = false;
            string error = null;
            updater.needSencodPackage(b => need = b);
            Assert.True(need);
            updater.StratSencodPackage(false, () => done = true, (p, num, per) => { }, e => error = e);
            Until(() => log.Any(l => l.StartsWith("[Lua] OpenDownloadFrame 下载更多资源")));

            // While couldContinue is false, DownloadSecond starts no download, so ten frames later
            // the file is still missing.
            updater.couldContinue = false;
            updater.DownloadSecond();
            EngineLoop.Run(10);
            Assert.False(File.Exists(second));

            updater.couldContinue = true;
            // A failed download reaches the error action; the next try downloads.
            string served = Directory.GetFiles(ServerFile("AB"), "fishscene_*.bundle").Single();
            // Hiding the served file makes the download fail; it is put back before the retry.
            File.Move(served, served + ".away");
            updater.DownloadSecond();
            Until(() => error != null);
            File.Move(served + ".away", served);
            updater.DownloadSecond();
            Until(() => done);
            Assert.True(File.Exists(second));
            // During and after the download, the loading panel shows the second package's progress
            // text.
            Assert.StartsWith("分包资源下载中", Find<Text>("CommonLoadingPanel/Text").text);
        }
    }
}
