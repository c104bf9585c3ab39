/*
 * Runs Lua chunks in a fresh LuaEnv and checks that the C# features exposed to Lua behave as Lua
 * code sees them: the repeating Timer, the UGUI event bindings, AppData.DeviceId read by
 * reflection, and NetObjectUtil turning a packed byte blob into Lua tables. Each test calls NewEnv
 * first, which resets the shared engine loop and moves Application.persistentDataPath to a new
 * temporary folder. Dispose restores the path captured when the instance was built. Time only
 * passes through EngineLoop.Run, so timer results depend on the frames run.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using XLua;
using XLuaExtension;
using Xunit;

namespace NorvaBex.Tests
{
    /// <summary>
    /// Every class in the "Engine" collection shares the static EngineLoop and Application state,
    /// and xUnit never runs tests of one collection in parallel.
    /// </summary>
    [Collection("Engine")]
    public class LuaTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so this is the path in force before that
        /// test's NewEnv changed it.
        /// </summary>
        readonly string persistent = Application.persistentDataPath;

        public void Dispose()
        {
            Application.persistentDataPath = persistent;
        }

        /// <summary>
        /// Returns an environment the caller must dispose (every test wraps it in using). The loop
        /// is reset before the LuaEnv exists, so timers from earlier tests cannot fire into it.
        /// </summary>
        static LuaEnv NewEnv()
        {
            EngineLoop.Reset();
            // A folder of this run only: other test runs on the machine keep their own PlayerPrefs.
            Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "norvabex-lua-" + Guid.NewGuid().ToString("N"));
            return new LuaEnv();
        }

        [Fact]
        public void TimerWrapRunsCallbackRepeatThenDoneAndClearStops()
        {
            using (var env = NewEnv())
            {
                // The first timer has interval 0.1, three repeats and a done callback. The second
                // has repeat count 0 and adds 100 per call. The third is cleared right after Init
                // and adds 1000 per call. The last Init passes a string as the interval and is
                // wrapped in pcall, so the wrapper's argument error comes back in ok and err.
                env.DoString(@"
                    calls, done = 0, 0
                    local Timer = CS.XLuaExtension.Timer.MB_Timer
                    Timer():Init(function() calls = calls + 1 end, 0.1, 3, true, function() done = done + 1 end)
                    Timer():Init(function() calls = calls + 100 end, 0.5, 0)
                    local t = Timer()
                    t:Init(function() calls = calls + 1000 end, 0.1, 5)
                    t:Clear()
                    ok, err = pcall(function() Timer():Init(function() end, 'soon') end)");
                // calls ending at exactly 3 shows that within these 30 frames only the first timer
                // fired, three times, and neither the repeat-0 timer nor the cleared one added
                // anything.
                EngineLoop.Run(30);
                Assert.Equal(3L, env.Global.Get<long>("calls"));
                Assert.Equal(1L, env.Global.Get<long>("done"));
                Assert.False(env.Global.Get<bool>("ok"));
                Assert.Contains("invalid arguments to XLuaExtension.Timer.MB_Timer.Init!", env.Global.Get<string>("err"));
            }
        }

        [Fact]
        public void UguiBindCallsLuaFunctionWithTheEvent()
        {
            using (var env = NewEnv())
            {
                // DoString returns the chunk's results as object[]; element 0 is the GameObject
                // the chunk returned, already typed as a UnityEngine.GameObject.
                var go = (GameObject)env.DoString(@"
                    got = {}
                    local go = CS.UnityEngine.GameObject('button')
                    CS.XLuaExtension.UGUIClickLuaBehaviour.Bind(go, function(e) got.click = e end)
                    CS.XLuaExtension.UGUIDragLuaBehaviour.Bind(go, function(e) got.drag = e end)
                    CS.XLuaExtension.UGUIPointerDownLuaBehaviour.Bind(go, function(e) got.down = e end)
                    CS.XLuaExtension.UGUIPointerEnterLuaBehaviour.Bind(go, function(e) got.enter = e end)
                    return go")[0];
                // A PointerEventData without an EventSystem is enough because the handlers are
                // called directly, not routed by an event system.
                var e = new PointerEventData(null);
                go.GetComponent<UGUIClickLuaBehaviour>().OnPointerClick(e);
                go.GetComponent<UGUIDragLuaBehaviour>().OnDrag(e);
                go.GetComponent<UGUIPointerDownLuaBehaviour>().OnPointerDown(e);
                go.GetComponent<UGUIPointerEnterLuaBehaviour>().OnPointerEnter(e);
                var got = env.Global.Get<LuaTable>("got");
                foreach (var key in new[] { "click", "drag", "down", "enter" })
                {
                    // Assert.Same proves each Lua callback received this very instance, not a
                    // copy.
                    Assert.Same(e, got.Get<PointerEventData>(key));
                }
            }
        }

        [Fact]
        public void DeviceIdByReflectionIsStableAndSaved()
        {
            using (var env = NewEnv())
            {
                // The prefs live in this test's own persistent folder; deleting them makes
                // AppData.Init start with no stored deviceId.
                PlayerPrefs.DeleteAll();
                AppData.Init();
                // Both reads happen in one chunk, so equal values show the property is stable
                // without anything being reset between them.
                object[] ids = env.DoString("return CS.AppData.DeviceId, CS.AppData.DeviceId");
                Assert.False(string.IsNullOrEmpty((string)ids[0]));
                Assert.Equal(ids[0], ids[1]);
                Assert.Equal(ids[0], PlayerPrefs.GetString("deviceId"));
            }
        }

        /// <summary>
        /// The blob is big-endian throughout. It holds a 16-bit property count, then name, 16-bit
        /// code and value per property, then a record count and the records. A record is its name,
        /// a column count, one code per column, a row count and the rows. Here: hp with code 2 and
        /// a four-byte int of 100, name with code 7 and the string "Ann". The one record is "items"
        /// with columns coded 1 and 7 and rows (5,"a") and (6,"b").
        /// </summary>
        [Fact]
        public void BuildNetObjectFillsPropertiesAndRecords()
        {
            var blob = new MemoryStream();
            var w = new BinaryWriter(blob);
            // HostToNetworkOrder swaps the short to big-endian before BinaryWriter writes it, so 2
            // is written as bytes 00 02.
            Action<short> i16 = v => w.Write(IPAddress.HostToNetworkOrder(v));
            // Strings carry their UTF-8 byte length, not their character count, as a 16-bit
            // prefix; "Ann" becomes 00 03 41 6E 6E.
            Action<string> str = v => { byte[] b = Encoding.UTF8.GetBytes(v); i16((short)b.Length); w.Write(b); };
            i16(2);
            str("hp"); i16(2); w.Write(IPAddress.HostToNetworkOrder(100));
            str("name"); i16(7); str("Ann");
            i16(1);
            // BuildRecord reads the records block after its count.
            int at = (int)blob.Position;
            str("items"); i16(2); i16(1); i16(7);
            i16(2);
            i16(5); str("a");
            i16(6); str("b");
            using (var env = NewEnv())
            {
                // xLua hands a byte[] to Lua as a string, which is why the chunk can later call
                // blob:sub.
                env.Global.Set("blob", blob.ToArray());
                env.Global.Set("at", at);
                env.DoString(@"
                    local U = CS.NorvaBex.GameClient.NetObjectUtil
                    U.TableCreator = function() return {} end
                    U.RecordCreator = function(name, types)
                        return { name = name, rows = {}, AddRow = function(self, row) self.rows[#self.rows + 1] = row end }
                    end
                    obj = U.BuildNetObject({ records = {} }, blob)");
                Assert.Equal(100L, env.DoString("return obj.hp")[0]);
                Assert.Equal("Ann", env.DoString("return obj.name")[0]);
                // "items 2 6 b" traces the record: two rows, and the second row is (6, "b").
                Assert.Equal("items 2 6 b", env.DoString(
                    "local r = obj.records.items return r.name .. ' ' .. #r.rows .. ' ' .. r.rows[2][1] .. ' ' .. r.rows[2][2]")[0]);
                // Lua strings index from 1, so sub(at + 1) starts at byte offset at, just past the
                // record count. The count 1 is passed as an argument instead, and the result must
                // match the full parse.
                Assert.Equal("items 2 6 b", env.DoString("local r = CS.NorvaBex.GameClient.NetObjectUtil.BuildRecord({ records = {} }, 1, blob:sub(at + 1)).records.items "
                    + "return r.name .. ' ' .. #r.rows .. ' ' .. r.rows[2][1] .. ' ' .. r.rows[2][2]")[0]);
            }
        }
    }
}
