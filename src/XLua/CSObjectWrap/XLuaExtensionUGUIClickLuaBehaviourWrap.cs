/*
 * Exposes UGUIClickLuaBehaviour to Lua. Instances get Init and OnPointerClick, and the class table
 * gets a no-argument constructor plus the static Bind. Bind takes a GameObject and a Lua function
 * and returns the component that will call that function on clicks. Exceptions inside any callback
 * come back to Lua as errors.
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
    public class XLuaExtensionUGUIClickLuaBehaviourWrap
    {
        public static void __Register(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            Type type = typeof(XLuaExtension.UGUIClickLuaBehaviour);
            // Two instance methods are registered below, so the method count is 2 and both
            // accessor counts are 0.
            Utils.BeginObjectRegister(type, L, translator, 0, 2, 0, 0, -1);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "Init", _m_Init);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "OnPointerClick", _m_OnPointerClick);
            Utils.EndObjectRegister(type, L, translator, null, null, null, null, null);

            // The field count is 2, not the 1 used by wrappers without static functions, because
            // Bind is added to the class table.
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
                if (LuaAPI.lua_gettop(L) == 1)
                {
                    var instance = new XLuaExtension.UGUIClickLuaBehaviour();
                    translator.Push(L, (object)instance);
                    return 1;
                }
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to XLuaExtension.UGUIClickLuaBehaviour constructor!");
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _m_Bind_xlua_st_(RealStatePtr L)
        {
            try
            {
                // Bind is static, so slot 1 is the GameObject argument rather than a self object;
                // Lua calls it with a dot, as in UGUIClickLuaBehaviour.Bind(go, fn).
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                var go = (GameObject)translator.GetObject(L, 1, typeof(GameObject));
                // The Lua function in slot 2 becomes an Action<PointerEventData>. The component
                // stores that delegate, so the function stays referenced for as long as it remains
                // bound.
                var action = translator.GetDelegate<Action<PointerEventData>>(L, 2);
                var result = XLuaExtension.UGUIClickLuaBehaviour.Bind(go, action);
                // Pushes the found or added component so Lua can keep it or call its members.
                translator.Push(L, (object)result);
                return 1;
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _m_Init(RealStatePtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                var behaviour = (XLuaExtension.UGUIClickLuaBehaviour)translator.FastGetCSObj(L, 1);
                behaviour.Init();
                return 0;
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _m_OnPointerClick(RealStatePtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                var behaviour = (XLuaExtension.UGUIClickLuaBehaviour)translator.FastGetCSObj(L, 1);
                // Calling this from Lua runs the bound click function with the given event data,
                // the same path the event system takes through IPointerClickHandler.
                var eventData = (PointerEventData)translator.GetObject(L, 2, typeof(PointerEventData));
                behaviour.OnPointerClick(eventData);
                return 0;
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }
    }
}
