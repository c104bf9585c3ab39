/*
 * Makes MB_Timer usable from Lua through xLua. __Register fills the instance metatable with Init,
 * Clear and getter/setter pairs for duration, scale and updateFunc, then puts a constructor on the
 * class table. Each callback looks up the ObjectTranslator for the Lua state, takes the timer from
 * stack slot 1 and converts the remaining slots to C# values. It then calls the member and pushes
 * at most one result. A C# exception is caught and raised again as a Lua error, so it does not
 * cross the native call boundary.
 */
using System;
using XLua;
using LuaAPI = XLua.LuaDLL.Lua;
using LuaCSFunction = XLua.LuaDLL.lua_CSFunction;
using RealStatePtr = System.IntPtr;

namespace XLua.CSObjectWrap
{
    public class XLuaExtensionTimerMB_TimerWrap
    {
        /// <summary>
        /// Object members go between BeginObjectRegister and EndObjectRegister, and class members
        /// between BeginClassRegister and EndClassRegister; each pair has to stay balanced and in
        /// this order.
        /// </summary>
        public static void __Register(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            Type type = typeof(XLuaExtension.Timer.MB_Timer);
            // The counts 2, 3 and 3 match the method, getter and setter registrations below and
            // must change with them when members are added or removed.
            Utils.BeginObjectRegister(type, L, translator, 0, 2, 3, 3, -1);

            // Init is one Lua name for all four overloads; _m_Init picks among them by argument
            // count and slot types.
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "Init", _m_Init);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "Clear", _m_Clear);

