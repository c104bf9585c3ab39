// Stands in for xLua's LuaDLL (the native Lua API as the wraps call it), on Lua 5.4 from KeraLua.
using System;
using KLua = KeraLua.Lua;

namespace XLua.LuaDLL
{
    /// <summary>A C# function callable from Lua: reads its arguments from the stack, pushes results.</summary>
    public delegate int lua_CSFunction(IntPtr L);

    public static class Lua
    {
        internal static KLua S(IntPtr L)
        {
            return ObjectTranslatorPool.Instance.State(L);
        }

        public static int lua_gettop(IntPtr L)
        {
            return S(L).GetTop();
        }

        /// <summary>
        /// Raises a Lua error with msg once the running C# function returns (a longjmp across
        /// managed frames is not safe, so the call trampoline raises it).
        /// </summary>
        public static int luaL_error(IntPtr L, string msg)
        {
            ObjectTranslatorPool.Instance.Find(L).SetPendingError(msg);
            return 0;
        }

        public static LuaTypes lua_type(IntPtr L, int idx)
        {
            return (LuaTypes)(int)S(L).Type(idx);
        }

        public static bool lua_isnil(IntPtr L, int idx)
        {
            return S(L).Type(idx) == KeraLua.LuaType.Nil;
        }

        public static string lua_tostring(IntPtr L, int idx)
        {
            return S(L).ToString(idx, false);
        }

        public static double lua_tonumber(IntPtr L, int idx)
        {
            return S(L).ToNumber(idx);
        }

        public static int xlua_tointeger(IntPtr L, int idx)
        {
            return (int)lua_toint64(L, idx);
        }

        public static long lua_toint64(IntPtr L, int idx)
        {
            KLua s = S(L);
            return s.IsInteger(idx) ? s.ToInteger(idx) : (long)s.ToNumber(idx);
        }

        public static bool lua_isint64(IntPtr L, int idx)
        {
            KLua s = S(L);
            return s.Type(idx) == KeraLua.LuaType.Number && s.IsInteger(idx);
        }

        public static bool lua_toboolean(IntPtr L, int idx)
        {
            return S(L).ToBoolean(idx);
        }

        public static byte[] lua_tobytes(IntPtr L, int idx)
        {
            KLua s = S(L);
            return s.Type(idx) == KeraLua.LuaType.String ? s.ToBuffer(idx, false) : null;
        }

        public static bool xlua_is_eq_str(IntPtr L, int idx, string str)
        {
            KLua s = S(L);
            return s.Type(idx) == KeraLua.LuaType.String && s.ToString(idx, false) == str;
        }

        public static void lua_pushboolean(IntPtr L, bool b)
        {
            S(L).PushBoolean(b);
        }

        public static void lua_pushstring(IntPtr L, string str)
        {
            if (str == null)
            {
                S(L).PushNil();
            }
            else
            {
                S(L).PushString(str);
            }
        }

        public static void lua_pushnumber(IntPtr L, double number)
        {
            S(L).PushNumber(number);
        }

        public static void xlua_pushinteger(IntPtr L, int value)
        {
            S(L).PushInteger(value);
        }

        // The native Lua C modules of the game (lua-rapidjson, LPeg, pbc) are not available here;
        // each loader gives a plain module table naming the module.
        public static int LoadRapidJson(IntPtr L)
        {
            return PushModule(L, "rapidjson");
        }

        public static int LoadLpeg(IntPtr L)
        {
            return PushModule(L, "lpeg");
        }

        public static int LoadProtobuf_c(IntPtr L)
        {
            return PushModule(L, "protobuf.c");
        }

        static int PushModule(IntPtr L, string name)
        {
            KLua s = S(L);
            s.NewTable();
            s.PushString(name);
            s.SetField(-2, "_NAME");
            return 1;
        }
    }
}
