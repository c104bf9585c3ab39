using System;
using UnityEngine;
using XLua;

namespace NorvaBex.GameClient
{
    /// <summary>
    /// The C#-to-Lua bridge: each method calls the Lua global function of the same name with its
    /// arguments (returning that function's result where callers use one). While Lua is not up,
    /// or when the script has no such function, the call is logged and skipped.
    /// </summary>
    public class GlobalCSharpCallLua : MB_Singleton<GlobalCSharpCallLua>
    {
        private void Awake()
        {
            SetInstance(this);
        }

        /// <summary>Lua global IsAutoTest: true while an automated test drives the game.</summary>
        public bool IsAutoTest
        {
            get
            {
                LuaEnv env = Env("IsAutoTest");
                if (env == null)
                {
                    return false;
                }
                object value;
                env.Global.Get("IsAutoTest", out value);
                return value is bool && (bool)value;
            }
        }

        public void ShowQuit() { Call("ShowQuit"); }
        // The two flags are passed on to Lua as they are.
        public void OpenUI(string uiName, bool flag, bool flag2 = false) { Call("OpenUI", uiName, flag, flag2); }
        public void CloseUI(string uiName) { Call("CloseUI", uiName); }
        public void CLOpenUIAsyncOfS(string json) { Call("CLOpenUIAsyncOfS", json); }
        public void CallAppendLoginServerListItem(string serverName) { Call("CallAppendLoginServerListItem", serverName); }
        public void TryToChangeScene(string sceneName) { Call("TryToChangeScene", sceneName); }
        public void OpenDownloadFrame(string msg) { Call("OpenDownloadFrame", msg); }
        public void GoBackLogin() { Call("GoBackLogin"); }
        public void BindChannel(string json) { Call("BindChannel", json); }
        public void CSharpMessageSend(string msg) { Call("CSharpMessageSend", msg); }
        public void ClickChatBtn() { Call("ClickChatBtn"); }

        public void PlayAudio(string name) { Call("PlayAudio", name); }
        public void playAudio(string name) { Call("playAudio", name); }
        public void StopAudio(string name) { Call("StopAudio", name); }
        public void StopBGM(string name) { Call("StopBGM", name); }
        public void PlayLongFishAudio(string name, int kind) { Call("PlayLongFishAudio", name, kind); }
        public void PlayCatchFishAudio(int belongType) { Call("PlayCatchFishAudio", belongType); }
        public void PlayHitFishAudio(int belongType) { Call("PlayHitFishAudio", belongType); }
        public void ShakeScene(string strength) { Call("ShakeScene", strength); }

        public void OpenGameFishGain(int kind, int gold) { Call("OpenGameFishGain", kind, gold); }
        public void SetCrazyCoolDownSuccess() { Call("SetCrazyCoolDownSuccess"); }
        public void ResetLock() { Call("ResetLock"); }
        public void ShowWarAttackPanel(int seatId, bool isMine) { Call("ShowWarAttackPanel", seatId, isMine); }
        public void SetDicePoint(int point, int bet, string pokerType, Vector3 pos) { Call("SetDicePoint", point, bet, pokerType, pos); }
        public void DragonCome(int fishType) { Call("DragonCome", fishType); }
        public void BossCome(int fishType, int state, object fishInfo) { Call("BossCome", fishType, state, fishInfo); }
        public void ShowLotteryFishSpeak(int fishIndex) { Call("ShowLotteryFishSpeak", fishIndex); }
        public void SetFrozenEffect(int on) { Call("SetFrozenEffect", on); }
        public void ShowFuncFishAppear(int index) { Call("ShowFuncFishAppear", index); }
        public void ShowGoldMask(bool show) { Call("ShowGoldMask", show); }
        public void ShowLeilongDropTips(int count) { Call("ShowLeilongDropTips", count); }
        public void ShowDropTips(string itemId, string tips, int count) { Call("ShowDropTips", itemId, tips, count); }

        /// <summary>Plays a boss's death animation in Lua; returns its length in seconds (0 without Lua).</summary>
        public float openAndPlayFishDieAnim(int fishType, long moneyCount, int gunId)
        {
            object result = Call("openAndPlayFishDieAnim", fishType, moneyCount, gunId);
            return result == null ? 0f : Convert.ToSingle(result);
        }

        /// <summary>A field of an item's config row, from Lua; null without Lua.</summary>
        public string getItemConfig(string itemId, string field)
        {
            object result = Call("getItemConfig", itemId, field);
            return result == null ? null : result.ToString();
        }

        private static LuaEnv Env(string name)
        {
            XLuaMain main = XLuaMain.Get();
            if (main == null || main.luaEnv == null)
            {
                Debug.LogWarning("GlobalCSharpCallLua." + name + ": Lua is not started");
                return null;
            }
            return main.luaEnv;
        }

        /// <summary>Calls Lua global function name; returns its first result, or null.</summary>
        private static object Call(string name, params object[] args)
        {
            LuaEnv env = Env(name);
            if (env == null)
            {
                return null;
            }
            LuaFunction func;
            env.Global.Get(name, out func);
            if (func == null)
            {
                Debug.LogWarning("GlobalCSharpCallLua: no Lua function " + name);
                return null;
            }
            object[] results = func.Call(args);
            return results != null && results.Length > 0 ? results[0] : null;
        }
    }
}
