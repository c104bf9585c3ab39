/*
 * Exposes UGUIPointerDownLuaBehaviour to Lua. Instances get OnPointerDown, and the class table
 * gets a no-argument constructor and the static Bind. Bind finds or adds the component on a
 * GameObject and gives it a Lua pointer-down function. Each callback fetches the ObjectTranslator
 * for the state and reports C# exceptions as Lua errors.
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
    public class XLuaExtensionUGUIPointerDownLuaBehaviourWrap
    {
        public static void __Register(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            Type type = typeof(XLuaExtension.UGUIPointerDownLuaBehaviour);
            // There is one instance method, OnPointerDown, hence a method count of 1 and no
            // accessors.
            Utils.BeginObjectRegister(type, L, translator, 0, 1, 0, 0, -1);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "OnPointerDown", _m_OnPointerDown);
            Utils.EndObjectRegister(type, L, translator, null, null, null, null, null);

            // The static Bind raises the class field count to 2.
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
                // Constructor arguments are not accepted; only a bare call with one stack value
                // gets through.
                if (LuaAPI.lua_gettop(L) == 1)
                {
                    var instance = new XLuaExtension.UGUIPointerDownLuaBehaviour();
                    translator.Push(L, (object)instance);
                    return 1;
                }
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to XLuaExtension.UGUIPointerDownLuaBehaviour constructor!");
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _m_Bind_xlua_st_(RealStatePtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Dot call: slot 1 is the GameObject, and slot 2 is the Lua function, converted to
                // Action<PointerEventData> on the next line.
                var go = (GameObject)translator.GetObject(L, 1, typeof(GameObject));
                var actionPointerDown = translator.GetDelegate<Action<PointerEventData>>(L, 2);
                var result = XLuaExtension.UGUIPointerDownLuaBehaviour.Bind(go, actionPointerDown);
                // The returned component can be kept in Lua; another Bind on the same object
                // reuses it and swaps the function.
                translator.Push(L, (object)result);
                return 1;
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _m_OnPointerDown(RealStatePtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                var behaviour = (XLuaExtension.UGUIPointerDownLuaBehaviour)translator.FastGetCSObj(L, 1);
                // Running this from Lua invokes the bound function with the given
                // PointerEventData, as a real press would through IPointerDownHandler.
                var eventData = (PointerEventData)translator.GetObject(L, 2, typeof(PointerEventData));
                behaviour.OnPointerDown(eventData);
                return 0;
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }
    }
}
