/*
 * Exposes BGCcWithCursor instances to Lua through xLua. __Register builds the type's metatable
 * with three methods and two read-only properties, and installs a constructor that refuses to run.
 * Each callback finds the translator for the Lua state, reads the target object from stack slot 1,
 * and checks the argument count and Lua types to choose an overload. It then calls the C# member,
 * pushes the results and returns how many values it pushed. A C# exception becomes a Lua error
 * carrying the exception text, and any argument shape that matches no overload raises an "invalid
 * arguments" error.
 */
namespace XLua.CSObjectWrap
{
    using System;
    using System.Runtime.CompilerServices;
    using XLua;
    using XLua.LuaDLL;

    public class BansheeGzBGSplineComponentsBGCcWithCursorWrap
    {
        public static void __Register(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            System.Type type = typeof(BansheeGz.BGSpline.Components.BGCcWithCursor);
            // The counts 3 and 2 match the method and getter registrations that follow, so adding
            // or removing a registration means updating these numbers as well.
            Utils.BeginObjectRegister(type, L, translator, 0, 3, 2, 0);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "LerpQuaternion", new lua_CSFunction(_m_LerpQuaternion));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "LerpVector", new lua_CSFunction(_m_LerpVector));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetT", new lua_CSFunction(_m_GetT));
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "Cursor", new lua_CSFunction(_g_get_Cursor));
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "Error", new lua_CSFunction(_g_get_Error));
            Utils.EndObjectRegister(type, L, translator, null, null, null, null, null);
            // Static registration passes __CreateInstance as the creator, so calling the type as a
            // constructor from Lua ends in that function's error.
            Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);
            Utils.EndClassRegister(type, L, translator);
        }

        [MonoPInvokeCallback(typeof(lua_CSFunction))]
        private static int __CreateInstance(IntPtr L)
        {
            // Always raises a Lua error, so Lua scripts cannot construct this type and can only
            // work with instances pushed from C#.
            return Lua.luaL_error(L, "BansheeGz.BGSpline.Components.BGCcWithCursor does not have a constructor!");
        }
        
        [MonoPInvokeCallback(typeof(lua_CSFunction))]
        private static int _m_LerpQuaternion(IntPtr L)
        {
            // The count includes the receiver in slot 1, so obj:LerpQuaternion("rot", 2) gives 3
            // and obj:LerpQuaternion("rot") gives 2.
            int gen_param_count = Lua.lua_gettop(L);
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // If slot 1 holds something other than a BGCcWithCursor, the cast throws and the
                // catch below turns that into a Lua error.
                BansheeGz.BGSpline.Components.BGCcWithCursor gen_to_be_invoked = (BansheeGz.BGSpline.Components.BGCcWithCursor)translator.FastGetCSObj(L, 1);
                
                // Slot 2 may be nil as well as a string; in that case lua_tostring yields a null
                // property name, which is passed on unchanged.
                if(gen_param_count == 3&& (Lua.lua_isnil(L, 2) || Lua.lua_type(L, 2) == LuaTypes.LUA_TSTRING)&&LuaTypes.LUA_TNUMBER == Lua.lua_type(L, 3))
                {
                    string _propertyName = Lua.lua_tostring(L, 2);
                    int _n = Lua.xlua_tointeger(L, 3);
                    
                    
                        UnityEngine.Quaternion gen_ret = gen_to_be_invoked.LerpQuaternion( _propertyName, _n );
                        translator.PushUnityEngineQuaternion(L, gen_ret);
                    return 1;
                }
                // With no index argument, the call uses -1, so obj:LerpQuaternion("rot") becomes
                // LerpQuaternion("rot", -1).
                if(gen_param_count == 2&& (Lua.lua_isnil(L, 2) || Lua.lua_type(L, 2) == LuaTypes.LUA_TSTRING))
                {
                    string _propertyName = Lua.lua_tostring(L, 2);
                    int _n = -1;
                    
                    
                        UnityEngine.Quaternion gen_ret = gen_to_be_invoked.LerpQuaternion( _propertyName, _n );
                        translator.PushUnityEngineQuaternion(L, gen_ret);
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                // The exception's full ToString text, including the stack trace, is appended to
                // the Lua error message.
                return Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached only when no branch matched, for example a number in slot 2 or four
            // arguments in total.
            return Lua.luaL_error(L, "invalid arguments to BansheeGz.BGSpline.Components.BGCcWithCursor.LerpQuaternion!");
            
        }
        
        [MonoPInvokeCallback(typeof(lua_CSFunction))]
        private static int _m_LerpVector(IntPtr L)
        {
            int gen_param_count = Lua.lua_gettop(L);
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BansheeGz.BGSpline.Components.BGCcWithCursor gen_to_be_invoked = (BansheeGz.BGSpline.Components.BGCcWithCursor)translator.FastGetCSObj(L, 1);
                
                // Uses the same overload rules as LerpQuaternion; only the return type differs,
                // and the result is pushed as a Vector3.
                if(gen_param_count == 3&& (Lua.lua_isnil(L, 2) || Lua.lua_type(L, 2) == LuaTypes.LUA_TSTRING)&&LuaTypes.LUA_TNUMBER == Lua.lua_type(L, 3))
                {
                    string _propertyName = Lua.lua_tostring(L, 2);
                    int _n = Lua.xlua_tointeger(L, 3);
                    
                    
                        UnityEngine.Vector3 gen_ret = gen_to_be_invoked.LerpVector( _propertyName, _n );
                        translator.PushUnityEngineVector3(L, gen_ret);
                    return 1;
                }
                if(gen_param_count == 2&& (Lua.lua_isnil(L, 2) || Lua.lua_type(L, 2) == LuaTypes.LUA_TSTRING))
                {
                    string _propertyName = Lua.lua_tostring(L, 2);
                    // The default index -1 mirrors the two-argument branch of LerpQuaternion.
                    int _n = -1;
                    
                    
                        UnityEngine.Vector3 gen_ret = gen_to_be_invoked.LerpVector( _propertyName, _n );
                        translator.PushUnityEngineVector3(L, gen_ret);
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                return Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return Lua.luaL_error(L, "invalid arguments to BansheeGz.BGSpline.Components.BGCcWithCursor.LerpVector!");
            
        }
        
        [MonoPInvokeCallback(typeof(lua_CSFunction))]
        private static int _m_GetT(IntPtr L)
        {
            int gen_param_count = Lua.lua_gettop(L);
            try {
                BansheeGz.BGSpline.Components.BGCcWithCursor gen_to_be_invoked = (BansheeGz.BGSpline.Components.BGCcWithCursor)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                
                // The segment must be a Lua number; xlua_tointeger converts it to an int before
                // the call.
                if(gen_param_count == 2&&LuaTypes.LUA_TNUMBER == Lua.lua_type(L, 2))
                {
                    int _segment = Lua.xlua_tointeger(L, 2);
                    int _pieceIndex;
                    int _piece;
                    
                        // The two out parameters become extra Lua return values after the float,
                        // so local t, pieceIndex, piece = obj:GetT(2) receives all three.
                        float gen_ret = gen_to_be_invoked.GetT( out _pieceIndex, out _piece, _segment );
                        Lua.lua_pushnumber(L, gen_ret);
                        Lua.xlua_pushinteger(L, _pieceIndex);
                        Lua.xlua_pushinteger(L, _piece);
                    // The return value 3 must match the three values pushed above.
                    return 3;
                }
                // Called with only the receiver, e.g. obj:GetT(), the segment defaults to -1 and
                // the same three values are returned.
                if(gen_param_count == 1)
                {
                    int _pieceIndex;
                    int _piece;
                    int _segment = -1;
                    
                        float gen_ret = gen_to_be_invoked.GetT( out _pieceIndex, out _piece, _segment );
                        Lua.lua_pushnumber(L, gen_ret);
                        Lua.xlua_pushinteger(L, _pieceIndex);
                        Lua.xlua_pushinteger(L, _piece);
                    return 3;
                }
                
            }
            catch(System.Exception gen_e) {
                return Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return Lua.luaL_error(L, "invalid arguments to BansheeGz.BGSpline.Components.BGCcWithCursor.GetT!");
            
        }
        
        [MonoPInvokeCallback(typeof(lua_CSFunction))]
        private static int _g_get_Cursor(IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BansheeGz.BGSpline.Components.BGCcWithCursor gen_to_be_invoked = (BansheeGz.BGSpline.Components.BGCcWithCursor)translator.FastGetCSObj(L, 1);
                // The Cursor object goes through the general translator push, so Lua receives it
                // as a wrapped C# object.
                translator.Push(L, gen_to_be_invoked.Cursor);
            } catch(System.Exception gen_e) {
                return Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            // Exactly one value, the pushed Cursor, is returned; this statement is reached only
            // when the try block completed without an exception.
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(lua_CSFunction))]
        private static int _g_get_Error(IntPtr L)
        {
            try {
                BansheeGz.BGSpline.Components.BGCcWithCursor gen_to_be_invoked = (BansheeGz.BGSpline.Components.BGCcWithCursor)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                // Error is pushed as a plain Lua string rather than a wrapped object.
                Lua.lua_pushstring(L, gen_to_be_invoked.Error);
            } catch(System.Exception gen_e) {
                return Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
    }
}
