/*
 * Exposes BGCurvePoint to Lua scripts running under xLua. __Register fills one set of tables with
 * the methods, getters and setters each point instance answers to, and a class table with a
 * constructor and two static functions; every entry is a static callback that Lua calls with a raw
 * state pointer. Each callback follows the same path: it finds the ObjectTranslator for that
 * state, reads the receiver and arguments off the Lua stack by slot number, calls the real
 * BGCurvePoint member, pushes any result back and returns how many values it pushed. This class
 * keeps no state of its own, and __Register must run for a state before Lua code there can use any
 * of these members.
 */
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;
using LuaCSFunction = XLua.LuaDLL.lua_CSFunction;

using System;
using XLua;


namespace XLua.CSObjectWrap
{
    /// <summary>
    /// Holds only static callbacks and is never instantiated. Each callback looks up its translator
    /// again from the state pointer it receives, so the same code serves every Lua state the pool
    /// knows about.
    /// </summary>
    public class BansheeGzBGSplineCurveBGCurvePointWrap
    {
        /// <summary>
        /// Call this once per Lua state, passing that state's pointer. The translator found here
        /// goes to both the begin and end calls so they can bind the tables being built to
        /// BGCurvePoint for this state.
        /// </summary>
        public static void __Register(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type type = typeof(BansheeGz.BGSpline.Curve.BGCurvePoint);
			// The 0, 18, 13 and 12 match, in order, the metamethods, methods, getters and setters
			// registered below: none, eighteen, thirteen and twelve. Keep them in step when a
			// registration is added or removed.
			Utils.BeginObjectRegister(type, L, translator, 0, 18, 13, 12);
			
			// Each name is the key Lua code uses with colon syntax, for example
			// point:GetFloat("speed"), and maps to the _m_ callback of the same name. No name is
			// registered twice, so each callback handles exactly one signature and checks no
			// argument count.
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetFloat", _m_GetFloat);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetBool", _m_GetBool);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetInt", _m_GetInt);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetVector3", _m_GetVector3);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetQuaternion", _m_GetQuaternion);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetBounds", _m_GetBounds);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetColor", _m_GetColor);
			// GetField and SetField are the untyped pair. They take a System.Type next to the
			// field name, whereas the typed getters and setters around them take only the name,
			// plus the value for a setter.
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetField", _m_GetField);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "SetField", _m_SetField);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "SetFloat", _m_SetFloat);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "SetBool", _m_SetBool);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "SetInt", _m_SetInt);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "SetVector3", _m_SetVector3);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "SetQuaternion", _m_SetQuaternion);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "SetBounds", _m_SetBounds);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "SetColor", _m_SetColor);
			// Get is keyed by a FieldEnum value rather than by a field name string, and always
			// yields a Vector3.
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "Get", _m_Get);
			// ToString is registered as an ordinary method, so Lua code calls it as
			// point:ToString().
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "ToString", _m_ToString);
			
			
			
			
			// Curve is the one property that gets a getter here but no setter below, so Lua code
			// can read it but cannot assign it.
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "Curve", _g_get_Curve);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "PrivateValuesForFields", _g_get_PrivateValuesForFields);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "PositionLocal", _g_get_PositionLocal);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "PositionLocalTransformed", _g_get_PositionLocalTransformed);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "PositionWorld", _g_get_PositionWorld);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "ControlFirstLocal", _g_get_ControlFirstLocal);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "ControlFirstLocalTransformed", _g_get_ControlFirstLocalTransformed);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "ControlFirstWorld", _g_get_ControlFirstWorld);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "ControlSecondLocal", _g_get_ControlSecondLocal);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "ControlSecondLocalTransformed", _g_get_ControlSecondLocalTransformed);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "ControlSecondWorld", _g_get_ControlSecondWorld);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "ControlType", _g_get_ControlType);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "PointTransform", _g_get_PointTransform);
            
			// There are twelve setters, one for every getter above except Curve. Each one reads
			// the new value from slot 2, right after the object in slot 1.
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "PrivateValuesForFields", _s_set_PrivateValuesForFields);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "PositionLocal", _s_set_PositionLocal);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "PositionLocalTransformed", _s_set_PositionLocalTransformed);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "PositionWorld", _s_set_PositionWorld);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "ControlFirstLocal", _s_set_ControlFirstLocal);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "ControlFirstLocalTransformed", _s_set_ControlFirstLocalTransformed);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "ControlFirstWorld", _s_set_ControlFirstWorld);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "ControlSecondLocal", _s_set_ControlSecondLocal);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "ControlSecondLocalTransformed", _s_set_ControlSecondLocalTransformed);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "ControlSecondWorld", _s_set_ControlSecondWorld);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "ControlType", _s_set_ControlType);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "PointTransform", _s_set_PointTransform);
            
			
			// All five optional handlers are passed as null, so instances of this type get nothing
			// beyond the names registered above.
			Utils.EndObjectRegister(type, L, translator, null, null,
			    null, null, null);

		    // On the class side, __CreateInstance becomes the constructor Lua reaches through the
		    // class table. The 0, 0 mean there are no static getters or setters, so the two
		    // functions below are the only static members besides the constructor.
		    Utils.BeginClassRegister(type, L, __CreateInstance, 3, 0, 0);
			
			// Static functions are called with dot syntax, for example
			// BGCurvePoint.PrivateFieldAdded(field, values). There is no receiver, so their
			// arguments start at slot 1 rather than slot 2.
			Utils.RegisterFunc(L, Utils.CLS_IDX, "PrivateFieldDeleted", _m_PrivateFieldDeleted_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "PrivateFieldAdded", _m_PrivateFieldAdded_xlua_st_);
			
			
			
			
			
            
			// Closes the class table. Only after this call are both the instance and class sides
			// usable from Lua.
			Utils.EndClassRegister(type, L, translator);
        }

        /// <summary>
        /// The attribute lets Unity's ahead-of-time builds hand this static method to native Lua as
        /// a C function pointer. Every callback in the class carries it for that reason.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int __CreateInstance(RealStatePtr L)
        {
            
            // Picks a BGCurvePoint constructor overload by the stack height and the type in each
            // slot, trying the branches top to bottom and using the first that matches. Slot 1 is
            // never read and the arguments begin at slot 2, so a height of 4 means three
            // arguments. For example, (curve, pos, true) gives height 4 with a boolean in slot 4
            // and takes the first branch, while (curve, pos) gives height 3 and takes the second.
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Three arguments: curve, position and a flag. The flag must be an actual Lua
                // boolean, so nil in slot 4 fails this test, and the call then moves on to the
                // other four-slot branch.
                if(LuaAPI.lua_gettop(L) == 4 && translator.Assignable<BansheeGz.BGSpline.Curve.BGCurve>(L, 2) && translator.Assignable<UnityEngine.Vector3>(L, 3) && LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 4)) 
                {
                    // Assignable already checked slot 2, so this cast only turns GetObject's
                    // object result into a BGCurve.
                    BansheeGz.BGSpline.Curve.BGCurve _curve = (BansheeGz.BGSpline.Curve.BGCurve)translator.GetObject(L, 2, typeof(BansheeGz.BGSpline.Curve.BGCurve));
                    // Reads the vector in slot 3 into a local through the translator's
                    // out-parameter overload for Vector3.
                    UnityEngine.Vector3 _position;translator.Get(L, 3, out _position);
                    // The type check above guarantees a real boolean here, so lua_toboolean
                    // returns exactly what the script passed.
                    bool _setXZPlane = LuaAPI.lua_toboolean(L, 4);
                    
                    var gen_ret = new BansheeGz.BGSpline.Curve.BGCurvePoint(_curve, _position, _setXZPlane);
                    // The new point is pushed as one value, and returning 1 tells Lua the
                    // constructor call produced one result.
                    translator.Push(L, gen_ret);
                    return 1;
                }
                // Two arguments, curve and position, with no flag. Nothing else uses height 3, so
                // no other branch can compete for this call.
                if(LuaAPI.lua_gettop(L) == 3 && translator.Assignable<BansheeGz.BGSpline.Curve.BGCurve>(L, 2) && translator.Assignable<UnityEngine.Vector3>(L, 3)) 
                {
                    BansheeGz.BGSpline.Curve.BGCurve _curve = (BansheeGz.BGSpline.Curve.BGCurve)translator.GetObject(L, 2, typeof(BansheeGz.BGSpline.Curve.BGCurve));
                    UnityEngine.Vector3 _position;translator.Get(L, 3, out _position);
                    
                    var gen_ret = new BansheeGz.BGSpline.Curve.BGCurvePoint(_curve, _position);
                    translator.Push(L, gen_ret);
                    return 1;
                }
                // Four arguments: curve, position, a ControlTypeEnum and a trailing boolean flag.
                if(LuaAPI.lua_gettop(L) == 5 && translator.Assignable<BansheeGz.BGSpline.Curve.BGCurve>(L, 2) && translator.Assignable<UnityEngine.Vector3>(L, 3) && translator.Assignable<BansheeGz.BGSpline.Curve.BGCurvePoint.ControlTypeEnum>(L, 4) && LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 5)) 
                {
                    BansheeGz.BGSpline.Curve.BGCurve _curve = (BansheeGz.BGSpline.Curve.BGCurve)translator.GetObject(L, 2, typeof(BansheeGz.BGSpline.Curve.BGCurve));
                    UnityEngine.Vector3 _position;translator.Get(L, 3, out _position);
                    // The enum is read through the translator's typed out-parameter overload, the
                    // same way the vectors are.
                    BansheeGz.BGSpline.Curve.BGCurvePoint.ControlTypeEnum _controlType;translator.Get(L, 4, out _controlType);
                    bool _setXZPlane = LuaAPI.lua_toboolean(L, 5);
                    
                    var gen_ret = new BansheeGz.BGSpline.Curve.BGCurvePoint(_curve, _position, _controlType, _setXZPlane);
                    translator.Push(L, gen_ret);
                    return 1;
                }
                // Shares height 4 with the first branch and differs only in slot 4: there the
                // first branch wants a Lua boolean, this one a value assignable to
                // ControlTypeEnum. A call such as (curve, pos, true) is taken by the first branch
                // and never reaches this one.
                if(LuaAPI.lua_gettop(L) == 4 && translator.Assignable<BansheeGz.BGSpline.Curve.BGCurve>(L, 2) && translator.Assignable<UnityEngine.Vector3>(L, 3) && translator.Assignable<BansheeGz.BGSpline.Curve.BGCurvePoint.ControlTypeEnum>(L, 4)) 
                {
                    BansheeGz.BGSpline.Curve.BGCurve _curve = (BansheeGz.BGSpline.Curve.BGCurve)translator.GetObject(L, 2, typeof(BansheeGz.BGSpline.Curve.BGCurve));
                    UnityEngine.Vector3 _position;translator.Get(L, 3, out _position);
                    BansheeGz.BGSpline.Curve.BGCurvePoint.ControlTypeEnum _controlType;translator.Get(L, 4, out _controlType);
                    
                    var gen_ret = new BansheeGz.BGSpline.Curve.BGCurvePoint(_curve, _position, _controlType);
                    translator.Push(L, gen_ret);
                    return 1;
                }
                // Six arguments: curve, position, control type, the two control vectors, named
                // local here, and a boolean flag in slot 7.
                if(LuaAPI.lua_gettop(L) == 7 && translator.Assignable<BansheeGz.BGSpline.Curve.BGCurve>(L, 2) && translator.Assignable<UnityEngine.Vector3>(L, 3) && translator.Assignable<BansheeGz.BGSpline.Curve.BGCurvePoint.ControlTypeEnum>(L, 4) && translator.Assignable<UnityEngine.Vector3>(L, 5) && translator.Assignable<UnityEngine.Vector3>(L, 6) && LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 7)) 
                {
                    // Slots 2 to 7 are read in the same order as the constructor's parameters, so
                    // the argument order a Lua caller uses is the parameter order passed below.
                    BansheeGz.BGSpline.Curve.BGCurve _curve = (BansheeGz.BGSpline.Curve.BGCurve)translator.GetObject(L, 2, typeof(BansheeGz.BGSpline.Curve.BGCurve));
                    UnityEngine.Vector3 _position;translator.Get(L, 3, out _position);
                    BansheeGz.BGSpline.Curve.BGCurvePoint.ControlTypeEnum _controlType;translator.Get(L, 4, out _controlType);
                    UnityEngine.Vector3 _controlFirstLocal;translator.Get(L, 5, out _controlFirstLocal);
                    UnityEngine.Vector3 _controlSecondLocal;translator.Get(L, 6, out _controlSecondLocal);
                    bool _setXZPlane = LuaAPI.lua_toboolean(L, 7);
                    
                    var gen_ret = new BansheeGz.BGSpline.Curve.BGCurvePoint(_curve, _position, _controlType, _controlFirstLocal, _controlSecondLocal, _setXZPlane);
                    translator.Push(L, gen_ret);
                    return 1;
                }
                // Five arguments: the same as the branch above but without the trailing flag.
                if(LuaAPI.lua_gettop(L) == 6 && translator.Assignable<BansheeGz.BGSpline.Curve.BGCurve>(L, 2) && translator.Assignable<UnityEngine.Vector3>(L, 3) && translator.Assignable<BansheeGz.BGSpline.Curve.BGCurvePoint.ControlTypeEnum>(L, 4) && translator.Assignable<UnityEngine.Vector3>(L, 5) && translator.Assignable<UnityEngine.Vector3>(L, 6)) 
                {
                    BansheeGz.BGSpline.Curve.BGCurve _curve = (BansheeGz.BGSpline.Curve.BGCurve)translator.GetObject(L, 2, typeof(BansheeGz.BGSpline.Curve.BGCurve));
                    UnityEngine.Vector3 _position;translator.Get(L, 3, out _position);
                    BansheeGz.BGSpline.Curve.BGCurvePoint.ControlTypeEnum _controlType;translator.Get(L, 4, out _controlType);
                    UnityEngine.Vector3 _controlFirstLocal;translator.Get(L, 5, out _controlFirstLocal);
                    UnityEngine.Vector3 _controlSecondLocal;translator.Get(L, 6, out _controlSecondLocal);
                    
                    var gen_ret = new BansheeGz.BGSpline.Curve.BGCurvePoint(_curve, _position, _controlType, _controlFirstLocal, _controlSecondLocal);
                    translator.Push(L, gen_ret);
                    return 1;
                }
                // Seven arguments, led by a Transform. Slot 3 holds the Transform, so the position
                // and everything after it move one slot to the right compared with the branches
                // above, and the flag sits in slot 8.
                if(LuaAPI.lua_gettop(L) == 8 && translator.Assignable<BansheeGz.BGSpline.Curve.BGCurve>(L, 2) && translator.Assignable<UnityEngine.Transform>(L, 3) && translator.Assignable<UnityEngine.Vector3>(L, 4) && translator.Assignable<BansheeGz.BGSpline.Curve.BGCurvePoint.ControlTypeEnum>(L, 5) && translator.Assignable<UnityEngine.Vector3>(L, 6) && translator.Assignable<UnityEngine.Vector3>(L, 7) && LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 8)) 
                {
                    BansheeGz.BGSpline.Curve.BGCurve _curve = (BansheeGz.BGSpline.Curve.BGCurve)translator.GetObject(L, 2, typeof(BansheeGz.BGSpline.Curve.BGCurve));
                    // The Transform is fetched with GetObject and a cast, like the curve, because
                    // it is a wrapped object rather than a value type.
                    UnityEngine.Transform _pointTransform = (UnityEngine.Transform)translator.GetObject(L, 3, typeof(UnityEngine.Transform));
                    UnityEngine.Vector3 _positionLocal;translator.Get(L, 4, out _positionLocal);
                    BansheeGz.BGSpline.Curve.BGCurvePoint.ControlTypeEnum _controlType;translator.Get(L, 5, out _controlType);
                    UnityEngine.Vector3 _controlFirstLocal;translator.Get(L, 6, out _controlFirstLocal);
                    UnityEngine.Vector3 _controlSecondLocal;translator.Get(L, 7, out _controlSecondLocal);
                    bool _setXZPlane = LuaAPI.lua_toboolean(L, 8);
                    
                    var gen_ret = new BansheeGz.BGSpline.Curve.BGCurvePoint(_curve, _pointTransform, _positionLocal, _controlType, _controlFirstLocal, _controlSecondLocal, _setXZPlane);
                    translator.Push(L, gen_ret);
                    return 1;
                }
                // Shares height 7 with the six-argument flag branch. Slot 3 decides which one
                // applies, a Vector3 there or a Transform here, and slot 7 differs too, a boolean
                // there or a Vector3 here.
                if(LuaAPI.lua_gettop(L) == 7 && translator.Assignable<BansheeGz.BGSpline.Curve.BGCurve>(L, 2) && translator.Assignable<UnityEngine.Transform>(L, 3) && translator.Assignable<UnityEngine.Vector3>(L, 4) && translator.Assignable<BansheeGz.BGSpline.Curve.BGCurvePoint.ControlTypeEnum>(L, 5) && translator.Assignable<UnityEngine.Vector3>(L, 6) && translator.Assignable<UnityEngine.Vector3>(L, 7)) 
                {
                    BansheeGz.BGSpline.Curve.BGCurve _curve = (BansheeGz.BGSpline.Curve.BGCurve)translator.GetObject(L, 2, typeof(BansheeGz.BGSpline.Curve.BGCurve));
                    UnityEngine.Transform _pointTransform = (UnityEngine.Transform)translator.GetObject(L, 3, typeof(UnityEngine.Transform));
                    UnityEngine.Vector3 _positionLocal;translator.Get(L, 4, out _positionLocal);
                    BansheeGz.BGSpline.Curve.BGCurvePoint.ControlTypeEnum _controlType;translator.Get(L, 5, out _controlType);
                    UnityEngine.Vector3 _controlFirstLocal;translator.Get(L, 6, out _controlFirstLocal);
                    UnityEngine.Vector3 _controlSecondLocal;translator.Get(L, 7, out _controlSecondLocal);
                    
                    var gen_ret = new BansheeGz.BGSpline.Curve.BGCurvePoint(_curve, _pointTransform, _positionLocal, _controlType, _controlFirstLocal, _controlSecondLocal);
                    translator.Push(L, gen_ret);
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                // Any exception thrown while reading arguments or inside the constructor becomes a
                // Lua error. The text is the prefix followed by the exception's ToString(), which
                // includes its type, message and stack trace.
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached only when no branch matched, for example a call with no arguments at height
            // 1, or the right count with a wrong type in some slot.
            return LuaAPI.luaL_error(L, "invalid arguments to BansheeGz.BGSpline.Curve.BGCurvePoint constructor!");
            
        }
        
        
        /// <summary>
        /// Returns a float field looked up by name. The receiver must be in slot 1, as a colon call
        /// puts it. A dot call such as point.GetFloat("x") moves the name into slot 1, and the call
        /// then ends in a Lua error from the catch below.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_GetFloat(RealStatePtr L)
        {
            
			try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    BansheeGz.BGSpline.Curve.BGCurvePoint gen_to_be_invoked = (BansheeGz.BGSpline.Curve.BGCurvePoint)translator.FastGetCSObj(L, 1);
                // lua_tostring also accepts a Lua number and gives its string form, so GetFloat(1)
                // looks up the field named "1".
                string _fieldName = LuaAPI.lua_tostring(L, 2);
                
                    float gen_ret = gen_to_be_invoked.GetFloat( _fieldName );
                    // The float is widened to a Lua number. For example, a stored 0.1f reaches Lua
                    // as 0.100000001490116, not as 0.1.
                    LuaAPI.lua_pushnumber(L, gen_ret);
                    return 1;
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Returns a boolean field by name, pushed as a real Lua boolean rather than as a number.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_GetBool(RealStatePtr L)
        {
            
			try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    BansheeGz.BGSpline.Curve.BGCurvePoint gen_to_be_invoked = (BansheeGz.BGSpline.Curve.BGCurvePoint)translator.FastGetCSObj(L, 1);
                string _fieldName = LuaAPI.lua_tostring(L, 2);
                
                    bool gen_ret = gen_to_be_invoked.GetBool( _fieldName );
                    LuaAPI.lua_pushboolean(L, gen_ret);
                    return 1;
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Returns an int field by name. xlua_pushinteger pushes it as an integer, so it arrives
        /// without the widening GetFloat does.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_GetInt(RealStatePtr L)
        {
            
			try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    BansheeGz.BGSpline.Curve.BGCurvePoint gen_to_be_invoked = (BansheeGz.BGSpline.Curve.BGCurvePoint)translator.FastGetCSObj(L, 1);
                string _fieldName = LuaAPI.lua_tostring(L, 2);
                
                    int gen_ret = gen_to_be_invoked.GetInt( _fieldName );
                    LuaAPI.xlua_pushinteger(L, gen_ret);
                    return 1;
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Returns a Vector3 field by name through the translator's dedicated Vector3 push instead
        /// of the generic Push.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_GetVector3(RealStatePtr L)
        {
            
			try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                BansheeGz.BGSpline.Curve.BGCurvePoint gen_to_be_invoked = (BansheeGz.BGSpline.Curve.BGCurvePoint)translator.FastGetCSObj(L, 1);
                string _fieldName = LuaAPI.lua_tostring(L, 2);
                
                    UnityEngine.Vector3 gen_ret = gen_to_be_invoked.GetVector3( _fieldName );
                    translator.PushUnityEngineVector3(L, gen_ret);
                    return 1;
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Returns a Quaternion field by name, pushed with the Quaternion-specific routine.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_GetQuaternion(RealStatePtr L)
        {
            
			try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                BansheeGz.BGSpline.Curve.BGCurvePoint gen_to_be_invoked = (BansheeGz.BGSpline.Curve.BGCurvePoint)translator.FastGetCSObj(L, 1);
                string _fieldName = LuaAPI.lua_tostring(L, 2);
                
                    UnityEngine.Quaternion gen_ret = gen_to_be_invoked.GetQuaternion( _fieldName );
                    translator.PushUnityEngineQuaternion(L, gen_ret);
                    return 1;
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Returns a Bounds field by name, pushed with the Bounds-specific routine.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_GetBounds(RealStatePtr L)
        {
            
			try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                BansheeGz.BGSpline.Curve.BGCurvePoint gen_to_be_invoked = (BansheeGz.BGSpline.Curve.BGCurvePoint)translator.FastGetCSObj(L, 1);
                string _fieldName = LuaAPI.lua_tostring(L, 2);
                
                    UnityEngine.Bounds gen_ret = gen_to_be_invoked.GetBounds( _fieldName );
                    translator.PushUnityEngineBounds(L, gen_ret);
                    return 1;
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Returns a Color field by name, pushed with the Color-specific routine.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_GetColor(RealStatePtr L)
        {
            
			try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                BansheeGz.BGSpline.Curve.BGCurvePoint gen_to_be_invoked = (BansheeGz.BGSpline.Curve.BGCurvePoint)translator.FastGetCSObj(L, 1);
                string _fieldName = LuaAPI.lua_tostring(L, 2);
                
                    UnityEngine.Color gen_ret = gen_to_be_invoked.GetColor( _fieldName );
                    translator.PushUnityEngineColor(L, gen_ret);
                    return 1;
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Untyped read. Lua code must supply a System.Type object in slot 3 along with the name in
        /// slot 2, and BGCurvePoint uses both to locate the value.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_GetField(RealStatePtr L)
        {
            
			try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    BansheeGz.BGSpline.Curve.BGCurvePoint gen_to_be_invoked = (BansheeGz.BGSpline.Curve.BGCurvePoint)translator.FastGetCSObj(L, 1);
                string _fieldName = LuaAPI.lua_tostring(L, 2);
                System.Type _type = (System.Type)translator.GetObject(L, 3, typeof(System.Type));
                
                    object gen_ret = gen_to_be_invoked.GetField( _fieldName, _type );
                    // PushAny picks the Lua form from the runtime type of the returned object, so
                    // the same call can give back a number, a string or a wrapped object.
                    translator.PushAny(L, gen_ret);
                    
                    
                    
                    return 1;
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Untyped write. The value in slot 3 is read with the object target type, so its C# form
        /// follows the Lua value's own type; the Type in slot 4 is passed on separately.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_SetField(RealStatePtr L)
        {
            
			try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    BansheeGz.BGSpline.Curve.BGCurvePoint gen_to_be_invoked = (BansheeGz.BGSpline.Curve.BGCurvePoint)translator.FastGetCSObj(L, 1);
                string _fieldName = LuaAPI.lua_tostring(L, 2);
                object _value = translator.GetObject(L, 3, typeof(object));
                System.Type _type = (System.Type)translator.GetObject(L, 4, typeof(System.Type));
                
                    gen_to_be_invoked.SetField( _fieldName, _value, _type );
                    
                    
                    
                    // Returning 0 means the call gives nothing back to Lua. A failure shows up
                    // only as the error raised in the catch.
                    return 0;
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Writes a float field by name. The value from slot 3 is read as a double and then
        /// narrowed to float.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_SetFloat(RealStatePtr L)
        {
            
			try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    BansheeGz.BGSpline.Curve.BGCurvePoint gen_to_be_invoked = (BansheeGz.BGSpline.Curve.BGCurvePoint)translator.FastGetCSObj(L, 1);
                string _fieldName = LuaAPI.lua_tostring(L, 2);
                // The double-to-float cast drops precision; for example, Lua's 0.1 is stored as
                // 0.100000001490116. A non-numeric argument reads as 0 under lua_tonumber's rules.
                float _value = (float)LuaAPI.lua_tonumber(L, 3);
                
                gen_to_be_invoked.SetFloat( _fieldName, _value );
                
                
                
                return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Writes a boolean field by name using Lua truthiness. Only nil and false give false, so
        /// passing 0 or an empty string stores true.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_SetBool(RealStatePtr L)
        {
            
			try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    BansheeGz.BGSpline.Curve.BGCurvePoint gen_to_be_invoked = (BansheeGz.BGSpline.Curve.BGCurvePoint)translator.FastGetCSObj(L, 1);
                string _fieldName = LuaAPI.lua_tostring(L, 2);
                bool  _value = LuaAPI.lua_toboolean(L, 3);
                
                gen_to_be_invoked.SetBool( _fieldName, _value );
                
                
                
                return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Writes an int field by name, read from slot 3 with xlua_tointeger.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_SetInt(RealStatePtr L)
        {
            
			try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    BansheeGz.BGSpline.Curve.BGCurvePoint gen_to_be_invoked = (BansheeGz.BGSpline.Curve.BGCurvePoint)translator.FastGetCSObj(L, 1);
                string _fieldName = LuaAPI.lua_tostring(L, 2);
                int _value = LuaAPI.xlua_tointeger(L, 3);
                
                gen_to_be_invoked.SetInt( _fieldName, _value );
                
                
                
                return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Writes a Vector3 field by name, reading the vector from slot 3 through the translator's
        /// Vector3 overload.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_SetVector3(RealStatePtr L)
        {
            
			try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                BansheeGz.BGSpline.Curve.BGCurvePoint gen_to_be_invoked = (BansheeGz.BGSpline.Curve.BGCurvePoint)translator.FastGetCSObj(L, 1);
                string _fieldName = LuaAPI.lua_tostring(L, 2);
                UnityEngine.Vector3 _value;translator.Get(L, 3, out _value);
                
                gen_to_be_invoked.SetVector3( _fieldName, _value );
                
                
                
                return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Writes a Quaternion field by name, reading the value through the translator's Quaternion
        /// overload.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_SetQuaternion(RealStatePtr L)
        {
            
			try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                BansheeGz.BGSpline.Curve.BGCurvePoint gen_to_be_invoked = (BansheeGz.BGSpline.Curve.BGCurvePoint)translator.FastGetCSObj(L, 1);
                string _fieldName = LuaAPI.lua_tostring(L, 2);
                UnityEngine.Quaternion _value;translator.Get(L, 3, out _value);
                
                gen_to_be_invoked.SetQuaternion( _fieldName, _value );
                
                
                
                return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Writes a Bounds field by name, reading the value through the translator's Bounds
        /// overload.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_SetBounds(RealStatePtr L)
        {
            
			try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                BansheeGz.BGSpline.Curve.BGCurvePoint gen_to_be_invoked = (BansheeGz.BGSpline.Curve.BGCurvePoint)translator.FastGetCSObj(L, 1);
                string _fieldName = LuaAPI.lua_tostring(L, 2);
                UnityEngine.Bounds _value;translator.Get(L, 3, out _value);
                
                gen_to_be_invoked.SetBounds( _fieldName, _value );
                
                
                
                return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Writes a Color field by name, reading the value through the translator's Color overload.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_SetColor(RealStatePtr L)
        {
            
			try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                BansheeGz.BGSpline.Curve.BGCurvePoint gen_to_be_invoked = (BansheeGz.BGSpline.Curve.BGCurvePoint)translator.FastGetCSObj(L, 1);
                string _fieldName = LuaAPI.lua_tostring(L, 2);
                UnityEngine.Color _value;translator.Get(L, 3, out _value);
                
                gen_to_be_invoked.SetColor( _fieldName, _value );
                
                
                
                return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Reads one of the point's vectors chosen by a FieldEnum value in slot 2, not by a string
        /// name. The result goes back through the Vector3 push.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_Get(RealStatePtr L)
        {
            
			try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                BansheeGz.BGSpline.Curve.BGCurvePoint gen_to_be_invoked = (BansheeGz.BGSpline.Curve.BGCurvePoint)translator.FastGetCSObj(L, 1);
                BansheeGz.BGSpline.Curve.BGCurvePoint.FieldEnum _field;translator.Get(L, 2, out _field);
                
                    UnityEngine.Vector3 gen_ret = gen_to_be_invoked.Get( _field );
                    translator.PushUnityEngineVector3(L, gen_ret);
                    return 1;
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Calls the point's own ToString and pushes the result as a Lua string.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_ToString(RealStatePtr L)
        {
            
			try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    BansheeGz.BGSpline.Curve.BGCurvePoint gen_to_be_invoked = (BansheeGz.BGSpline.Curve.BGCurvePoint)translator.FastGetCSObj(L, 1);
                
                    string gen_ret = gen_to_be_invoked.ToString(  );
                    LuaAPI.lua_pushstring(L, gen_ret);
                    return 1;
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        
        
        
        
        
        
        
        /// <summary>
        /// Static function with no receiver, so slot 1 is the field, slot 2 the index and slot 3
        /// the values container, each passed straight to BGCurvePoint.PrivateFieldDeleted.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_PrivateFieldDeleted_xlua_st_(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
                BansheeGz.BGSpline.Curve.BGCurvePointField _field = (BansheeGz.BGSpline.Curve.BGCurvePointField)translator.GetObject(L, 1, typeof(BansheeGz.BGSpline.Curve.BGCurvePointField));
                // The index is read as an int with xlua_tointeger and handed on unchanged; this
                // wrapper does no range check.
                int _index = LuaAPI.xlua_tointeger(L, 2);
                BansheeGz.BGSpline.Curve.BGCurvePoint.FieldsValues _privateValues = (BansheeGz.BGSpline.Curve.BGCurvePoint.FieldsValues)translator.GetObject(L, 3, typeof(BansheeGz.BGSpline.Curve.BGCurvePoint.FieldsValues));
                
                    BansheeGz.BGSpline.Curve.BGCurvePoint.PrivateFieldDeleted( _field, _index, _privateValues );
                    
                    
                    
                    return 0;
                
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Static counterpart of the function above without an index: slot 1 is the field and slot
        /// 2 the values container.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_PrivateFieldAdded_xlua_st_(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
                BansheeGz.BGSpline.Curve.BGCurvePointField _field = (BansheeGz.BGSpline.Curve.BGCurvePointField)translator.GetObject(L, 1, typeof(BansheeGz.BGSpline.Curve.BGCurvePointField));
                BansheeGz.BGSpline.Curve.BGCurvePoint.FieldsValues _privateValues = (BansheeGz.BGSpline.Curve.BGCurvePoint.FieldsValues)translator.GetObject(L, 2, typeof(BansheeGz.BGSpline.Curve.BGCurvePoint.FieldsValues));
                
                    BansheeGz.BGSpline.Curve.BGCurvePoint.PrivateFieldAdded( _field, _privateValues );
                    
                    
                    
                    return 0;
                
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        
        /// <summary>
        /// The getters all work the same way. The object is in slot 1, its property value is pushed
        /// inside the try, and the return of 1 after the try is reached only when nothing threw.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_Curve(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BansheeGz.BGSpline.Curve.BGCurvePoint gen_to_be_invoked = (BansheeGz.BGSpline.Curve.BGCurvePoint)translator.FastGetCSObj(L, 1);
            
                // The curve is pushed through the generic Push, so Lua receives a wrapped BGCurve
                // it can call methods on.
                translator.Push(L, gen_to_be_invoked.Curve);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_PrivateValuesForFields(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BansheeGz.BGSpline.Curve.BGCurvePoint gen_to_be_invoked = (BansheeGz.BGSpline.Curve.BGCurvePoint)translator.FastGetCSObj(L, 1);
            
                // Pushes the point's FieldsValues object through the generic Push. This is the
                // same kind of value the two static functions take in their last slot.
                translator.Push(L, gen_to_be_invoked.PrivateValuesForFields);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_PositionLocal(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BansheeGz.BGSpline.Curve.BGCurvePoint gen_to_be_invoked = (BansheeGz.BGSpline.Curve.BGCurvePoint)translator.FastGetCSObj(L, 1);
            
                // Reads PositionLocal. Any conversion between local, transformed and world forms
                // happens inside BGCurvePoint's property, not in this wrapper.
                translator.PushUnityEngineVector3(L, gen_to_be_invoked.PositionLocal);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_PositionLocalTransformed(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BansheeGz.BGSpline.Curve.BGCurvePoint gen_to_be_invoked = (BansheeGz.BGSpline.Curve.BGCurvePoint)translator.FastGetCSObj(L, 1);
            
                // Reads the transformed local position through the property of that name; this
                // wrapper only converts the result to Lua.
                translator.PushUnityEngineVector3(L, gen_to_be_invoked.PositionLocalTransformed);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_PositionWorld(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BansheeGz.BGSpline.Curve.BGCurvePoint gen_to_be_invoked = (BansheeGz.BGSpline.Curve.BGCurvePoint)translator.FastGetCSObj(L, 1);
            
                // Reads the world position. The wrapper does no math of its own and only passes on
                // what the property returns.
                translator.PushUnityEngineVector3(L, gen_to_be_invoked.PositionWorld);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_ControlFirstLocal(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BansheeGz.BGSpline.Curve.BGCurvePoint gen_to_be_invoked = (BansheeGz.BGSpline.Curve.BGCurvePoint)translator.FastGetCSObj(L, 1);
            
                // First control vector in its local form, pushed with the Vector3 routine like
                // every position getter.
                translator.PushUnityEngineVector3(L, gen_to_be_invoked.ControlFirstLocal);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_ControlFirstLocalTransformed(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BansheeGz.BGSpline.Curve.BGCurvePoint gen_to_be_invoked = (BansheeGz.BGSpline.Curve.BGCurvePoint)translator.FastGetCSObj(L, 1);
            
                // First control vector in its transformed local form.
                translator.PushUnityEngineVector3(L, gen_to_be_invoked.ControlFirstLocalTransformed);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_ControlFirstWorld(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BansheeGz.BGSpline.Curve.BGCurvePoint gen_to_be_invoked = (BansheeGz.BGSpline.Curve.BGCurvePoint)translator.FastGetCSObj(L, 1);
            
                // First control vector in its world form.
                translator.PushUnityEngineVector3(L, gen_to_be_invoked.ControlFirstWorld);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_ControlSecondLocal(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BansheeGz.BGSpline.Curve.BGCurvePoint gen_to_be_invoked = (BansheeGz.BGSpline.Curve.BGCurvePoint)translator.FastGetCSObj(L, 1);
            
                // Second control vector in its local form.
                translator.PushUnityEngineVector3(L, gen_to_be_invoked.ControlSecondLocal);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_ControlSecondLocalTransformed(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BansheeGz.BGSpline.Curve.BGCurvePoint gen_to_be_invoked = (BansheeGz.BGSpline.Curve.BGCurvePoint)translator.FastGetCSObj(L, 1);
            
                // Second control vector in its transformed local form.
                translator.PushUnityEngineVector3(L, gen_to_be_invoked.ControlSecondLocalTransformed);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_ControlSecondWorld(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BansheeGz.BGSpline.Curve.BGCurvePoint gen_to_be_invoked = (BansheeGz.BGSpline.Curve.BGCurvePoint)translator.FastGetCSObj(L, 1);
            
                // Second control vector in its world form.
                translator.PushUnityEngineVector3(L, gen_to_be_invoked.ControlSecondWorld);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_ControlType(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BansheeGz.BGSpline.Curve.BGCurvePoint gen_to_be_invoked = (BansheeGz.BGSpline.Curve.BGCurvePoint)translator.FastGetCSObj(L, 1);
            
                // The ControlTypeEnum value goes through the generic Push, so Lua receives the
                // enum as the translator represents enums.
                translator.Push(L, gen_to_be_invoked.ControlType);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_PointTransform(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BansheeGz.BGSpline.Curve.BGCurvePoint gen_to_be_invoked = (BansheeGz.BGSpline.Curve.BGCurvePoint)translator.FastGetCSObj(L, 1);
            
                // Pushes the point's Transform through the generic Push.
                translator.Push(L, gen_to_be_invoked.PointTransform);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        /// <summary>
        /// The setters all work the same way: the object is in slot 1, the new value in slot 2, and
        /// they return 0 because assignment gives nothing back to Lua.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_PrivateValuesForFields(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BansheeGz.BGSpline.Curve.BGCurvePoint gen_to_be_invoked = (BansheeGz.BGSpline.Curve.BGCurvePoint)translator.FastGetCSObj(L, 1);
                // The new FieldsValues is fetched with GetObject and cast, so a value of another
                // type in slot 2 throws and becomes a Lua error.
                gen_to_be_invoked.PrivateValuesForFields = (BansheeGz.BGSpline.Curve.BGCurvePoint.FieldsValues)translator.GetObject(L, 2, typeof(BansheeGz.BGSpline.Curve.BGCurvePoint.FieldsValues));
                
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_PositionLocal(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BansheeGz.BGSpline.Curve.BGCurvePoint gen_to_be_invoked = (BansheeGz.BGSpline.Curve.BGCurvePoint)translator.FastGetCSObj(L, 1);
                UnityEngine.Vector3 gen_value;translator.Get(L, 2, out gen_value);
				// Assigns the local position. Any effect on the world or transformed forms is up
				// to BGCurvePoint's property setter.
				gen_to_be_invoked.PositionLocal = gen_value;
				
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_PositionLocalTransformed(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BansheeGz.BGSpline.Curve.BGCurvePoint gen_to_be_invoked = (BansheeGz.BGSpline.Curve.BGCurvePoint)translator.FastGetCSObj(L, 1);
                UnityEngine.Vector3 gen_value;translator.Get(L, 2, out gen_value);
				// Assigns the transformed local position through its own property setter.
				gen_to_be_invoked.PositionLocalTransformed = gen_value;
				
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_PositionWorld(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BansheeGz.BGSpline.Curve.BGCurvePoint gen_to_be_invoked = (BansheeGz.BGSpline.Curve.BGCurvePoint)translator.FastGetCSObj(L, 1);
                UnityEngine.Vector3 gen_value;translator.Get(L, 2, out gen_value);
				// Assigns the world position. The vector is passed as read, and any conversion is
				// left to the property.
				gen_to_be_invoked.PositionWorld = gen_value;
				
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_ControlFirstLocal(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BansheeGz.BGSpline.Curve.BGCurvePoint gen_to_be_invoked = (BansheeGz.BGSpline.Curve.BGCurvePoint)translator.FastGetCSObj(L, 1);
                UnityEngine.Vector3 gen_value;translator.Get(L, 2, out gen_value);
				// Assigns the first control vector in its local form.
				gen_to_be_invoked.ControlFirstLocal = gen_value;
				
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_ControlFirstLocalTransformed(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BansheeGz.BGSpline.Curve.BGCurvePoint gen_to_be_invoked = (BansheeGz.BGSpline.Curve.BGCurvePoint)translator.FastGetCSObj(L, 1);
                UnityEngine.Vector3 gen_value;translator.Get(L, 2, out gen_value);
				// Assigns the first control vector in its transformed local form.
				gen_to_be_invoked.ControlFirstLocalTransformed = gen_value;
				
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_ControlFirstWorld(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BansheeGz.BGSpline.Curve.BGCurvePoint gen_to_be_invoked = (BansheeGz.BGSpline.Curve.BGCurvePoint)translator.FastGetCSObj(L, 1);
                UnityEngine.Vector3 gen_value;translator.Get(L, 2, out gen_value);
				// Assigns the first control vector in its world form.
				gen_to_be_invoked.ControlFirstWorld = gen_value;
				
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_ControlSecondLocal(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BansheeGz.BGSpline.Curve.BGCurvePoint gen_to_be_invoked = (BansheeGz.BGSpline.Curve.BGCurvePoint)translator.FastGetCSObj(L, 1);
                UnityEngine.Vector3 gen_value;translator.Get(L, 2, out gen_value);
				// Assigns the second control vector in its local form.
				gen_to_be_invoked.ControlSecondLocal = gen_value;
				
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_ControlSecondLocalTransformed(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BansheeGz.BGSpline.Curve.BGCurvePoint gen_to_be_invoked = (BansheeGz.BGSpline.Curve.BGCurvePoint)translator.FastGetCSObj(L, 1);
                UnityEngine.Vector3 gen_value;translator.Get(L, 2, out gen_value);
				// Assigns the second control vector in its transformed local form.
				gen_to_be_invoked.ControlSecondLocalTransformed = gen_value;
				
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_ControlSecondWorld(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BansheeGz.BGSpline.Curve.BGCurvePoint gen_to_be_invoked = (BansheeGz.BGSpline.Curve.BGCurvePoint)translator.FastGetCSObj(L, 1);
                UnityEngine.Vector3 gen_value;translator.Get(L, 2, out gen_value);
				// Assigns the second control vector in its world form.
				gen_to_be_invoked.ControlSecondWorld = gen_value;
				
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_ControlType(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BansheeGz.BGSpline.Curve.BGCurvePoint gen_to_be_invoked = (BansheeGz.BGSpline.Curve.BGCurvePoint)translator.FastGetCSObj(L, 1);
                // The enum is read from slot 2 through the translator's typed out-parameter
                // overload before it is assigned.
                BansheeGz.BGSpline.Curve.BGCurvePoint.ControlTypeEnum gen_value;translator.Get(L, 2, out gen_value);
				gen_to_be_invoked.ControlType = gen_value;
				
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_PointTransform(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                BansheeGz.BGSpline.Curve.BGCurvePoint gen_to_be_invoked = (BansheeGz.BGSpline.Curve.BGCurvePoint)translator.FastGetCSObj(L, 1);
                // The Transform in slot 2 is fetched with GetObject and cast, so a value of any
                // other type throws inside the try and becomes a Lua error.
                gen_to_be_invoked.PointTransform = (UnityEngine.Transform)translator.GetObject(L, 2, typeof(UnityEngine.Transform));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
		
		
		
		
    }
}
