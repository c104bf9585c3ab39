/*
 * Exposes Trigger2DLuaBehaviour to Lua: instances get a single Init method, and the class table
 * gets a no-argument constructor. Each callback resolves the ObjectTranslator for the Lua state
 * and turns C# exceptions into Lua errors.
 */
using System;
using XLua;
using LuaAPI = XLua.LuaDLL.Lua;
using LuaCSFunction = XLua.LuaDLL.lua_CSFunction;
using RealStatePtr = System.IntPtr;

namespace XLua.CSObjectWrap
{
    public class XLuaExtensionTrigger2DLuaBehaviourWrap
    {
        public static void __Register(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            Type type = typeof(XLuaExtension.Trigger2DLuaBehaviour);
            // The counts match the single Init registration: one method and no getters or setters.
            Utils.BeginObjectRegister(type, L, translator, 0, 1, 0, 0, -1);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "Init", _m_Init);
            Utils.EndObjectRegister(type, L, translator, null, null, null, null, null);

            // The class field count is 1 because no static function is added, unlike the UGUI
            // wrappers that register Bind and pass 2.
            Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);
            Utils.EndClassRegister(type, L, translator);
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int __CreateInstance(RealStatePtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Only a constructor call with no arguments, leaving one stack value, creates an
                // instance.
                if (LuaAPI.lua_gettop(L) == 1)
                {
                    var instance = new XLuaExtension.Trigger2DLuaBehaviour();
                    translator.Push(L, (object)instance);
                    return 1;
                }
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to XLuaExtension.Trigger2DLuaBehaviour constructor!");
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _m_Init(RealStatePtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Slot 1 is the behaviour called with colon syntax; Init reads nothing else and
                // returns no values to Lua.
                var behaviour = (XLuaExtension.Trigger2DLuaBehaviour)translator.FastGetCSObj(L, 1);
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
