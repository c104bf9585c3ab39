/*
 * Exposes UGUIDragLuaBehaviour to Lua. Instances get OnDrag, and the class table gets a
 * no-argument constructor and the static Bind. Bind attaches the component to a GameObject or
 * reuses an existing one, and sets its drag callback. Exceptions inside callbacks are reported as
 * Lua errors.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using XLua;
using LuaAPI = XLua.LuaDLL.Lua;
using LuaCSFunction = XLua.LuaDLL.lua_CSFunction;
using RealStatePtr = System.IntPtr;

namespace XLua.CSObjectWrap
{
    public class XLuaExtensionUGUIDragLuaBehaviourWrap
    {
        public static void __Register(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            Type type = typeof(XLuaExtension.UGUIDragLuaBehaviour);
            // Only OnDrag is registered on instances, so the method count is 1.
            Utils.BeginObjectRegister(type, L, translator, 0, 1, 0, 0, -1);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "OnDrag", _m_OnDrag);
            Utils.EndObjectRegister(type, L, translator, null, null, null, null, null);

            // Count 2 is one more than in wrappers without static functions, which accounts for
            // Bind.
            Utils.BeginClassRegister(type, L, __CreateInstance, 2, 0, 0);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "Bind", _m_Bind_xlua_st_);
            Utils.EndClassRegister(type, L, translator);
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int __CreateInstance(RealStatePtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // A call carrying any constructor argument skips this branch and reaches the
                // argument error.
                if (LuaAPI.lua_gettop(L) == 1)
                {
                    var instance = new XLuaExtension.UGUIDragLuaBehaviour();
                    translator.Push(L, (object)instance);
                    return 1;
                }
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to XLuaExtension.UGUIDragLuaBehaviour constructor!");
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _m_Bind_xlua_st_(RealStatePtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Static dot call: slot 1 is the GameObject and slot 2 the Lua drag function.
                // Calling Bind again on the same object replaces the earlier function instead of
                // adding a second one.
                var go = (GameObject)translator.GetObject(L, 1, typeof(GameObject));
                var actionDrag = translator.GetDelegate<Action<PointerEventData>>(L, 2);
                var result = XLuaExtension.UGUIDragLuaBehaviour.Bind(go, actionDrag);
                translator.Push(L, (object)result);
                return 1;
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _m_OnDrag(RealStatePtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                var behaviour = (XLuaExtension.UGUIDragLuaBehaviour)translator.FastGetCSObj(L, 1);
                // Slot 2 must convert to PointerEventData; the bound function receives that object
                // unchanged.
                var eventData = (PointerEventData)translator.GetObject(L, 2, typeof(PointerEventData));
                behaviour.OnDrag(eventData);
                return 0;
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }
    }
}
