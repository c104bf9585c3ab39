/*
 * Runs the program's real start-up and checks its observable order, progress bar, dialogs and Lua
 * hooks through the log messages it writes. StartupHarness.Start stands in for a new process: it
 * clears the plain singletons, finds the project root holding Assets/_Dev/Lua/Main.lua, uses the
 * per-test persistent folder, may write a Lua patch there, and points the default web proxy at the
 * HTTP server or at a closed port. Start builds the start scene and leaves the running to Until,
 * which ticks the engine loop. Dispose puts the proxy back, clears the singletons again and
 * deletes the persistent folder. Each test first calls Start, then waits for log lines and
 * compares their positions with Index.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using GameServer;
using NorvaBex.GameClient;
using NorvaBex.GameClient.Network;
using NorvaBex.Player;
using PlatformSDK;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using Xunit;

namespace NorvaBex.Tests
{
    // Runs the program's start-up: Player's start scene, with the resource stand-in (or a closed
    // port) as the HTTP proxy, in the engine's frame loop.
    public abstract class StartupHarness : IDisposable
    {
        /// <summary>
        /// Started once and shared; only the folder it serves is changed by each Start.
        /// </summary>
        protected static Server server;
        protected readonly List<string> log = new List<string>();
        /// <summary>
        /// Unique for each test instance, and the same for every Start call in that test.
        /// </summary>
        protected readonly string persistent = Path.Combine(Path.GetTempPath(), "norvabex-startup-" + Guid.NewGuid().ToString("N"));
        protected string root;
        // The resource folder the server serves (its own www when null).
        protected string www;

        // A new process on this test's persistent folder (kept across calls, like a device's).
        protected void Start(bool serverUp = true, string luaPatch = null, AssetSourceType source = AssetSourceType.EditorAssets)
        {
            EngineLoop.Reset();
            log.Clear();
            NewSingletons();
            root = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the test binaries until the folder holding the Lua entry script is
            // found; relative paths such as the contact text read later resolve from there.
            while (!File.Exists(Path.Combine(root, "Assets/_Dev/Lua/Main.lua")))
            {
                root = Path.GetDirectoryName(root.TrimEnd('/'));
            }
            Directory.SetCurrentDirectory(root);
            Application.persistentDataPath = persistent;
            if (luaPatch != null)
            {
                // The patch goes to AB/lua_patch under the persistent folder, where the start-up
                // looks for it.
                Directory.CreateDirectory(persistent + "/AB");
                File.WriteAllText(persistent + "/AB/lua_patch", luaPatch);
            }
            if (server == null)
            {
                server = new Server(new ServerOptions { HttpPort = 0, EntryPort = 0, GatePort = 0, WwwRoot = GameServer.Program.DefaultWww() });
                server.Start();
            }
            server.Options.WwwRoot = www ?? GameServer.Program.DefaultWww();
            int port = server.HttpPort;
            if (!serverUp)
            {
                // A port that was just freed, so every HTTP request through the proxy fails to
                // connect.
                var closed = new TcpListener(IPAddress.Loopback, 0);
                closed.Start();
                port = ((IPEndPoint)closed.LocalEndpoint).Port;
                closed.Stop();
            }
            RuntimeHelpers.RunClassConstructor(typeof(UnityWebRequest).TypeHandle);
            // Only the first proxy seen is remembered, so Dispose restores the one in force before
            // this test, not one set by an earlier Start.
            proxyBefore = proxyBefore ?? WebRequest.DefaultWebProxy;
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + port);
            Application.logMessageReceived += (text, stack, type) => log.Add(text);
            StartSceneSetup.Build(PublishEnv.LAN, source);
        }

        // The start-up's plain singletons as in a new process.
        static void NewSingletons()
        {
            // Resets the static _instance of Singleton<T> for each listed type through reflection,
            // so the next Get builds a fresh one instead of reusing state from an earlier start.
            foreach (Type t in new[] { typeof(CDNMgr), typeof(ShopSortMgr), typeof(RiskController), typeof(BlockWord), typeof(URLManager) })
            {
                typeof(Singleton<>).MakeGenericType(t).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            }
        }

        IWebProxy proxyBefore;

        public void Dispose()
        {
            NewSingletons();
            if (proxyBefore != null)
            {
                WebRequest.DefaultWebProxy = proxyBefore;
            }
            if (Directory.Exists(persistent))
            {
                Directory.Delete(persistent, true);
            }
        }

        /// <summary>
        /// Like a frame pump with a fixed 15 s limit; on timeout the whole log goes into the
        /// failure message.
        /// </summary>
        protected void Until(Func<bool> done)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (!done())
            {
                Assert.True(sw.Elapsed.TotalSeconds < 15, "timed out; log:\n" + string.Join("\n", log));
                EngineLoop.Tick();
                Thread.Sleep(5);
            }
        }

        /// <summary>
        /// Returns where the line first appears in the log, failing if it never appears, so
        /// comparing two indexes checks the order of two start-up steps.
        /// </summary>
        protected int Index(string line)
        {
            int i = log.IndexOf(line);
            Assert.True(i >= 0, "not logged: " + line);
            return i;
        }

        protected static T Find<T>(string path)
        {
            return GameObject.Find(path).GetComponent<T>();
        }

        static Transform Dialog(string child)
        {
            // Transform.Find also finds inactive children, so the dialog's parts can be reached
            // while it is hidden.
            return CanvasTopRoot.Get().TopUIRoot.rectTransform.Find("AlertRoot/AlertDialog/Bg/" + child);
        }

        protected static Text DialogText()
        {
            return Dialog("InfoText").GetComponent<Text>();
        }

        protected static void Click(string button)
        {
            Dialog(button).GetComponent<Button>().onClick.Invoke();
        }
    }

    [Collection("Engine")]
    public class StartupTests : StartupHarness
    {
        /// <summary>
        /// Reads the Lua global UpdateCount, which the checks below treat as counting Lua Update
        /// calls.
        /// </summary>
        static long LuaUpdates()
        {
            return XLuaMain.Get().luaEnv.Global.Get<long>("UpdateCount");
        }

        [Fact]
        public void OneServerStartsLuaAndGoesToLogin()
        {
            Start();
            var slider = Find<Slider>("CommonLoadingPanel/Slider");
            var progress = new List<float>();
            // The slider is sampled on every poll, so its whole course up to the login scene
            // change is kept.
            Until(() =>
            {
                progress.Add(slider.value);
                return log.Contains("[Lua] TryToChangeScene login");
            });
            Assert.True(SwitchCraftMgr.Get().allOk());
            // The chain of Index comparisons fixes the start-up order: app preparation, Lua start,
            // asset loading, the scene change to login, then the channel SDK start event.
            Assert.True(Index("App.PrepareStartApp") < Index("XLuaMain.Init"));
            Assert.True(Index("XLuaMain.Init") < Index("[Lua] LoadAllAssets"));
            Assert.True(Index("[Lua] LoadAllAssets") < Index("[Lua] TryToChangeScene login"));
            Assert.True(Index("[Lua] TryToChangeScene login") < Index("[ChannelSDK] event START"));
            Assert.DoesNotContain(log, l => l.StartsWith("[Lua] OpenUI"));
            Assert.Equal("official", URLManager.Get().ChannelName);

            // The customer-service panel shows the server's contact text.
            ContactCustomerPanel.Get().gameObject.SetActive(true);
            Assert.Equal(File.ReadAllText("stubs/GameServer/www/download/contact/contact.txt"),
                ContactCustomerPanel.Get().transform.Find("BG/Content/Text").GetComponent<Text>().text);

            // Lua Update runs once a frame through UpdateManager.
            long updates = LuaUpdates();
            // Exactly five more updates over five frames means one Lua Update a frame.
            EngineLoop.Run(5);
            Assert.Equal(updates + 5, LuaUpdates());

            // The network preparation walks the bar up to 1.
            EngineLoop.Run(40);
            progress.Add(slider.value);
            Assert.Equal(1f, progress.Last());
            Assert.Contains(progress, p => p > 0f && p < 1f);
            // The bar must never move backwards between samples.
            for (int i = 1; i < progress.Count; i++)
            {
                Assert.True(progress[i] >= progress[i - 1]);
            }
        }

        [Fact]
        public void TwoServersOpenTheSelectPanelAndLuaChoosesOne()
        {
            Start();
            // Set before the first tick, so the start-up sees two servers and waits for a choice
            // instead of going to login.
            ChannelSDK.Meta["GAME_CDN_URL"] = "lan";
            Until(() => log.Contains("[Lua] CallAppendLoginServerListItem test"));
            Assert.True(Index("[Lua] OpenUI SelectLoginServerPanel true") < Index("[Lua] CallAppendLoginServerListItem official"));
            Assert.False(CommonLoadingPanel.Get().gameObject.activeSelf);
            Assert.DoesNotContain("[Lua] TryToChangeScene login", log);

            // The choice is made from Lua. The order check right after it, without a wait, shows
            // the login scene change happens within this call.
            XLuaMain.Get().luaEnv.DoString(
                "CS.NorvaBex.GameClient.Network.URLManager.Get().ChannelName = 'test'\n" +
                "CS.StartScene.Get():BeginLoginAfterSelectLoginServer()");
            Assert.True(Index("[Lua] TryToChangeScene login") < Index("[ChannelSDK] event START"));
            Assert.Equal(server.EntryPort, URLManager.Get().GetEntryPort());
        }

        [Fact]
        public void UnreachableServerListShowsTheDialogWhoseButtonCallsShowQuit()
        {
            // With the proxy on a closed port, the server list cannot be fetched.
            Start(serverUp: false);
            Text info = DialogText();
            Until(() => info.text != "");
            Assert.True(info.gameObject.activeInHierarchy);
            Assert.Equal("获取服务器参数失败，请联系客服。", info.text);
            Assert.DoesNotContain("[Lua] ShowQuit", log);

            // The button id keeps the spelling the dialog uses.
            Click("btnComfirm");
            Assert.Contains("[Lua] ShowQuit", log);
            Assert.False(info.gameObject.activeInHierarchy);
        }

        [Fact]
        public void LuaPatchRunsAfterMainAndEscapeCallsShowQuit()
        {
            // The patch logs whether the global TryToChangeScene already exists when it runs,
            // which shows Main has run first.
            Start(luaPatch: "CS.UnityEngine.Debug.Log('[Lua] patch after Main: ' .. tostring(TryToChangeScene ~= nil))");
            // Before Lua is up, Escape is logged and skipped.
            EngineLoop.PressKey(KeyCode.Escape);
            EngineLoop.Tick();
            EngineLoop.ReleaseKey(KeyCode.Escape);
            Assert.Contains("GlobalCSharpCallLua.ShowQuit: Lua is not started", log);

            Until(() => log.Contains("[Lua] LoadAllAssets"));
            Assert.True(Index("[Lua] patch after Main: true") < Index("[Lua] LoadAllAssets"));
            // Left pressed across the tick; now that Lua has loaded its assets, Escape reaches
            // Lua's ShowQuit.
            EngineLoop.PressKey(KeyCode.Escape);
            EngineLoop.Tick();
            Assert.Contains("[Lua] ShowQuit", log);
        }
    }
}
