/*
 * Exposes TriggerLuaBehaviour to Lua through xLua: instances get an Init method and the class
 * table gets a no-argument constructor. Callbacks find the ObjectTranslator for the state and
 * raise C# exceptions again as Lua errors.
 */
using System;
using XLua;
using LuaAPI = XLua.LuaDLL.Lua;
using LuaCSFunction = XLua.LuaDLL.lua_CSFunction;
using RealStatePtr = System.IntPtr;

namespace XLua.CSObjectWrap
{
    public class XLuaExtensionTriggerLuaBehaviourWrap
    {
        public static void __Register(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            Type type = typeof(XLuaExtension.TriggerLuaBehaviour);
            // One method and no accessors, matching the single registration that follows.
            Utils.BeginObjectRegister(type, L, translator, 0, 1, 0, 0, -1);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "Init", _m_Init);
            Utils.EndObjectRegister(type, L, translator, null, null, null, null, null);

            // No static functions are registered, so the class field count stays at 1.
            Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);
            Utils.EndClassRegister(type, L, translator);
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int __CreateInstance(RealStatePtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Any constructor argument makes this check fail, and the call ends in the
                // argument error below.
                if (LuaAPI.lua_gettop(L) == 1)
                {
                    var instance = new XLuaExtension.TriggerLuaBehaviour();
                    translator.Push(L, (object)instance);
                    return 1;
                }
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to XLuaExtension.TriggerLuaBehaviour constructor!");
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _m_Init(RealStatePtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Extra Lua arguments after slot 1 are ignored; only the target behaviour is read
                // before Init runs.
                var behaviour = (XLuaExtension.TriggerLuaBehaviour)translator.FastGetCSObj(L, 1);
                behaviour.Init();
                return 0;
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }
    }
}