            // Getters and setters share Lua names, so reading timer.duration goes through
            // _g_get_duration and assigning it goes through _s_set_duration.
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "duration", _g_get_duration);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "scale", _g_get_scale);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "updateFunc", _g_get_updateFunc);

            Utils.RegisterFunc(L, Utils.SETTER_IDX, "duration", _s_set_duration);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "scale", _s_set_scale);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "updateFunc", _s_set_updateFunc);

            Utils.EndObjectRegister(type, L, translator, null, null, null, null, null);

            // The class table carries only the constructor; this type exposes no static members.
            Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);
            Utils.EndClassRegister(type, L, translator);
        }

        /// <summary>
        /// MonoPInvokeCallback lets this static method be handed to native Lua as a C function
        /// under ahead-of-time compilation.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int __CreateInstance(RealStatePtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Exactly one stack value means the constructor got no arguments; any argument
                // skips this branch and ends in the argument error.
                if (LuaAPI.lua_gettop(L) == 1)
                {
                    var instance = new XLuaExtension.Timer.MB_Timer();
                    translator.Push(L, (object)instance);
                    return 1;
                }
            }
            catch (Exception e)
            {
                // luaL_error raises a Lua error with the exception text appended, so a Lua pcall
                // or error handler sees the C# failure.
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to XLuaExtension.Timer.MB_Timer constructor!");
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _m_Init(RealStatePtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Slot 1 holds the object the method was called on with colon syntax, as in
                // timer:Init(...); real arguments start at slot 2.
                var timer = (XLuaExtension.Timer.MB_Timer)translator.FastGetCSObj(L, 1);
                // argCount includes that self slot, so a Lua call with two arguments gives 3.
                int argCount = LuaAPI.lua_gettop(L);

                // Overloads are tried from longest to shortest, and the first whose count and slot
                // types match wins. For example, timer:Init(f, 0.5, 3, false, done) gives 6 slots
                // and calls the five-parameter form.
                if (argCount == 6 && translator.Assignable<Action>(L, 2)
                    && LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 3)
                    && LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 4)
                    && LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 5)
                    && translator.Assignable<Action>(L, 6))
                {
                    Action callObj = translator.GetDelegate<Action>(L, 2);
                    float duration = (float)LuaAPI.lua_tonumber(L, 3);
                    // The repeat slot only has to be a Lua number; xlua_tointeger turns it into an
                    // int.
                    int repeat = LuaAPI.xlua_tointeger(L, 4);
                    bool scale = LuaAPI.lua_toboolean(L, 5);
                    Action func = translator.GetDelegate<Action>(L, 6);
                    timer.Init(callObj, duration, repeat, scale, func);
                    return 0;
                }
                if (argCount == 5 && translator.Assignable<Action>(L, 2)
                    && LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 3)
                    && LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 4)
                    && LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 5))
                {
                    Action callObj = translator.GetDelegate<Action>(L, 2);
                    float duration = (float)LuaAPI.lua_tonumber(L, 3);
                    int repeat = LuaAPI.xlua_tointeger(L, 4);
                    bool scale = LuaAPI.lua_toboolean(L, 5);
                    timer.Init(callObj, duration, repeat, scale);
                    return 0;
                }
                if (argCount == 4 && translator.Assignable<Action>(L, 2)
                    && LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 3)
                    && LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 4))
                {
                    Action callObj = translator.GetDelegate<Action>(L, 2);
                    float duration = (float)LuaAPI.lua_tonumber(L, 3);
                    int repeat = LuaAPI.xlua_tointeger(L, 4);
                    timer.Init(callObj, duration, repeat);
                    return 0;
                }
                // Shortest form: timer:Init(f, 2) gives 3 slots and lands here, so MB_Timer.Init
                // uses its defaults of repeat 1, scale true and no finish callback.
                if (argCount == 3 && translator.Assignable<Action>(L, 2)
                    && LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 3))
                {
                    Action callObj = translator.GetDelegate<Action>(L, 2);
                    float duration = (float)LuaAPI.lua_tonumber(L, 3);
                    timer.Init(callObj, duration);
                    return 0;
                }
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            // Any other count or a wrong slot type, such as a string duration, ends here.
            return LuaAPI.luaL_error(L, "invalid arguments to XLuaExtension.Timer.MB_Timer.Init!");
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _m_Clear(RealStatePtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                var timer = (XLuaExtension.Timer.MB_Timer)translator.FastGetCSObj(L, 1);
                timer.Clear();
                return 0;
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _g_get_duration(RealStatePtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                var timer = (XLuaExtension.Timer.MB_Timer)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushnumber(L, timer.duration);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            // Getters return 1 because they leave exactly one value on the stack.
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _g_get_scale(RealStatePtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                var timer = (XLuaExtension.Timer.MB_Timer)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushboolean(L, timer.scale);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _g_get_updateFunc(RealStatePtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                var timer = (XLuaExtension.Timer.MB_Timer)translator.FastGetCSObj(L, 1);
                // Pushes the current delegate, which Init replaced with its first argument and
                // Clear set to null.
                translator.Push(L, (object)timer.updateFunc);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _s_set_duration(RealStatePtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                var timer = (XLuaExtension.Timer.MB_Timer)translator.FastGetCSObj(L, 1);
                // Setters read the new value from slot 2, with slot 1 being the timer; the Lua
                // number is narrowed from double to float.
                timer.duration = (float)LuaAPI.lua_tonumber(L, 2);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _s_set_scale(RealStatePtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                var timer = (XLuaExtension.Timer.MB_Timer)translator.FastGetCSObj(L, 1);
                // lua_toboolean follows Lua truthiness, so any value except nil and false sets
                // scale to true, including 0.
                timer.scale = LuaAPI.lua_toboolean(L, 2);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _s_set_updateFunc(RealStatePtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                var timer = (XLuaExtension.Timer.MB_Timer)translator.FastGetCSObj(L, 1);
                // Replacing updateFunc on a running timer changes what the next tick calls. If it
                // becomes null, ticks still count toward the repeat total, because Update invokes
                // it with ?. and increments regardless.
                timer.updateFunc = translator.GetDelegate<Action>(L, 2);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }
    }
}
