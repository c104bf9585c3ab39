/*
 * Exposes UGUIPointerEnterLuaBehaviour to Lua. Instances get OnPointerEnter, and the class table
 * gets a no-argument constructor and the static Bind. Bind attaches or reuses the component on a
 * GameObject and stores a Lua function to run when the pointer enters it. Every callback resolves
 * the ObjectTranslator for the state and turns C# exceptions into Lua errors.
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
    public class XLuaExtensionUGUIPointerEnterLuaBehaviourWrap
    {
        public static void __Register(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            Type type = typeof(XLuaExtension.UGUIPointerEnterLuaBehaviour);
            // The single instance method OnPointerEnter gives a method count of 1; no getters or
            // setters are exposed.
            Utils.BeginObjectRegister(type, L, translator, 0, 1, 0, 0, -1);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "OnPointerEnter", _m_OnPointerEnter);
            Utils.EndObjectRegister(type, L, translator, null, null, null, null, null);

            // The field count of 2 makes room for the static Bind registered next.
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
                // A bare constructor call leaves one stack value; anything more falls through to
                // the argument error.
                if (LuaAPI.lua_gettop(L) == 1)
                {
                    var instance = new XLuaExtension.UGUIPointerEnterLuaBehaviour();
                    translator.Push(L, (object)instance);
                    return 1;
                }
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to XLuaExtension.UGUIPointerEnterLuaBehaviour constructor!");
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _m_Bind_xlua_st_(RealStatePtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Slot 1 is read as a GameObject, since Bind is static and called with a dot. Slot
                // 2 becomes the Action<PointerEventData> the component will store.
                var go = (GameObject)translator.GetObject(L, 1, typeof(GameObject));
                var actionPointerEnter = translator.GetDelegate<Action<PointerEventData>>(L, 2);
                var result = XLuaExtension.UGUIPointerEnterLuaBehaviour.Bind(go, actionPointerEnter);
                // The pushed component is the one now holding the function; binding again on the
                // same GameObject overwrites it.
                translator.Push(L, (object)result);
                return 1;
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _m_OnPointerEnter(RealStatePtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                var behaviour = (XLuaExtension.UGUIPointerEnterLuaBehaviour)translator.FastGetCSObj(L, 1);
                // Invoking this from Lua calls the bound enter function directly with the
                // PointerEventData from slot 2, the same call the event system makes.
                var eventData = (PointerEventData)translator.GetObject(L, 2, typeof(PointerEventData));
                behaviour.OnPointerEnter(eventData);
                return 0;
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }
    }
}
