/*
 * Exposes the spline component BGCcMath to Lua through xLua. __Register fills per-instance method,
 * getter and setter tables, adds a numeric indexer and sets a constructor on the class table.
 * Every other static function is a native callback that Lua invokes with the wrapped object in
 * stack slot 1. Each callback finds the ObjectTranslator for the calling Lua state, reads its
 * arguments off the stack, calls the matching C# member, pushes the results back and returns how
 * many it pushed. Overloads are chosen at runtime by argument count and Lua type, tried top to
 * bottom, and C# exceptions become Lua errors.
 */
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;
using LuaCSFunction = XLua.LuaDLL.lua_CSFunction;

namespace XLua.CSObjectWrap
{
    using System;
	using XLua;

    /// <summary>
    /// Holds only static callbacks and the registration routine and keeps no state of its own, so
    /// every call fetches the translator and the target object again from the Lua state it
    /// receives.
    /// </summary>
    public class BansheeGzBGSplineComponentsBGCcMathWrap 
    {
        /// <summary>
        /// Called for a Lua state to wire BGCcMath into it. The object phase, bracketed by
        /// BeginObjectRegister and EndObjectRegister, fills the tables used when Lua indexes an
        /// instance. The class phase follows it and sets up what Lua sees when it calls the type
        /// itself.
        /// </summary>
        public static void __Register(RealStatePtr L)
        {
			// The translator is tied to this Lua state, and each callback later looks up the same
			// one with Find(L) to move objects between C# and Lua.
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type type = typeof(BansheeGz.BGSpline.Components.BGCcMath);
			// The last four arguments match the registrations that follow: 0 metamethods, 19
			// method entries (18 methods plus the ChangedMath event), 17 getters and 11 setters.
			// Keep these counts in step with the RegisterFunc calls below when entries are added
			// or removed.
			Utils.BeginObjectRegister(type, L, translator, 0, 19, 17, 11);
			
			// Method entries are keyed by name and reached with colon syntax, obj:Name(...), which
			// puts the instance in stack slot 1 ahead of the arguments; every wrapper below reads
			// the instance from that slot.
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "Start", _m_Start);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "OnDestroy", _m_OnDestroy);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "EnsureMathIsCreated", _m_EnsureMathIsCreated);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "Recalculate", _m_Recalculate);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "IsCalculated", _m_IsCalculated);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "ClampDistance", _m_ClampDistance);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetDistance", _m_GetDistance);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "CalcByDistanceRatio", _m_CalcByDistanceRatio);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "CalcPositionByDistanceRatio", _m_CalcPositionByDistanceRatio);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "CalcTangentByDistanceRatio", _m_CalcTangentByDistanceRatio);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "CalcPositionAndTangentByDistanceRatio", _m_CalcPositionAndTangentByDistanceRatio);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "CalcByDistance", _m_CalcByDistance);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "CalcPositionByDistance", _m_CalcPositionByDistance);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "CalcTangentByDistance", _m_CalcTangentByDistance);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "CalcPositionAndTangentByDistance", _m_CalcPositionAndTangentByDistance);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "CalcPositionByClosestPoint", _m_CalcPositionByClosestPoint);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "CalcSectionIndexByDistance", _m_CalcSectionIndexByDistance);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "CalcSectionIndexByDistanceRatio", _m_CalcSectionIndexByDistanceRatio);
			// The event is registered among the methods, so Lua subscribes with
			// obj:ChangedMath("+", handler) and unsubscribes with "-"; _e_ChangedMath holds the
			// argument layout.
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "ChangedMath", _e_ChangedMath);
            
			// Getter entries are looked up by property name when Lua reads obj.Name, and each
			// pushes exactly one value.
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "MathType", _g_get_MathType);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "SectionParts", _g_get_SectionParts);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "OptimizeStraightLines", _g_get_OptimizeStraightLines);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "Tolerance", _g_get_Tolerance);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "Fields", _g_get_Fields);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "UsePositionToCalculateTangents", _g_get_UsePositionToCalculateTangents);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "UpdateMode", _g_get_UpdateMode);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "RendererForUpdateCheck", _g_get_RendererForUpdateCheck);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "Error", _g_get_Error);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "Warning", _g_get_Warning);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "Info", _g_get_Info);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "SupportHandles", _g_get_SupportHandles);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "SupportHandlesSettings", _g_get_SupportHandlesSettings);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "SpheresScale", _g_get_SpheresScale);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "SpheresColor", _g_get_SpheresColor);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "SpheresCount", _g_get_SpheresCount);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "Math", _g_get_Math);
            
			// Only 11 of the 17 readable properties get setters: Error, Warning, Info,
			// SupportHandles, SupportHandlesSettings and Math have no entry here, so Lua can read
			// them but no setter is registered for writing them.
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "MathType", _s_set_MathType);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "SectionParts", _s_set_SectionParts);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "OptimizeStraightLines", _s_set_OptimizeStraightLines);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "Tolerance", _s_set_Tolerance);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "Fields", _s_set_Fields);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "UsePositionToCalculateTangents", _s_set_UsePositionToCalculateTangents);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "UpdateMode", _s_set_UpdateMode);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "RendererForUpdateCheck", _s_set_RendererForUpdateCheck);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "SpheresScale", _s_set_SpheresScale);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "SpheresColor", _s_set_SpheresColor);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "SpheresCount", _s_set_SpheresCount);
            
			// __CSIndexer is passed as the indexing hook, which lets Lua write obj[3] to reach the
			// C# integer indexer; the null arguments leave the other indexing hooks unset.
			Utils.EndObjectRegister(type, L, translator, __CSIndexer, null, null, null, null);

		    // The class table gets __CreateInstance as its constructor, so calling the type from
		    // Lua builds a new instance; the sizes 1, 0, 0 expect no static getters or setters,
		    // and none are registered before EndClassRegister.
		    Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);
			
			Utils.EndClassRegister(type, L, translator);
        }
        
		/// <summary>
		/// Constructor callback for Lua calls such as BGCcMath() on the class table. Lua passes the
		/// called table itself as the first argument, so a stack of exactly one value means the
		/// call had no real arguments and maps to the parameterless C# constructor.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int __CreateInstance(RealStatePtr L)
        {
			try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
				if(LuaAPI.lua_gettop(L) == 1)
				{
					
					// The new object is pushed through the translator, which wraps it as userdata
					// so the instance tables registered above apply to it.
					var gen_ret = new BansheeGz.BGSpline.Components.BGCcMath();
					translator.Push(L, gen_ret);
					
					return 1;
				}
				
			}
			catch(System.Exception gen_e) {
				// Any C# exception from the constructor or the push is converted into a Lua error
				// carrying the exception text, so it reaches the Lua caller and does not escape
				// through the native callback.
				return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
			}
            // Reached when extra arguments were passed: BGCcMath(5) gives a stack of 2, fails the
            // test above, and is reported as a Lua error rather than ignored.
            return LuaAPI.luaL_error(L, "invalid arguments to BansheeGz.BGSpline.Components.BGCcMath constructor!");
            
        }
        
		/// <summary>
		/// Numeric-key lookup hook. Its first result reports whether it handled the key: true
		/// followed by the element, or false alone when the key doesn't fit.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int __CSIndexer(RealStatePtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Both conditions are required: slot 1 must hold something assignable to BGCcMath
                // and slot 2 must be a Lua number; a string key such as "Math" fails the second
                // test and falls through to the false result.
                if (translator.Assignable<BansheeGz.BGSpline.Components.BGCcMath>(L, 1) && LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER)
                {
                    // Slot 1 has already passed the assignability test, so the unchecked fast
                    // fetch is used here.
                    BansheeGz.BGSpline.Components.BGCcMath gen_to_be_invoked = (BansheeGz.BGSpline.Components.BGCcMath)translator.FastGetCSObj(L, 1);
                    // The Lua number is converted to int before indexing; which indices are valid
                    // is up to BGCcMath's indexer, and any exception it throws is caught below.
                    int index = LuaAPI.xlua_tointeger(L, 2);
                    // The true flag is pushed before the value, so the flag is the first of the
                    // two results and the element the second.
                    LuaAPI.lua_pushboolean(L, true);
                    translator.Push(L, gen_to_be_invoked[index]);
                    return 2;
                }
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Unhandled keys return a single false and nothing else.
            LuaAPI.lua_pushboolean(L, false);
            return 1;
        }

        
        
        /// <summary>
        /// Lets Lua call the component's Start directly as obj:Start(); the stack size isn't
        /// checked, so any extra arguments are ignored.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_Start(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                // FastGetCSObj fetches the C# object behind slot 1 and the cast fixes its type; if
                // slot 1 holds something else, the exception from the cast or the call is caught
                // and reported as a Lua error. Every wrapper below fetches its instance the same
                // way.
                BansheeGz.BGSpline.Components.BGCcMath gen_to_be_invoked = (BansheeGz.BGSpline.Components.BGCcMath)translator.FastGetCSObj(L, 1);
            
                gen_to_be_invoked.Start(  );
            
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Zero results: the C# method returns void, so nothing is pushed.
            return 0;
        }
        
        /// <summary>
        /// Same pattern as _m_Start for OnDestroy: no argument checks and nothing returned to Lua.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_OnDestroy(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                BansheeGz.BGSpline.Components.BGCcMath gen_to_be_invoked = (BansheeGz.BGSpline.Components.BGCcMath)translator.FastGetCSObj(L, 1);
            
                gen_to_be_invoked.OnDestroy(  );
            
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Invokes EnsureMathIsCreated with no arguments and returns nothing; Lua can read the Math
        /// getter afterwards to reach the object.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_EnsureMathIsCreated(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                BansheeGz.BGSpline.Components.BGCcMath gen_to_be_invoked = (BansheeGz.BGSpline.Components.BGCcMath)translator.FastGetCSObj(L, 1);
            
                gen_to_be_invoked.EnsureMathIsCreated(  );
            
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Recalculate has two C# overloads, told apart only by the size of the Lua stack and the
        /// type of the second value.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_Recalculate(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                BansheeGz.BGSpline.Components.BGCcMath gen_to_be_invoked = (BansheeGz.BGSpline.Components.BGCcMath)translator.FastGetCSObj(L, 1);
            
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                // A stack size of 1 means only the instance was passed, obj:Recalculate(), so the
                // parameterless overload runs.
                if(gen_param_count == 1) 
                {
                
                    gen_to_be_invoked.Recalculate(  );
                    
                    
                    
                    return 0;
                }
                // The argument must be a real Lua boolean: obj:Recalculate(1) has a number in slot
                // 2, matches neither branch and ends in the invalid-arguments error instead of
                // being treated as true.
                if(gen_param_count == 2&& (LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 2)))
                {
                    bool recalculateAll = LuaAPI.lua_toboolean(L, 2);
                    
                    // The boolean read from slot 2 is passed on as recalculateAll.
                    gen_to_be_invoked.Recalculate( recalculateAll );
                    
                    
                    
                    return 0;
                }
            
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached by any argument shape the branches above reject, such as two or more extra
            // arguments or a non-boolean flag.
            return LuaAPI.luaL_error(L, "invalid arguments to BansheeGz.BGSpline.Components.BGCcMath.Recalculate!");
        }
        
        /// <summary>
        /// Single-signature wrapper with no count or type check: slot 2 is always read as the field
        /// to test, and the answer comes back as one Lua boolean.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_IsCalculated(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                BansheeGz.BGSpline.Components.BGCcMath gen_to_be_invoked = (BansheeGz.BGSpline.Components.BGCcMath)translator.FastGetCSObj(L, 1);
                // translator.Get converts the Lua value in slot 2 into the Field type; any
                // exception during that conversion becomes a Lua error through the catch below.
                BansheeGz.BGSpline.Curve.BGCurveBaseMath.Field field;translator.Get(L, 2, out field);
                
                    bool gen_ret = gen_to_be_invoked.IsCalculated( field );
                    LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    
                    return 1;
                
            
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Passes a distance through ClampDistance and returns one number. There is no type check,
        /// and lua_tonumber reads a missing or non-numeric second argument as 0, so
        /// obj:ClampDistance() clamps 0.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_ClampDistance(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                BansheeGz.BGSpline.Components.BGCcMath gen_to_be_invoked = (BansheeGz.BGSpline.Components.BGCcMath)translator.FastGetCSObj(L, 1);
                // The Lua number is a double and is narrowed to float here, so very precise or
                // very large values lose digits before reaching C#; a numeric string such as "2.5"
                // is converted by lua_tonumber to 2.5.
                float distance = (float)LuaAPI.lua_tonumber(L, 2);
                
                    float gen_ret = gen_to_be_invoked.ClampDistance( distance );
                    // The float result is widened back to a Lua number.
                    LuaAPI.lua_pushnumber(L, gen_ret);
                    
                    
                    return 1;
                
            
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Two overloads, one with an integer index and one with none; both push one number.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_GetDistance(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                BansheeGz.BGSpline.Components.BGCcMath gen_to_be_invoked = (BansheeGz.BGSpline.Components.BGCcMath)translator.FastGetCSObj(L, 1);
            
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                // The index branch is tested first: obj:GetDistance(2) has a stack of 2 with a
                // number in slot 2 and calls GetDistance(2).
                if(gen_param_count == 2&& (LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 2))) 
                {
                    int index = LuaAPI.xlua_tointeger(L, 2);
                    
                        // The index is converted to int with xlua_tointeger before the call.
                        float gen_ret = gen_to_be_invoked.GetDistance( index );
                        LuaAPI.lua_pushnumber(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                // obj:GetDistance() leaves only the instance on the stack and uses the
                // parameterless overload; a non-number second argument matches neither branch and
                // raises the error below.
                if(gen_param_count == 1)
                {
                    
                        float gen_ret = gen_to_be_invoked.GetDistance(  );
                        LuaAPI.lua_pushnumber(L, gen_ret);
                    
                    
                    
                    return 1;
                }
            
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to BansheeGz.BGSpline.Components.BGCcMath.GetDistance!");
        }
        
        /// <summary>
        /// Four C# overloads share this name. The ratio-first forms fill an out tangent and return
        /// two values, the computed vector and then the tangent; the Field-first forms return only
        /// one vector. Branches are tried top to bottom and the first whose checks pass runs.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_CalcByDistanceRatio(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                BansheeGz.BGSpline.Components.BGCcMath gen_to_be_invoked = (BansheeGz.BGSpline.Components.BGCcMath)translator.FastGetCSObj(L, 1);
            
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                // A number then a boolean: obj:CalcByDistanceRatio(0.5, true) lands here, and the
                // boolean is passed on as useSpline_1.
                if(gen_param_count == 3&& (LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 2))&& (LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 3))) 
                {
                    float distanceRatio = (float)LuaAPI.lua_tonumber(L, 2);
                    // The out tangent is not a Lua argument; it is declared locally, filled by the
                    // call, and then pushed as an extra result.
                    UnityEngine.Vector3 tangent;
                    bool useSpline_1 = LuaAPI.lua_toboolean(L, 3);
                    
                        // The Lua arguments map onto C# with the out slot in the middle: the ratio
                        // from slot 2, then the out tangent, then the flag from slot 3.
                        UnityEngine.Vector3 gen_ret = gen_to_be_invoked.CalcByDistanceRatio( distanceRatio, out tangent, useSpline_1 );
                        translator.PushUnityEngineVector3(L, gen_ret);
                    
                    
                    // Pushed after the main result, so a Lua caller receives two vectors and
                    // captures both with local v, t = obj:CalcByDistanceRatio(0.5, true).
                    translator.PushUnityEngineVector3(L, tangent);
                        
                    
                    
                    
                    return 2;
                }
                // The short ratio form without the flag, which still returns the vector and
                // tangent pair.
                if(gen_param_count == 2&& (LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 2)))
                {
                    float distanceRatio = (float)LuaAPI.lua_tonumber(L, 2);
                    UnityEngine.Vector3 tangent;
                    
                        UnityEngine.Vector3 gen_ret = gen_to_be_invoked.CalcByDistanceRatio( distanceRatio, out tangent );
                        translator.PushUnityEngineVector3(L, gen_ret);
                    
                    
                    translator.PushUnityEngineVector3(L, tangent);
                        
                    
                    
                    
                    return 2;
                }
                // Field-first form: slot 2 must be assignable to Field, then a number and a
                // boolean. A four-value call can only match here, since the earlier branches need
                // stacks of 3 and 2.
                if(gen_param_count == 4&& translator.Assignable<BansheeGz.BGSpline.Curve.BGCurveBaseMath.Field>(L, 2)&& (LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 3))&& (LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 4)))
                {
                    BansheeGz.BGSpline.Curve.BGCurveBaseMath.Field field;translator.Get(L, 2, out field);
                    float distanceRatio = (float)LuaAPI.lua_tonumber(L, 3);
                    bool useSpline_1 = LuaAPI.lua_toboolean(L, 4);
                    
                        // Here the field comes first, and the ratio and flag follow from slots 3
                        // and 4.
                        UnityEngine.Vector3 gen_ret = gen_to_be_invoked.CalcByDistanceRatio( field, distanceRatio, useSpline_1 );
                        translator.PushUnityEngineVector3(L, gen_ret);
                    
                    
                    
                    
                    // The Field forms return only the computed vector; there is no tangent out
                    // parameter.
                    return 1;
                }
                // A three-value call whose third value is a number rather than a boolean fails the
                // first branch and reaches this one, e.g. obj:CalcByDistanceRatio(field, 0.25).
                if(gen_param_count == 3&& translator.Assignable<BansheeGz.BGSpline.Curve.BGCurveBaseMath.Field>(L, 2)&& (LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 3)))
                {
                    BansheeGz.BGSpline.Curve.BGCurveBaseMath.Field field;translator.Get(L, 2, out field);
                    float distanceRatio = (float)LuaAPI.lua_tonumber(L, 3);
                    
                        UnityEngine.Vector3 gen_ret = gen_to_be_invoked.CalcByDistanceRatio( field, distanceRatio );
                        translator.PushUnityEngineVector3(L, gen_ret);
                    
                    
                    
                    
                    return 1;
                }
            
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to BansheeGz.BGSpline.Components.BGCcMath.CalcByDistanceRatio!");
        }
        
        /// <summary>
        /// Both branches push a single vector and are chosen by whether a boolean follows the
        /// ratio.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_CalcPositionByDistanceRatio(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                BansheeGz.BGSpline.Components.BGCcMath gen_to_be_invoked = (BansheeGz.BGSpline.Components.BGCcMath)translator.FastGetCSObj(L, 1);
            
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                // The flag must be a Lua boolean: obj:CalcPositionByDistanceRatio(0.5, nil) gives
                // a stack of 3 with nil in slot 3, matches neither branch and raises the
                // invalid-arguments error.
                if(gen_param_count == 3&& (LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 2))&& (LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 3))) 
                {
                    float distanceRatio = (float)LuaAPI.lua_tonumber(L, 2);
                    bool useSpline_1 = LuaAPI.lua_toboolean(L, 3);
                    
                        UnityEngine.Vector3 gen_ret = gen_to_be_invoked.CalcPositionByDistanceRatio( distanceRatio, useSpline_1 );
                        translator.PushUnityEngineVector3(L, gen_ret);
                    
                    
                    
                    
                    return 1;
                }
                // A single ratio with no flag selects the one-parameter overload.
                if(gen_param_count == 2&& (LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 2)))
                {
                    float distanceRatio = (float)LuaAPI.lua_tonumber(L, 2);
                    
                        UnityEngine.Vector3 gen_ret = gen_to_be_invoked.CalcPositionByDistanceRatio( distanceRatio );
                        translator.PushUnityEngineVector3(L, gen_ret);
                    
                    
                    
                    
                    return 1;
                }
            
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to BansheeGz.BGSpline.Components.BGCcMath.CalcPositionByDistanceRatio!");
        }
        
        /// <summary>
        /// Same two branches as the method above, each returning one vector from
        /// CalcTangentByDistanceRatio.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_CalcTangentByDistanceRatio(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                BansheeGz.BGSpline.Components.BGCcMath gen_to_be_invoked = (BansheeGz.BGSpline.Components.BGCcMath)translator.FastGetCSObj(L, 1);
            
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 3&& (LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 2))&& (LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 3))) 
                {
                    float distanceRatio = (float)LuaAPI.lua_tonumber(L, 2);
                    bool useSpline_1 = LuaAPI.lua_toboolean(L, 3);
                    
                        UnityEngine.Vector3 gen_ret = gen_to_be_invoked.CalcTangentByDistanceRatio( distanceRatio, useSpline_1 );
                        translator.PushUnityEngineVector3(L, gen_ret);
                    
                    
                    
                    
                    return 1;
                }
                if(gen_param_count == 2&& (LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 2)))
                {
                    float distanceRatio = (float)LuaAPI.lua_tonumber(L, 2);
                    
                        UnityEngine.Vector3 gen_ret = gen_to_be_invoked.CalcTangentByDistanceRatio( distanceRatio );
                        translator.PushUnityEngineVector3(L, gen_ret);
                    
                    
                    
                    
                    return 1;
                }
            
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to BansheeGz.BGSpline.Components.BGCcMath.CalcTangentByDistanceRatio!");
        }
        
        /// <summary>
        /// Same argument shapes as the ratio-first forms of CalcByDistanceRatio: the tangent is an
        /// out parameter, so each successful branch returns two vectors.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_CalcPositionAndTangentByDistanceRatio(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                BansheeGz.BGSpline.Components.BGCcMath gen_to_be_invoked = (BansheeGz.BGSpline.Components.BGCcMath)translator.FastGetCSObj(L, 1);
            
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 3&& (LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 2))&& (LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 3))) 
                {
                    float distanceRatio = (float)LuaAPI.lua_tonumber(L, 2);
                    UnityEngine.Vector3 tangent;
                    bool useSpline_1 = LuaAPI.lua_toboolean(L, 3);
                    
                        UnityEngine.Vector3 gen_ret = gen_to_be_invoked.CalcPositionAndTangentByDistanceRatio( distanceRatio, out tangent, useSpline_1 );
                        translator.PushUnityEngineVector3(L, gen_ret);
                    
                    
                    // The tangent is the second result; returning 2 tells Lua both pushed vectors
                    // belong to this call.
                    translator.PushUnityEngineVector3(L, tangent);
                        
                    
                    
                    
                    return 2;
                }
                if(gen_param_count == 2&& (LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 2)))
                {
                    float distanceRatio = (float)LuaAPI.lua_tonumber(L, 2);
                    UnityEngine.Vector3 tangent;
                    
                        UnityEngine.Vector3 gen_ret = gen_to_be_invoked.CalcPositionAndTangentByDistanceRatio( distanceRatio, out tangent );
                        translator.PushUnityEngineVector3(L, gen_ret);
                    
                    
                    translator.PushUnityEngineVector3(L, tangent);
                        
                    
                    
                    
                    return 2;
                }
            
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to BansheeGz.BGSpline.Components.BGCcMath.CalcPositionAndTangentByDistanceRatio!");
        }
        
        /// <summary>
        /// Distance-based counterpart of CalcByDistanceRatio with the same four shapes:
        /// distance-first calls return the vector plus the out tangent, Field-first calls return
        /// one vector.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_CalcByDistance(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                BansheeGz.BGSpline.Components.BGCcMath gen_to_be_invoked = (BansheeGz.BGSpline.Components.BGCcMath)translator.FastGetCSObj(L, 1);
            
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 3&& (LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 2))&& (LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 3))) 
                {
                    float distance = (float)LuaAPI.lua_tonumber(L, 2);
                    UnityEngine.Vector3 tangent;
                    bool useSpline = LuaAPI.lua_toboolean(L, 3);
                    
                        // The flag is read from slot 3 after the distance and passed as useSpline.
                        UnityEngine.Vector3 gen_ret = gen_to_be_invoked.CalcByDistance( distance, out tangent, useSpline );
                        translator.PushUnityEngineVector3(L, gen_ret);
                    
                    
                    translator.PushUnityEngineVector3(L, tangent);
                        
                    
                    
                    
                    return 2;
                }
                if(gen_param_count == 2&& (LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 2)))
                {
                    // Short form with no flag; the out tangent is still filled and returned.
                    float distance = (float)LuaAPI.lua_tonumber(L, 2);
                    UnityEngine.Vector3 tangent;
                    
                        UnityEngine.Vector3 gen_ret = gen_to_be_invoked.CalcByDistance( distance, out tangent );
                        translator.PushUnityEngineVector3(L, gen_ret);
                    
                    
                    translator.PushUnityEngineVector3(L, tangent);
                        
                    
                    
                    
                    return 2;
                }
                // Only four-value calls reach this branch, because the earlier branches require
                // stacks of 3 and 2.
                if(gen_param_count == 4&& translator.Assignable<BansheeGz.BGSpline.Curve.BGCurveBaseMath.Field>(L, 2)&& (LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 3))&& (LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 4)))
                {
                    BansheeGz.BGSpline.Curve.BGCurveBaseMath.Field field;translator.Get(L, 2, out field);
                    float distance = (float)LuaAPI.lua_tonumber(L, 3);
                    bool useSpline = LuaAPI.lua_toboolean(L, 4);
                    
                        UnityEngine.Vector3 gen_ret = gen_to_be_invoked.CalcByDistance( field, distance, useSpline );
                        translator.PushUnityEngineVector3(L, gen_ret);
                    
                    
                    
                    
                    return 1;
                }
                if(gen_param_count == 3&& translator.Assignable<BansheeGz.BGSpline.Curve.BGCurveBaseMath.Field>(L, 2)&& (LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 3)))
                {
                    BansheeGz.BGSpline.Curve.BGCurveBaseMath.Field field;translator.Get(L, 2, out field);
                    float distance = (float)LuaAPI.lua_tonumber(L, 3);
                    
                        UnityEngine.Vector3 gen_ret = gen_to_be_invoked.CalcByDistance( field, distance );
                        translator.PushUnityEngineVector3(L, gen_ret);
                    
                    
                    
                    
                    return 1;
                }
            
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to BansheeGz.BGSpline.Components.BGCcMath.CalcByDistance!");
        }
        
        /// <summary>
        /// Distance-based lookup; the optional boolean picks the two-parameter overload, and either
        /// branch returns one vector.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_CalcPositionByDistance(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                BansheeGz.BGSpline.Components.BGCcMath gen_to_be_invoked = (BansheeGz.BGSpline.Components.BGCcMath)translator.FastGetCSObj(L, 1);
            
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 3&& (LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 2))&& (LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 3))) 
                {
                    float distance = (float)LuaAPI.lua_tonumber(L, 2);
                    bool useSpline = LuaAPI.lua_toboolean(L, 3);
                    
                        UnityEngine.Vector3 gen_ret = gen_to_be_invoked.CalcPositionByDistance( distance, useSpline );
                        translator.PushUnityEngineVector3(L, gen_ret);
                    
                    
                    
                    
                    return 1;
                }
                if(gen_param_count == 2&& (LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 2)))
                {
                    float distance = (float)LuaAPI.lua_tonumber(L, 2);
                    
                        UnityEngine.Vector3 gen_ret = gen_to_be_invoked.CalcPositionByDistance( distance );
                        translator.PushUnityEngineVector3(L, gen_ret);
                    
                    
                    
                    
                    return 1;
                }
            
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to BansheeGz.BGSpline.Components.BGCcMath.CalcPositionByDistance!");
        }
        
        /// <summary>
        /// Same optional boolean and single-vector result as the method above, for
        /// CalcTangentByDistance.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_CalcTangentByDistance(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                BansheeGz.BGSpline.Components.BGCcMath gen_to_be_invoked = (BansheeGz.BGSpline.Components.BGCcMath)translator.FastGetCSObj(L, 1);
            
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 3&& (LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 2))&& (LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 3))) 
                {
                    float distance = (float)LuaAPI.lua_tonumber(L, 2);
                    bool useSpline = LuaAPI.lua_toboolean(L, 3);
                    
                        UnityEngine.Vector3 gen_ret = gen_to_be_invoked.CalcTangentByDistance( distance, useSpline );
                        translator.PushUnityEngineVector3(L, gen_ret);
                    
                    
                    
                    
                    return 1;
                }
                if(gen_param_count == 2&& (LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 2)))
                {
                    float distance = (float)LuaAPI.lua_tonumber(L, 2);
                    
                        UnityEngine.Vector3 gen_ret = gen_to_be_invoked.CalcTangentByDistance( distance );
                        translator.PushUnityEngineVector3(L, gen_ret);
                    
                    
                    
                    
                    return 1;
                }
            
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to BansheeGz.BGSpline.Components.BGCcMath.CalcTangentByDistance!");
        }
        
        /// <summary>
        /// Both branches return two vectors: the call's result followed by the out tangent.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_CalcPositionAndTangentByDistance(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                BansheeGz.BGSpline.Components.BGCcMath gen_to_be_invoked = (BansheeGz.BGSpline.Components.BGCcMath)translator.FastGetCSObj(L, 1);
            
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 3&& (LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 2))&& (LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 3))) 
                {
                    float distance = (float)LuaAPI.lua_tonumber(L, 2);
                    UnityEngine.Vector3 tangent;
                    bool useSpline = LuaAPI.lua_toboolean(L, 3);
                    
                        UnityEngine.Vector3 gen_ret = gen_to_be_invoked.CalcPositionAndTangentByDistance( distance, out tangent, useSpline );
                        translator.PushUnityEngineVector3(L, gen_ret);
                    
                    
                    translator.PushUnityEngineVector3(L, tangent);
                        
                    
                    
                    
                    return 2;
                }
                if(gen_param_count == 2&& (LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 2)))
                {
                    float distance = (float)LuaAPI.lua_tonumber(L, 2);
                    UnityEngine.Vector3 tangent;
                    
                        UnityEngine.Vector3 gen_ret = gen_to_be_invoked.CalcPositionAndTangentByDistance( distance, out tangent );
                        translator.PushUnityEngineVector3(L, gen_ret);
                    
                    
                    translator.PushUnityEngineVector3(L, tangent);
                        
                    
                    
                    
                    return 2;
                }
            
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to BansheeGz.BGSpline.Components.BGCcMath.CalcPositionAndTangentByDistance!");
        }
        
        /// <summary>
        /// Nine branches cover three C# signatures of CalcPositionByClosestPoint, each with zero,
        /// one or two trailing booleans. They are tested strictly in order, and the first passing
        /// test decides which overload runs and how many values come back.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_CalcPositionByClosestPoint(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                BansheeGz.BGSpline.Components.BGCcMath gen_to_be_invoked = (BansheeGz.BGSpline.Components.BGCcMath)translator.FastGetCSObj(L, 1);
            
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                // Slot 2 must be assignable to Vector3 and slots 3 and 4 must be Lua booleans;
                // obj:CalcPositionByClosestPoint(p, true, false) matches here and passes the flags
                // as firstMatchOnly and useSpline in that order.
                if(gen_param_count == 4&& translator.Assignable<UnityEngine.Vector3>(L, 2)&& (LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 3))&& (LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 4))) 
                {
                    // The point is read with translator.Get, which converts the Lua value in slot
                    // 2 that passed the Vector3 check.
                    UnityEngine.Vector3 point;translator.Get(L, 2, out point);
                    bool firstMatchOnly = LuaAPI.lua_toboolean(L, 3);
                    bool useSpline = LuaAPI.lua_toboolean(L, 4);
                    
                        UnityEngine.Vector3 gen_ret = gen_to_be_invoked.CalcPositionByClosestPoint( point, firstMatchOnly, useSpline );
                        translator.PushUnityEngineVector3(L, gen_ret);
                    
                    
                    
                    
                    return 1;
                }
                // One trailing boolean: only firstMatchOnly is passed, using the C# form without
                // useSpline.
                if(gen_param_count == 3&& translator.Assignable<UnityEngine.Vector3>(L, 2)&& (LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 3)))
                {
                    UnityEngine.Vector3 point;translator.Get(L, 2, out point);
                    bool firstMatchOnly = LuaAPI.lua_toboolean(L, 3);
                    
                        UnityEngine.Vector3 gen_ret = gen_to_be_invoked.CalcPositionByClosestPoint( point, firstMatchOnly );
                        translator.PushUnityEngineVector3(L, gen_ret);
                    
                    
                    
                    
                    return 1;
                }
                // The point alone: the shortest form, returning a single vector.
                if(gen_param_count == 2&& translator.Assignable<UnityEngine.Vector3>(L, 2))
                {
                    UnityEngine.Vector3 point;translator.Get(L, 2, out point);
                    
                        UnityEngine.Vector3 gen_ret = gen_to_be_invoked.CalcPositionByClosestPoint( point );
                        translator.PushUnityEngineVector3(L, gen_ret);
                    
                    
                    
                    
                    return 1;
                }
                // This group calls the signature with an out distance and pushes it as a Lua
                // number after the vector.
                if(gen_param_count == 4&& translator.Assignable<UnityEngine.Vector3>(L, 2)&& (LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 3))&& (LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 4)))
                {
                    UnityEngine.Vector3 point;translator.Get(L, 2, out point);
                    float distance_out;
                    bool firstMatchOnly = LuaAPI.lua_toboolean(L, 3);
                    bool useSpline = LuaAPI.lua_toboolean(L, 4);
                    
                        UnityEngine.Vector3 gen_ret = gen_to_be_invoked.CalcPositionByClosestPoint( point, out distance_out, firstMatchOnly, useSpline );
                        translator.PushUnityEngineVector3(L, gen_ret);
                    
                    
                    // distance_out is a float widened to a Lua number and is the second of the two
                    // results.
                    LuaAPI.lua_pushnumber(L, distance_out);
                        
                    
                    
                    
                    return 2;
                }
                if(gen_param_count == 3&& translator.Assignable<UnityEngine.Vector3>(L, 2)&& (LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 3)))
                {
                    UnityEngine.Vector3 point;translator.Get(L, 2, out point);
                    float distance_out;
                    bool firstMatchOnly = LuaAPI.lua_toboolean(L, 3);
                    
                        UnityEngine.Vector3 gen_ret = gen_to_be_invoked.CalcPositionByClosestPoint( point, out distance_out, firstMatchOnly );
                        translator.PushUnityEngineVector3(L, gen_ret);
                    
                    
                    LuaAPI.lua_pushnumber(L, distance_out);
                        
                    
                    
                    
                    return 2;
                }
                if(gen_param_count == 2&& translator.Assignable<UnityEngine.Vector3>(L, 2))
                {
                    UnityEngine.Vector3 point;translator.Get(L, 2, out point);
                    float distance_out;
                    
                        UnityEngine.Vector3 gen_ret = gen_to_be_invoked.CalcPositionByClosestPoint( point, out distance_out );
                        translator.PushUnityEngineVector3(L, gen_ret);
                    
                    
                    LuaAPI.lua_pushnumber(L, distance_out);
                        
                    
                    
                    
                    return 2;
                }
                // This group uses the signature with both out distance and out tangent and returns
                // three values: the vector, the distance, then the tangent.
                if(gen_param_count == 4&& translator.Assignable<UnityEngine.Vector3>(L, 2)&& (LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 3))&& (LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 4)))
                {
                    UnityEngine.Vector3 point;translator.Get(L, 2, out point);
                    float distance_out;
                    UnityEngine.Vector3 tangent_out;
                    bool firstMatchOnly = LuaAPI.lua_toboolean(L, 3);
                    bool useSpline = LuaAPI.lua_toboolean(L, 4);
                    
                        // Arguments reach C# as the point, the two out slots and then the flags;
                        // the out slots get no values from Lua.
                        UnityEngine.Vector3 gen_ret = gen_to_be_invoked.CalcPositionByClosestPoint( point, out distance_out, out tangent_out, firstMatchOnly, useSpline );
                        translator.PushUnityEngineVector3(L, gen_ret);
                    
                    
                    LuaAPI.lua_pushnumber(L, distance_out);
                        
                    translator.PushUnityEngineVector3(L, tangent_out);
                        
                    
                    
                    
                    // Returning 3 exposes all three pushed values, which a Lua caller receives as
                    // local p, d, t = ...
                    return 3;
                }
                if(gen_param_count == 3&& translator.Assignable<UnityEngine.Vector3>(L, 2)&& (LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 3)))
                {
                    UnityEngine.Vector3 point;translator.Get(L, 2, out point);
                    float distance_out;
                    UnityEngine.Vector3 tangent_out;
                    bool firstMatchOnly = LuaAPI.lua_toboolean(L, 3);
                    
                        UnityEngine.Vector3 gen_ret = gen_to_be_invoked.CalcPositionByClosestPoint( point, out distance_out, out tangent_out, firstMatchOnly );
                        translator.PushUnityEngineVector3(L, gen_ret);
                    
                    
                    LuaAPI.lua_pushnumber(L, distance_out);
                        
                    translator.PushUnityEngineVector3(L, tangent_out);
                        
                    
                    
                    
                    return 3;
                }
                if(gen_param_count == 2&& translator.Assignable<UnityEngine.Vector3>(L, 2))
                {
                    UnityEngine.Vector3 point;translator.Get(L, 2, out point);
                    float distance_out;
                    UnityEngine.Vector3 tangent_out;
                    
                        UnityEngine.Vector3 gen_ret = gen_to_be_invoked.CalcPositionByClosestPoint( point, out distance_out, out tangent_out );
                        translator.PushUnityEngineVector3(L, gen_ret);
                    
                    
                    LuaAPI.lua_pushnumber(L, distance_out);
                        
                    translator.PushUnityEngineVector3(L, tangent_out);
                        
                    
                    
                    
                    return 3;
                }
            
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // The shared failure path when slot 2 isn't assignable to Vector3, a flag isn't a Lua
            // boolean, or the stack holds more than four values.
            return LuaAPI.luaL_error(L, "invalid arguments to BansheeGz.BGSpline.Components.BGCcMath.CalcPositionByClosestPoint!");
        }
        
        /// <summary>
        /// Fixed signature: slot 2 is read as a distance without checks and converted to float, and
        /// the section index comes back as one integer.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_CalcSectionIndexByDistance(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                BansheeGz.BGSpline.Components.BGCcMath gen_to_be_invoked = (BansheeGz.BGSpline.Components.BGCcMath)translator.FastGetCSObj(L, 1);
                float distance = (float)LuaAPI.lua_tonumber(L, 2);
                
                    int gen_ret = gen_to_be_invoked.CalcSectionIndexByDistance( distance );
                    // The int result is pushed with xlua_pushinteger as an integer value, not as a
                    // float number.
                    LuaAPI.xlua_pushinteger(L, gen_ret);
                    
                    
                    return 1;
                
            
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Same as the distance version but with a ratio; lua_tonumber reads a missing argument as
        /// 0, so obj:CalcSectionIndexByDistanceRatio() asks for the section at ratio 0.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_CalcSectionIndexByDistanceRatio(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                BansheeGz.BGSpline.Components.BGCcMath gen_to_be_invoked = (BansheeGz.BGSpline.Components.BGCcMath)translator.FastGetCSObj(L, 1);
                float distanceRatio = (float)LuaAPI.lua_tonumber(L, 2);
                
                    int gen_ret = gen_to_be_invoked.CalcSectionIndexByDistanceRatio( distanceRatio );
                    LuaAPI.xlua_pushinteger(L, gen_ret);
                    
                    
                    return 1;
                
            
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        
        /// <summary>
        /// Property getters: each reads the instance from slot 1, pushes the property value as one
        /// result and returns 1; the property is read again on every access from Lua, and nothing
        /// is cached here.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_MathType(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                BansheeGz.BGSpline.Components.BGCcMath gen_to_be_invoked = (BansheeGz.BGSpline.Components.BGCcMath)translator.FastGetCSObj(L, 1);
                // MathType is an enum and goes through the generic translator.Push, which chooses
                // its Lua representation.
                translator.Push(L, gen_to_be_invoked.MathType);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_SectionParts(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                BansheeGz.BGSpline.Components.BGCcMath gen_to_be_invoked = (BansheeGz.BGSpline.Components.BGCcMath)translator.FastGetCSObj(L, 1);
                // Integer properties are pushed with xlua_pushinteger, floats with lua_pushnumber
                // and booleans with lua_pushboolean, matching the C# property type.
                LuaAPI.xlua_pushinteger(L, gen_to_be_invoked.SectionParts);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_OptimizeStraightLines(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                BansheeGz.BGSpline.Components.BGCcMath gen_to_be_invoked = (BansheeGz.BGSpline.Components.BGCcMath)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushboolean(L, gen_to_be_invoked.OptimizeStraightLines);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_Tolerance(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                BansheeGz.BGSpline.Components.BGCcMath gen_to_be_invoked = (BansheeGz.BGSpline.Components.BGCcMath)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushnumber(L, gen_to_be_invoked.Tolerance);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_Fields(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                BansheeGz.BGSpline.Components.BGCcMath gen_to_be_invoked = (BansheeGz.BGSpline.Components.BGCcMath)translator.FastGetCSObj(L, 1);
                // Fields is not a Lua primitive, so it goes through the generic translator path.
                translator.Push(L, gen_to_be_invoked.Fields);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_UsePositionToCalculateTangents(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                BansheeGz.BGSpline.Components.BGCcMath gen_to_be_invoked = (BansheeGz.BGSpline.Components.BGCcMath)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushboolean(L, gen_to_be_invoked.UsePositionToCalculateTangents);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_UpdateMode(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                BansheeGz.BGSpline.Components.BGCcMath gen_to_be_invoked = (BansheeGz.BGSpline.Components.BGCcMath)translator.FastGetCSObj(L, 1);
                // UpdateMode is an enum and, like MathType, is pushed through the generic
                // translator.
                translator.Push(L, gen_to_be_invoked.UpdateMode);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_RendererForUpdateCheck(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                BansheeGz.BGSpline.Components.BGCcMath gen_to_be_invoked = (BansheeGz.BGSpline.Components.BGCcMath)translator.FastGetCSObj(L, 1);
                // The Renderer reference is pushed through the translator, which wraps it as
                // userdata.
                translator.Push(L, gen_to_be_invoked.RendererForUpdateCheck);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_Error(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                BansheeGz.BGSpline.Components.BGCcMath gen_to_be_invoked = (BansheeGz.BGSpline.Components.BGCcMath)translator.FastGetCSObj(L, 1);
                // The message text is pushed as a Lua string with lua_pushstring.
                LuaAPI.lua_pushstring(L, gen_to_be_invoked.Error);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_Warning(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                BansheeGz.BGSpline.Components.BGCcMath gen_to_be_invoked = (BansheeGz.BGSpline.Components.BGCcMath)translator.FastGetCSObj(L, 1);
                // Warning and Info take the same string path as Error.
                LuaAPI.lua_pushstring(L, gen_to_be_invoked.Warning);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_Info(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                BansheeGz.BGSpline.Components.BGCcMath gen_to_be_invoked = (BansheeGz.BGSpline.Components.BGCcMath)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushstring(L, gen_to_be_invoked.Info);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_SupportHandles(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                BansheeGz.BGSpline.Components.BGCcMath gen_to_be_invoked = (BansheeGz.BGSpline.Components.BGCcMath)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushboolean(L, gen_to_be_invoked.SupportHandles);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_SupportHandlesSettings(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                BansheeGz.BGSpline.Components.BGCcMath gen_to_be_invoked = (BansheeGz.BGSpline.Components.BGCcMath)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushboolean(L, gen_to_be_invoked.SupportHandlesSettings);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_SpheresScale(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                BansheeGz.BGSpline.Components.BGCcMath gen_to_be_invoked = (BansheeGz.BGSpline.Components.BGCcMath)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushnumber(L, gen_to_be_invoked.SpheresScale);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_SpheresColor(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                BansheeGz.BGSpline.Components.BGCcMath gen_to_be_invoked = (BansheeGz.BGSpline.Components.BGCcMath)translator.FastGetCSObj(L, 1);
                // Color uses the translator's dedicated push for UnityEngine.Color rather than the
                // generic Push.
                translator.PushUnityEngineColor(L, gen_to_be_invoked.SpheresColor);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_SpheresCount(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                BansheeGz.BGSpline.Components.BGCcMath gen_to_be_invoked = (BansheeGz.BGSpline.Components.BGCcMath)translator.FastGetCSObj(L, 1);
                LuaAPI.xlua_pushinteger(L, gen_to_be_invoked.SpheresCount);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_Math(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                BansheeGz.BGSpline.Components.BGCcMath gen_to_be_invoked = (BansheeGz.BGSpline.Components.BGCcMath)translator.FastGetCSObj(L, 1);
                // The Math object is pushed through the generic translator like the other
                // non-primitive values.
                translator.Push(L, gen_to_be_invoked.Math);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        /// <summary>
        /// Property setters: slot 1 is the instance and slot 2 the new value; each returns 0 and
        /// reports any exception thrown during conversion or assignment as a Lua error.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_MathType(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                BansheeGz.BGSpline.Components.BGCcMath gen_to_be_invoked = (BansheeGz.BGSpline.Components.BGCcMath)translator.FastGetCSObj(L, 1);
                // Enum values are read with translator.Get into a local first, because C# does not
                // allow a property to be passed as an out argument.
                BansheeGz.BGSpline.Components.BGCcMath.MathTypeEnum gen_value;translator.Get(L, 2, out gen_value);
				gen_to_be_invoked.MathType = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_SectionParts(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                BansheeGz.BGSpline.Components.BGCcMath gen_to_be_invoked = (BansheeGz.BGSpline.Components.BGCcMath)translator.FastGetCSObj(L, 1);
                // SectionParts receives the value through xlua_tointeger with no range check here;
                // any limits are up to the property itself.
                gen_to_be_invoked.SectionParts = LuaAPI.xlua_tointeger(L, 2);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_OptimizeStraightLines(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                BansheeGz.BGSpline.Components.BGCcMath gen_to_be_invoked = (BansheeGz.BGSpline.Components.BGCcMath)translator.FastGetCSObj(L, 1);
                // lua_toboolean treats only nil and false as false, so obj.OptimizeStraightLines =
                // 0 sets true, and assigning nil sets false.
                gen_to_be_invoked.OptimizeStraightLines = LuaAPI.lua_toboolean(L, 2);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_Tolerance(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                BansheeGz.BGSpline.Components.BGCcMath gen_to_be_invoked = (BansheeGz.BGSpline.Components.BGCcMath)translator.FastGetCSObj(L, 1);
                // lua_tonumber reads non-numeric values as 0, so obj.Tolerance = "abc" assigns 0
                // instead of raising an error; numbers are narrowed from double to float.
                gen_to_be_invoked.Tolerance = (float)LuaAPI.lua_tonumber(L, 2);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_Fields(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                BansheeGz.BGSpline.Components.BGCcMath gen_to_be_invoked = (BansheeGz.BGSpline.Components.BGCcMath)translator.FastGetCSObj(L, 1);
                // As with the enums, the value is converted into a local by translator.Get before
                // it is assigned.
                BansheeGz.BGSpline.Curve.BGCurveBaseMath.Fields gen_value;translator.Get(L, 2, out gen_value);
				gen_to_be_invoked.Fields = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_UsePositionToCalculateTangents(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                BansheeGz.BGSpline.Components.BGCcMath gen_to_be_invoked = (BansheeGz.BGSpline.Components.BGCcMath)translator.FastGetCSObj(L, 1);
                // Same boolean rule as OptimizeStraightLines: any value except nil and false turns
                // the flag on.
                gen_to_be_invoked.UsePositionToCalculateTangents = LuaAPI.lua_toboolean(L, 2);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_UpdateMode(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                BansheeGz.BGSpline.Components.BGCcMath gen_to_be_invoked = (BansheeGz.BGSpline.Components.BGCcMath)translator.FastGetCSObj(L, 1);
                // UpdateModeEnum is read through translator.Get, the same way as MathType above.
                BansheeGz.BGSpline.Components.BGCcMath.UpdateModeEnum gen_value;translator.Get(L, 2, out gen_value);
				gen_to_be_invoked.UpdateMode = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_RendererForUpdateCheck(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                BansheeGz.BGSpline.Components.BGCcMath gen_to_be_invoked = (BansheeGz.BGSpline.Components.BGCcMath)translator.FastGetCSObj(L, 1);
                // GetObject converts slot 2 with Renderer as the expected type; the explicit cast
                // throws InvalidCastException if what comes back is some other type, and the catch
                // turns that into a Lua error.
                gen_to_be_invoked.RendererForUpdateCheck = (UnityEngine.Renderer)translator.GetObject(L, 2, typeof(UnityEngine.Renderer));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_SpheresScale(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                BansheeGz.BGSpline.Components.BGCcMath gen_to_be_invoked = (BansheeGz.BGSpline.Components.BGCcMath)translator.FastGetCSObj(L, 1);
                // SpheresScale follows the float rule: narrowed from the Lua double, with
                // non-numbers read as 0.
                gen_to_be_invoked.SpheresScale = (float)LuaAPI.lua_tonumber(L, 2);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_SpheresColor(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                BansheeGz.BGSpline.Components.BGCcMath gen_to_be_invoked = (BansheeGz.BGSpline.Components.BGCcMath)translator.FastGetCSObj(L, 1);
                // Color is a struct and goes through a local for the same out-parameter reason as
                // the enum setters.
                UnityEngine.Color gen_value;translator.Get(L, 2, out gen_value);
				gen_to_be_invoked.SpheresColor = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_SpheresCount(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                BansheeGz.BGSpline.Components.BGCcMath gen_to_be_invoked = (BansheeGz.BGSpline.Components.BGCcMath)translator.FastGetCSObj(L, 1);
                // SpheresCount is taken as an int through xlua_tointeger.
                gen_to_be_invoked.SpheresCount = LuaAPI.xlua_tointeger(L, 2);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Adds or removes a ChangedMath handler. Lua calls it as obj:ChangedMath("+", f) or
        /// obj:ChangedMath("-", f), so the stack holds the instance, the operator string and the
        /// handler, in that order.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _e_ChangedMath(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                // The instance is fetched without a type check; an exception from the cast or the
                // subscription is caught below.
                BansheeGz.BGSpline.Components.BGCcMath gen_to_be_invoked = (BansheeGz.BGSpline.Components.BGCcMath)translator.FastGetCSObj(L, 1);
                // The handler is converted before the count and operator checks, so a slot 3 that
                // can't become an EventHandler fails first, with the "#3" message naming that
                // argument.
                System.EventHandler gen_delegate = translator.GetDelegate<System.EventHandler>(L, 3);
                if(gen_delegate == null) 
                {
                    return LuaAPI.luaL_error(L, "#3 need System.EventHandler!");
                }
                            
                // Exactly three values are required; a valid handler followed by an extra value
                // skips both operators and ends in the invalid-arguments error.
                if (gen_param_count == 3)
                {
                    // The operator must be exactly the string "+" or "-"; anything else, such as
                    // "add", matches neither test.
                    if (LuaAPI.xlua_is_eq_str(L, 2, "+"))
                    {
                        gen_to_be_invoked.ChangedMath += gen_delegate;
                        return 0;
                    }
                    if (LuaAPI.xlua_is_eq_str(L, 2, "-"))
                    {
                        // Removal uses the delegate just converted, so it only detaches a handler
                        // if that delegate compares equal to one added earlier; otherwise the
                        // event is left as it was.
                        gen_to_be_invoked.ChangedMath -= gen_delegate;
                        return 0;
                    }
                }
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // The shared failure path for a wrong stack size or an unknown operator string.
            return LuaAPI.luaL_error(L, "invalid arguments to BansheeGz.BGSpline.Components.BGCcMath.ChangedMath!");
        }
    }
}
