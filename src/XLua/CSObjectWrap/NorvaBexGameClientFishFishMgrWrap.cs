/*
 * Exposes FishMgr instances and two of its static helpers to Lua through xLua. __Register fills
 * the object's method, getter and setter tables and the class table with the static callbacks
 * below. Each callback reads its arguments from the Lua stack, calls the matching FishMgr member
 * and pushes any result back. Instance callbacks expect the FishMgr itself at stack index 1, so
 * Lua must call them with colon syntax; the static callbacks read their arguments starting at
 * index 1. Callbacks turn a caught C# exception into a Lua error beginning "c# exception:", and
 * the overloaded entries choose a FishMgr overload by argument count and Lua type.
 */
using System;
using System.Collections.Generic;
using XLua;
using NorvaBex.GameClient.Fish;
using Debug = UnityEngine.Debug;
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;
namespace XLua.CSObjectWrap
{
    /// <summary>
    /// Holds only static members: the registration entry point and one callback per exposed
    /// constructor, method, getter and setter, each with the lua_CSFunction shape of taking the Lua
    /// state and returning how many values it pushed.
    /// </summary>
    public class NorvaBexGameClientFishFishMgrWrap
    {
        /// <summary>
        /// Must run once per Lua state before scripts touch FishMgr. The object-side registration
        /// (Begin/EndObjectRegister) comes first, then the class-side registration
        /// (Begin/EndClassRegister), which is the order the xLua Utils API pairs these calls in.
        /// </summary>
        public static void __Register(RealStatePtr L)
        {
			// The translator is looked up per Lua state, so each state converts objects with its
			// own translator instead of sharing one across states.
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type type = typeof(NorvaBex.GameClient.Fish.FishMgr);
			// The trailing numbers are the sizes for the meta, method, getter and setter tables: 0
			// metamethods, 35 methods, 3 getters and 3 setters, matching the RegisterFunc calls
			// below; keep them in step when a registration is added or removed.
			Utils.BeginObjectRegister(type, L, translator, 0, 35, 3, 3);
			
			// The string is the key Lua scripts use, so the spellings here (including
			// RecoveryFromation, ShanXingCoiilder and the Rest prefixes) must stay identical to
			// what the Lua side calls, even where they differ from the wrapper's parameter names.
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetFishTfById", _m_GetFishTfById);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "FarmFishGetReward", _m_FarmFishGetReward);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "CreateSingleFarmFish", _m_CreateSingleFarmFish);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "RefreshFarmFishPool", _m_RefreshFarmFishPool);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "LuaCatchFarmFish", _m_LuaCatchFarmFish);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "RestCirculatePath", _m_RestCirculatePath);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "FishDieBySkill", _m_FishDieBySkill);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "RecoveryFromation", _m_RecoveryFromation);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "RestBossAttackPath", _m_RestBossAttackPath);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "CreateBossFish", _m_CreateBossFish);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "CreateSingleFish", _m_CreateSingleFish);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "CreateGroupFish", _m_CreateGroupFish);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "CreateFormation", _m_CreateFormation);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "CreateFormationFish", _m_CreateFormationFish);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "FishDie", _m_FishDie);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "FishDieByBomb", _m_FishDieByBomb);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetBossFishDieAnimType", _m_GetBossFishDieAnimType);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "DieBySameBomb", _m_DieBySameBomb);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "SetFrozen", _m_SetFrozen);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "SetAllFishSpeed", _m_SetAllFishSpeed);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "FishTideCome", _m_FishTideCome);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "DespawnSingleFish", _m_DespawnSingleFish);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "DespawnAllFish", _m_DespawnAllFish);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "DespawnAllFish2", _m_DespawnAllFish2);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetFishById", _m_GetFishById);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetFishByObj", _m_GetFishByObj);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetFishOrder", _m_GetFishOrder);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "UseSkill", _m_UseSkill);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "ResetAutoAndSuoDing", _m_ResetAutoAndSuoDing);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "RectangleCollider", _m_RectangleCollider);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "CircleCollider", _m_CircleCollider);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "ShanXingCoiilder", _m_ShanXingCoiilder);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "SelectRateMaxFish", _m_SelectRateMaxFish);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "NoSuoDing", _m_NoSuoDing);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "SetSuoDing", _m_SetSuoDing);
			
			// Getters and setters share names with each other, so reading obj.isLock in Lua goes
			// through the GETTER_IDX entry and assigning obj.isLock goes through the SETTER_IDX
			// entry.
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "isYuChaoCome", _g_get_isYuChaoCome);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "isLock", _g_get_isLock);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "temp", _g_get_temp);
			
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "isYuChaoCome", _s_set_isYuChaoCome);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "isLock", _s_set_isLock);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "temp", _s_set_temp);
            
			// All five optional handlers are null, so field and method lookups rely only on the
			// tables filled above.
			Utils.EndObjectRegister(type, L, translator, null, null,
			    null, null, null);

			// Passes __CreateInstance as the constructor, so calling the FishMgr class table from
			// Lua runs that callback; the 3 is the size given for the class table.
			Utils.BeginClassRegister(type, L, __CreateInstance, 3, 0, 0);
			// Registered under CLS_IDX, so Lua reaches these as FishMgr.Get() and
			// FishMgr.GetFishNameByType(...) on the class table, with dot syntax and no instance
			// argument.
			Utils.RegisterFunc(L, Utils.CLS_IDX, "Get", _m_Get_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "GetFishNameByType", _m_GetFishNameByType_xlua_st_);
            
			Utils.EndClassRegister(type, L, translator);
        }
        
        /// <summary>
        /// The attribute marks the method as callable from native Lua code, which ahead-of-time
        /// compiled platforms need for static methods handed to the native side as function
        /// pointers.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int __CreateInstance(RealStatePtr L)
        {
            // Exceptions from the FishMgr constructor are caught here so they reach Lua as an
            // error instead of unwinding through native frames.
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                
                // The class table itself is the first value on the stack when Lua calls the class,
                // so a count of 1 means no user arguments: FishMgr() gives 1 and is accepted,
                // while FishMgr(5) gives 2 and falls through to the error below.
                if(LuaAPI.lua_gettop(L) == 1)
                {
                    
                    NorvaBex.GameClient.Fish.FishMgr gen_ret = new NorvaBex.GameClient.Fish.FishMgr();
                    // Pushes the new instance and returns 1, the number of values left for the Lua
                    // caller.
                    translator.Push(L, gen_ret);
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                // The message appends the exception's ToString output, so the Lua error carries
                // the C# type, message and stack trace.
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached only when the argument count is not 1, since every accepted call returns
            // inside the if block.
            return LuaAPI.luaL_error(L, "invalid arguments to NorvaBex.GameClient.Fish.FishMgr constructor!");
            
        }
        
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_Get_xlua_st_(RealStatePtr L)
        {
            // Takes no stack arguments, so extra values passed from Lua are ignored rather than
            // rejected.
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                
                    // Whatever FishMgr.Get returns is pushed as is; a null result reaches Lua as
                    // nil.
                    NorvaBex.GameClient.Fish.FishMgr gen_ret = NorvaBex.GameClient.Fish.FishMgr.Get(  );
                    translator.Push(L, gen_ret);
                    return 1;
                
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_GetFishTfById(RealStatePtr L)
        {
            // Instance callbacks all follow this shape: fetch the translator, read self from index
            // 1, convert each argument by position, call, then push the result or return 0.
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Index 1 must hold the FishMgr, which is what colon syntax supplies; a different
                // object type makes the cast throw InvalidCastException, caught below, and a null
                // self throws NullReferenceException at the call.
                NorvaBex.GameClient.Fish.FishMgr gen_to_be_invoked = (NorvaBex.GameClient.Fish.FishMgr)translator.FastGetCSObj(L, 1);
                // Converted without a type check, so a non-numeric value here is not rejected by
                // the wrapper and the call proceeds with whatever integer the conversion yields.
                int _fishId = LuaAPI.xlua_tointeger(L, 2);
                
                    var gen_ret = gen_to_be_invoked.GetFishTfById( _fishId );
                    // The translator chooses the Lua representation from the returned value's
                    // runtime type.
                    translator.Push(L, gen_ret);
                    return 1;
                
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_FarmFishGetReward(RealStatePtr L)
        {
            try {
            
                // The translator is needed only once here, so it is fetched inline to read self;
                // these no-result calls return 0.
                NorvaBex.GameClient.Fish.FishMgr gen_to_be_invoked = (NorvaBex.GameClient.Fish.FishMgr)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                int _fishId = LuaAPI.xlua_tointeger(L, 2);
                
                gen_to_be_invoked.FarmFishGetReward( _fishId );
                
                // Returning 0 tells Lua the call produced no values, so a Lua caller receives nil
                // if it assigns the result.
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_CreateSingleFarmFish(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                NorvaBex.GameClient.Fish.FishMgr gen_to_be_invoked = (NorvaBex.GameClient.Fish.FishMgr)translator.FastGetCSObj(L, 1);
                // GetObject converts index 2 to FarmFishInfo through the translator; the fish
                // index at index 3 is read separately as an integer.
                NorvaBex.GameClient.Fish.FarmFishInfo _info = (NorvaBex.GameClient.Fish.FarmFishInfo)translator.GetObject(L, 2, typeof(NorvaBex.GameClient.Fish.FarmFishInfo));
                int _fishIndex = LuaAPI.xlua_tointeger(L, 3);
                
                    var gen_ret = gen_to_be_invoked.CreateSingleFarmFish( _info, _fishIndex );
                    translator.Push(L, gen_ret);
                    return 1;
                
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_RefreshFarmFishPool(RealStatePtr L)
        {
            try {
            
                // Takes only self, so nothing beyond index 1 is read.
                NorvaBex.GameClient.Fish.FishMgr gen_to_be_invoked = (NorvaBex.GameClient.Fish.FishMgr)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                
                gen_to_be_invoked.RefreshFarmFishPool(  );
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_LuaCatchFarmFish(RealStatePtr L)
        {
            try {
            
                // The fish id at index 2 is the only argument forwarded to LuaCatchFarmFish.
                NorvaBex.GameClient.Fish.FishMgr gen_to_be_invoked = (NorvaBex.GameClient.Fish.FishMgr)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                int _fishId = LuaAPI.xlua_tointeger(L, 2);
                
                gen_to_be_invoked.LuaCatchFarmFish( _fishId );
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_RestCirculatePath(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                NorvaBex.GameClient.Fish.FishMgr gen_to_be_invoked = (NorvaBex.GameClient.Fish.FishMgr)translator.FastGetCSObj(L, 1);
                // Index 2 must convert to FishBehaviour; it is the fish whose path
                // RestCirculatePath resets.
                NorvaBex.GameClient.Fish.FishBehaviour _bvt = (NorvaBex.GameClient.Fish.FishBehaviour)translator.GetObject(L, 2, typeof(NorvaBex.GameClient.Fish.FishBehaviour));
                
                gen_to_be_invoked.RestCirculatePath( _bvt );
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_FishDieBySkill(RealStatePtr L)
        {
            try {
            
                NorvaBex.GameClient.Fish.FishMgr gen_to_be_invoked = (NorvaBex.GameClient.Fish.FishMgr)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                // lua_tobytes reads the Lua value at index 2 as a byte array, so Lua callers pass
                // a string holding the raw bytes rather than a table of numbers.
                byte[] _array = LuaAPI.lua_tobytes(L, 2);
                
                gen_to_be_invoked.FishDieBySkill( _array );
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_RecoveryFromation(RealStatePtr L)
        {
            try {
            
                NorvaBex.GameClient.Fish.FishMgr gen_to_be_invoked = (NorvaBex.GameClient.Fish.FishMgr)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                int _fishId = LuaAPI.xlua_tointeger(L, 2);
                // lua_tonumber returns a double that is narrowed to float, so precision beyond
                // float range or digits is lost before RecoveryFromation sees the progress value.
                float _progress = (float)LuaAPI.lua_tonumber(L, 3);
                
                gen_to_be_invoked.RecoveryFromation( _fishId, _progress );
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_GetFishNameByType_xlua_st_(RealStatePtr L)
        {
            // Static callbacks have no self on the stack, so FishMgr.GetFishNameByType(type, rate)
            // puts the fish type at index 1 and the rate at index 2.
            try {
            
                    int _fishType = LuaAPI.xlua_tointeger(L, 1);
                    float _rate = (float)LuaAPI.lua_tonumber(L, 2);
                    
                        string gen_ret = NorvaBex.GameClient.Fish.FishMgr.GetFishNameByType( _fishType, _rate );
                        // The string result is pushed with lua_pushstring directly instead of
                        // through the translator.
                        LuaAPI.lua_pushstring(L, gen_ret);
                    
                    
                    // One value, the name string, is handed back to Lua.
                    return 1;
                
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_RestBossAttackPath(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                NorvaBex.GameClient.Fish.FishMgr gen_to_be_invoked = (NorvaBex.GameClient.Fish.FishMgr)translator.FastGetCSObj(L, 1);
                // The boss argument must convert to FishBehaviour; RestBossAttackPath receives it
                // unchanged.
                NorvaBex.GameClient.Fish.FishBehaviour _boss = (NorvaBex.GameClient.Fish.FishBehaviour)translator.GetObject(L, 2, typeof(NorvaBex.GameClient.Fish.FishBehaviour));
                
                gen_to_be_invoked.RestBossAttackPath( _boss );
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_CreateBossFish(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                NorvaBex.GameClient.Fish.FishMgr gen_to_be_invoked = (NorvaBex.GameClient.Fish.FishMgr)translator.FastGetCSObj(L, 1);
                // The distance is read as a Lua number and narrowed to float before CreateBossFish
                // runs.
                float _distance = (float)LuaAPI.lua_tonumber(L, 2);
                
                    var gen_ret = gen_to_be_invoked.CreateBossFish( _distance );
                    // The created boss object is returned to Lua through the translator.
                    translator.Push(L, gen_ret);
                    return 1;
                
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_CreateSingleFish(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                NorvaBex.GameClient.Fish.FishMgr gen_to_be_invoked = (NorvaBex.GameClient.Fish.FishMgr)translator.FastGetCSObj(L, 1);
            
            
                // The count includes self at index 1, so it is always one more than the number of
                // arguments the Lua caller wrote.
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                // Example: mgr:CreateSingleFish(1, 2, 0, 3.5, true) leaves 6 values, with numbers
                // at 2 through 5 and a boolean at 6, so the five-argument overload runs; passing
                // nil instead of true fails this type test and, with a count of 6, also misses the
                // next branch and ends in the invalid-arguments error.
                if(gen_param_count == 6&& (LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 2)) && (LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 3)) && (LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 4)) && (LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 5)) && (LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 6)))
                {
                    int _id = LuaAPI.xlua_tointeger(L, 2);
                    int _type = LuaAPI.xlua_tointeger(L, 3);
                    int _bomb = LuaAPI.xlua_tointeger(L, 4);
                    float _time = (float)LuaAPI.lua_tonumber(L, 5);
                    // Reached only after the type test saw a real boolean at index 6, so nil is
                    // never silently read as false here.
                    bool _reverse = LuaAPI.lua_toboolean(L, 6);
                    
                        var gen_ret = gen_to_be_invoked.CreateSingleFish( _id, _type, _bomb, _time, _reverse );
                        translator.Push(L, gen_ret);
                    
                    
                    return 1;
                }
                // Four Lua arguments plus self give 5 values, selecting the overload without the
                // reverse flag; every one of indexes 2 to 5 must be a Lua number.
                if(gen_param_count == 5&& (LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 2)) && (LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 3)) && (LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 4)) && (LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 5)))
                {
                    int _id = LuaAPI.xlua_tointeger(L, 2);
                    int _type = LuaAPI.xlua_tointeger(L, 3);
                    int _bomb = LuaAPI.xlua_tointeger(L, 4);
                    float _time = (float)LuaAPI.lua_tonumber(L, 5);
                    
                        // The four-parameter overload is called, leaving the reverse behaviour to
                        // FishMgr's own default.
                        var gen_ret = gen_to_be_invoked.CreateSingleFish( _id, _type, _bomb, _time );
                        translator.Push(L, gen_ret);
                    
                    
                    return 1;
                }
                
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached when neither the 6-value nor the 5-value pattern matched, for example
            // mgr:CreateSingleFish(1, 2) or a string in a numeric slot.
            return LuaAPI.luaL_error(L, "invalid arguments to NorvaBex.GameClient.Fish.FishMgr.CreateSingleFish!");
            
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_CreateGroupFish(RealStatePtr L)
        {
            try {
            
                NorvaBex.GameClient.Fish.FishMgr gen_to_be_invoked = (NorvaBex.GameClient.Fish.FishMgr)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                // Both the group id and the added bomb rate are read as integers with no type
                // check.
                int _groupId = LuaAPI.xlua_tointeger(L, 2);
                int _addBombRate = LuaAPI.xlua_tointeger(L, 3);
                
                gen_to_be_invoked.CreateGroupFish( _groupId, _addBombRate );
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_CreateFormation(RealStatePtr L)
        {
            try {
            
                NorvaBex.GameClient.Fish.FishMgr gen_to_be_invoked = (NorvaBex.GameClient.Fish.FishMgr)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                // CreateFormation takes just the formation id and pushes nothing back.
                int _formationId = LuaAPI.xlua_tointeger(L, 2);
                
                gen_to_be_invoked.CreateFormation( _formationId );
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_CreateFormationFish(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                NorvaBex.GameClient.Fish.FishMgr gen_to_be_invoked = (NorvaBex.GameClient.Fish.FishMgr)translator.FastGetCSObj(L, 1);
                int _id = LuaAPI.xlua_tointeger(L, 2);
                int _type = LuaAPI.xlua_tointeger(L, 3);
                // The formation object at index 4 must convert to PathFormationSub; the id and
                // type before it are plain integers.
                NorvaBex.GameClient.Fish.PathFormationSub _formation = (NorvaBex.GameClient.Fish.PathFormationSub)translator.GetObject(L, 4, typeof(NorvaBex.GameClient.Fish.PathFormationSub));
                
                    var gen_ret = gen_to_be_invoked.CreateFormationFish( _id, _type, _formation );
                    // The fish built for the formation is pushed back to Lua.
                    translator.Push(L, gen_ret);
                    return 1;
                
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_FishDie(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                NorvaBex.GameClient.Fish.FishMgr gen_to_be_invoked = (NorvaBex.GameClient.Fish.FishMgr)translator.FastGetCSObj(L, 1);
                // Index 2 is converted to a FishDead message through the translator and passed
                // unchanged to FishDie.
                FishDead _msg = (FishDead)translator.GetObject(L, 2, typeof(FishDead));
                
                gen_to_be_invoked.FishDie( _msg );
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_FishDieByBomb(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                NorvaBex.GameClient.Fish.FishMgr gen_to_be_invoked = (NorvaBex.GameClient.Fish.FishMgr)translator.FastGetCSObj(L, 1);
            
            
                // The count includes self, so 3 means a bomb message plus a cell rate and 2 means
                // the message alone.
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                // Assignable checks that index 2 can become an OnUseBomb before conversion, and
                // index 3 must be a Lua number for the two-argument overload.
                if(gen_param_count == 3&& translator.Assignable<OnUseBomb>(L, 2)&& (LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 3)))
                {
                    OnUseBomb _res = (OnUseBomb)translator.GetObject(L, 2, typeof(OnUseBomb));
                    int _cellRate = LuaAPI.xlua_tointeger(L, 3);
                    
                    // Returns 0 after the call since FishDieByBomb yields no value to Lua.
                    gen_to_be_invoked.FishDieByBomb( _res, _cellRate );
                    
                    
                    
                    return 0;
                }
                // With only the message supplied, the single-parameter overload runs.
                if(gen_param_count == 2&& translator.Assignable<OnUseBomb>(L, 2))
                {
                    OnUseBomb _res = (OnUseBomb)translator.GetObject(L, 2, typeof(OnUseBomb));
                    
                    gen_to_be_invoked.FishDieByBomb( _res );
                    
                    
                    
                    return 0;
                }
                
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached when index 2 is not assignable to OnUseBomb or the argument count is neither
            // 2 nor 3.
            return LuaAPI.luaL_error(L, "invalid arguments to NorvaBex.GameClient.Fish.FishMgr.FishDieByBomb!");
            
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_GetBossFishDieAnimType(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                NorvaBex.GameClient.Fish.FishMgr gen_to_be_invoked = (NorvaBex.GameClient.Fish.FishMgr)translator.FastGetCSObj(L, 1);
                NorvaBex.GameClient.Fish.FishBehaviour _boss = (NorvaBex.GameClient.Fish.FishBehaviour)translator.GetObject(L, 2, typeof(NorvaBex.GameClient.Fish.FishBehaviour));
                
                    // The int result goes back with xlua_pushinteger, so Lua sees an integer
                    // rather than a wrapped object.
                    int gen_ret = gen_to_be_invoked.GetBossFishDieAnimType( _boss );
                    LuaAPI.xlua_pushinteger(L, gen_ret);
                    return 1;
                
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_DieBySameBomb(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                NorvaBex.GameClient.Fish.FishMgr gen_to_be_invoked = (NorvaBex.GameClient.Fish.FishMgr)translator.FastGetCSObj(L, 1);
                int _id = LuaAPI.xlua_tointeger(L, 2);
                // The father fish at index 3 must convert to FishBehaviour; the id at index 2 is
                // an integer.
                NorvaBex.GameClient.Fish.FishBehaviour _fish_father = (NorvaBex.GameClient.Fish.FishBehaviour)translator.GetObject(L, 3, typeof(NorvaBex.GameClient.Fish.FishBehaviour));
                // The cell rate is read as a 64-bit integer, so values past int range reach
                // DieBySameBomb without being truncated to 32 bits.
                long _cell_rate = LuaAPI.lua_toint64(L, 4);
                
                gen_to_be_invoked.DieBySameBomb( _id, _fish_father, _cell_rate );
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_SetFrozen(RealStatePtr L)
        {
            try {
            
                NorvaBex.GameClient.Fish.FishMgr gen_to_be_invoked = (NorvaBex.GameClient.Fish.FishMgr)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                // lua_toboolean treats only nil and false as false, so passing 0 or an empty
                // string from Lua turns freezing on.
                bool _state = LuaAPI.lua_toboolean(L, 2);
                
                gen_to_be_invoked.SetFrozen( _state );
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_SetAllFishSpeed(RealStatePtr L)
        {
            try {
            
                NorvaBex.GameClient.Fish.FishMgr gen_to_be_invoked = (NorvaBex.GameClient.Fish.FishMgr)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                // Although named _state, the value is a float speed read with lua_tonumber and
                // narrowed to float.
                float _state = (float)LuaAPI.lua_tonumber(L, 2);
                
                gen_to_be_invoked.SetAllFishSpeed( _state );
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_FishTideCome(RealStatePtr L)
        {
            try {
            
                // FishTideCome takes no arguments beyond self.
                NorvaBex.GameClient.Fish.FishMgr gen_to_be_invoked = (NorvaBex.GameClient.Fish.FishMgr)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                
                gen_to_be_invoked.FishTideCome(  );
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_DespawnSingleFish(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                NorvaBex.GameClient.Fish.FishMgr gen_to_be_invoked = (NorvaBex.GameClient.Fish.FishMgr)translator.FastGetCSObj(L, 1);
                // The fish to despawn must convert to FishBehaviour.
                NorvaBex.GameClient.Fish.FishBehaviour _fish = (NorvaBex.GameClient.Fish.FishBehaviour)translator.GetObject(L, 2, typeof(NorvaBex.GameClient.Fish.FishBehaviour));
                
                gen_to_be_invoked.DespawnSingleFish( _fish );
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_DespawnAllFish(RealStatePtr L)
        {
            try {
            
                NorvaBex.GameClient.Fish.FishMgr gen_to_be_invoked = (NorvaBex.GameClient.Fish.FishMgr)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                
                // DespawnAllFish and DespawnAllFish2 are separate FishMgr methods exposed under
                // separate Lua names; each wrapper only forwards the call.
                gen_to_be_invoked.DespawnAllFish(  );
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_DespawnAllFish2(RealStatePtr L)
        {
            try {
            
                NorvaBex.GameClient.Fish.FishMgr gen_to_be_invoked = (NorvaBex.GameClient.Fish.FishMgr)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                
                gen_to_be_invoked.DespawnAllFish2(  );
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_GetFishById(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                NorvaBex.GameClient.Fish.FishMgr gen_to_be_invoked = (NorvaBex.GameClient.Fish.FishMgr)translator.FastGetCSObj(L, 1);
                int _id = LuaAPI.xlua_tointeger(L, 2);
                
                    // The lookup result for the id is pushed as is, so a missing fish reaches Lua
                    // as whatever GetFishById returns for it.
                    var gen_ret = gen_to_be_invoked.GetFishById( _id );
                    translator.Push(L, gen_ret);
                    return 1;
                
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_GetFishByObj(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                NorvaBex.GameClient.Fish.FishMgr gen_to_be_invoked = (NorvaBex.GameClient.Fish.FishMgr)translator.FastGetCSObj(L, 1);
                // Index 2 must convert to a Unity GameObject, which GetFishByObj uses to find the
                // matching fish.
                UnityEngine.GameObject _obj = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));
                
                    var gen_ret = gen_to_be_invoked.GetFishByObj( _obj );
                    translator.Push(L, gen_ret);
                    return 1;
                
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_GetFishOrder(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                NorvaBex.GameClient.Fish.FishMgr gen_to_be_invoked = (NorvaBex.GameClient.Fish.FishMgr)translator.FastGetCSObj(L, 1);
                // FishType is read through the translator's out-parameter Get, the path this
                // wrapper uses for that value type instead of a plain integer read.
                NorvaBex.GameClient.Fish.FishType _fish;translator.Get(L, 2, out _fish);
                
                    int gen_ret = gen_to_be_invoked.GetFishOrder( _fish );
                    // The order value is pushed as a Lua integer.
                    LuaAPI.xlua_pushinteger(L, gen_ret);
                    return 1;
                
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_UseSkill(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                NorvaBex.GameClient.Fish.FishMgr gen_to_be_invoked = (NorvaBex.GameClient.Fish.FishMgr)translator.FastGetCSObj(L, 1);
                int _skillId = LuaAPI.xlua_tointeger(L, 2);
                // Both Vector3 points are read through translator.Get, so Lua passes them in a
                // form the translator can turn into a Vector3.
                UnityEngine.Vector3 _start;translator.Get(L, 3, out _start);
                UnityEngine.Vector3 _end;translator.Get(L, 4, out _end);
                // The count at index 5 is the last argument forwarded to UseSkill; nothing is
                // returned.
                int _count = LuaAPI.xlua_tointeger(L, 5);
                
                gen_to_be_invoked.UseSkill( _skillId, _start, _end, _count );
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_ResetAutoAndSuoDing(RealStatePtr L)
        {
            try {
            
                // ResetAutoAndSuoDing is forwarded with no arguments and no result.
                NorvaBex.GameClient.Fish.FishMgr gen_to_be_invoked = (NorvaBex.GameClient.Fish.FishMgr)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                
                gen_to_be_invoked.ResetAutoAndSuoDing(  );
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_RectangleCollider(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                NorvaBex.GameClient.Fish.FishMgr gen_to_be_invoked = (NorvaBex.GameClient.Fish.FishMgr)translator.FastGetCSObj(L, 1);
                // The shape at index 2 is an integer; start and end at indexes 3 and 4 are Vector3
                // and the time at index 5 is a float.
                int _shape = LuaAPI.xlua_tointeger(L, 2);
                UnityEngine.Vector3 _start;translator.Get(L, 3, out _start);
                UnityEngine.Vector3 _end;translator.Get(L, 4, out _end);
                float _time = (float)LuaAPI.lua_tonumber(L, 5);
                
                    System.Collections.Generic.List<int> gen_ret = gen_to_be_invoked.RectangleCollider( _shape, _start, _end, _time );
                    // The List<int> returned by RectangleCollider goes through the translator, so
                    // the Lua side gets it in the translator's form for that list type.
                    translator.Push(L, gen_ret);
                    return 1;
                
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_CircleCollider(RealStatePtr L)
        {
            try {
            
                NorvaBex.GameClient.Fish.FishMgr gen_to_be_invoked = (NorvaBex.GameClient.Fish.FishMgr)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                // The item name is read from index 2 as a string and the time from index 3 as a
                // float.
                string _itemName = LuaAPI.lua_tostring(L, 2);
                float _time = (float)LuaAPI.lua_tonumber(L, 3);
                
                gen_to_be_invoked.CircleCollider( _itemName, _time );
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_ShanXingCoiilder(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                NorvaBex.GameClient.Fish.FishMgr gen_to_be_invoked = (NorvaBex.GameClient.Fish.FishMgr)translator.FastGetCSObj(L, 1);
            
            
                // The count again includes self, so 5 selects the overload with a cell rate and 4
                // the overload without it.
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                // Index 5 may be either a Lua number or an int64 value, since the cell rate
                // parameter is a long; both start and end must be assignable to Vector3.
                if(gen_param_count == 5&& (LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 2)) && translator.Assignable<UnityEngine.Vector3>(L, 3)&& translator.Assignable<UnityEngine.Vector3>(L, 4)&& (LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 5) || LuaAPI.lua_isint64(L, 5)))
                {
                    int _shape = LuaAPI.xlua_tointeger(L, 2);
                    UnityEngine.Vector3 _start;translator.Get(L, 3, out _start);
                    UnityEngine.Vector3 _end;translator.Get(L, 4, out _end);
                    // Read as a 64-bit integer to match the long parameter.
                    long _cellRate = LuaAPI.lua_toint64(L, 5);
                    
                    gen_to_be_invoked.ShanXingCoiilder( _shape, _start, _end, _cellRate );
                    
                    
                    
                    return 0;
                }
                // Same checks as above minus the cell rate, for calls like
                // mgr:ShanXingCoiilder(shape, start, end).
                if(gen_param_count == 4&& (LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 2)) && translator.Assignable<UnityEngine.Vector3>(L, 3)&& translator.Assignable<UnityEngine.Vector3>(L, 4))
                {
                    int _shape = LuaAPI.xlua_tointeger(L, 2);
                    UnityEngine.Vector3 _start;translator.Get(L, 3, out _start);
                    UnityEngine.Vector3 _end;translator.Get(L, 4, out _end);
                    
                    gen_to_be_invoked.ShanXingCoiilder( _shape, _start, _end );
                    
                    
                    
                    return 0;
                }
                
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached when the count is neither 4 nor 5 or a type test above failed, for example a
            // non-vector at index 3.
            return LuaAPI.luaL_error(L, "invalid arguments to NorvaBex.GameClient.Fish.FishMgr.ShanXingCoiilder!");
            
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_SelectRateMaxFish(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                NorvaBex.GameClient.Fish.FishMgr gen_to_be_invoked = (NorvaBex.GameClient.Fish.FishMgr)translator.FastGetCSObj(L, 1);
                
                    // The highest-rate fish chosen by SelectRateMaxFish is pushed; a null result
                    // reaches Lua as nil.
                    NorvaBex.GameClient.Fish.FishBehaviour gen_ret = gen_to_be_invoked.SelectRateMaxFish(  );
                    translator.Push(L, gen_ret);
                    return 1;
                
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_NoSuoDing(RealStatePtr L)
        {
            try {
            
                NorvaBex.GameClient.Fish.FishMgr gen_to_be_invoked = (NorvaBex.GameClient.Fish.FishMgr)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                
                // NoSuoDing is forwarded with no arguments and returns nothing to Lua.
                gen_to_be_invoked.NoSuoDing(  );
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_SetSuoDing(RealStatePtr L)
        {
            try {
            
                NorvaBex.GameClient.Fish.FishMgr gen_to_be_invoked = (NorvaBex.GameClient.Fish.FishMgr)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                // The flag follows Lua truthiness, so any value other than nil or false enables
                // SetSuoDing.
                bool _flag = LuaAPI.lua_toboolean(L, 2);
                
                gen_to_be_invoked.SetSuoDing( _flag );
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        /// <summary>
        /// Getters receive the object at index 1 and push the field's current value, returning 1
        /// after the try block completes.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_isYuChaoCome(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                NorvaBex.GameClient.Fish.FishMgr gen_to_be_invoked = (NorvaBex.GameClient.Fish.FishMgr)translator.FastGetCSObj(L, 1);
                // The bool field is pushed as a Lua boolean.
                LuaAPI.lua_pushboolean(L, gen_to_be_invoked.isYuChaoCome);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_isLock(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                NorvaBex.GameClient.Fish.FishMgr gen_to_be_invoked = (NorvaBex.GameClient.Fish.FishMgr)translator.FastGetCSObj(L, 1);
                // isLock is read at call time, so Lua sees the field's value as it stands now.
                LuaAPI.lua_pushboolean(L, gen_to_be_invoked.isLock);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_temp(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                NorvaBex.GameClient.Fish.FishMgr gen_to_be_invoked = (NorvaBex.GameClient.Fish.FishMgr)translator.FastGetCSObj(L, 1);
                // The list held in temp is pushed through the translator; when the field is null
                // Lua receives nil.
                translator.Push(L, gen_to_be_invoked.temp);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Setters receive the object at index 1 and the new value at index 2, and return 0 because
        /// an assignment yields nothing to Lua.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_isYuChaoCome(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                NorvaBex.GameClient.Fish.FishMgr gen_to_be_invoked = (NorvaBex.GameClient.Fish.FishMgr)translator.FastGetCSObj(L, 1);
                // Assigning nil or false from Lua stores false; any other value stores true.
                gen_to_be_invoked.isYuChaoCome = LuaAPI.lua_toboolean(L, 2);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_isLock(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                NorvaBex.GameClient.Fish.FishMgr gen_to_be_invoked = (NorvaBex.GameClient.Fish.FishMgr)translator.FastGetCSObj(L, 1);
                // Uses the same Lua truthiness rule as the isYuChaoCome setter.
                gen_to_be_invoked.isLock = LuaAPI.lua_toboolean(L, 2);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_temp(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                NorvaBex.GameClient.Fish.FishMgr gen_to_be_invoked = (NorvaBex.GameClient.Fish.FishMgr)translator.FastGetCSObj(L, 1);
                // The value at index 2 is converted to List<string> by the translator before being
                // stored; a value it cannot convert leads to an exception that the catch below
                // turns into a Lua error.
                gen_to_be_invoked.temp = (System.Collections.Generic.List<string>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<string>));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        
    }
}
