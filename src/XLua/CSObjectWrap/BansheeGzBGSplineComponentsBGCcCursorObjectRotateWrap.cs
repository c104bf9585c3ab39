#if USE_UNI_LUA
using LuaAPI = UniLua.Lua;
using RealStatePtr = UniLua.ILuaState;
using LuaCSFunction = UniLua.CsFunction;
#else
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;
using LuaCSFunction = XLua.LuaDLL.lua_CSFunction;
#endif

using XLua;


namespace XLua.CSObjectWrap
{
    using Utils = XLua.Utils;
    public class BansheeGzBGSplineComponentsBGCcCursorObjectRotateWrap 
    {
        public static void __Register(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type type = typeof(BansheeGz.BGSpline.Components.BGCcCursorObjectRotate);
			Utils.BeginObjectRegister(type, L, translator, 0, 2, 18, 13);
			
			
			
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "TryToCalculateRotation", _m_TryToCalculateRotation);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "ChangedObjectRotation", _e_ChangedObjectRotation);
            
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "RotationInterpolation", _g_get_RotationInterpolation);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "LerpSpeed", _g_get_LerpSpeed);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "SlerpSpeed", _g_get_SlerpSpeed);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "UpCustom", _g_get_UpCustom);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "UpMode", _g_get_UpMode);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "RotationField", _g_get_RotationField);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "RevolutionsAroundTangentField", _g_get_RevolutionsAroundTangentField);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "RevolutionsAroundTangent", _g_get_RevolutionsAroundTangent);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "RevolutionsClockwiseField", _g_get_RevolutionsClockwiseField);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "RevolutionsClockwise", _g_get_RevolutionsClockwise);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "OffsetAngle", _g_get_OffsetAngle);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "Error", _g_get_Error);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "Warning", _g_get_Warning);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "SupportHandles", _g_get_SupportHandles);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "SupportHandlesSettings", _g_get_SupportHandlesSettings);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "HandlesScale", _g_get_HandlesScale);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "HandlesColor", _g_get_HandlesColor);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "Rotation", _g_get_Rotation);
            
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "RotationInterpolation", _s_set_RotationInterpolation);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "LerpSpeed", _s_set_LerpSpeed);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "SlerpSpeed", _s_set_SlerpSpeed);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "UpCustom", _s_set_UpCustom);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "UpMode", _s_set_UpMode);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "RotationField", _s_set_RotationField);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "RevolutionsAroundTangentField", _s_set_RevolutionsAroundTangentField);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "RevolutionsAroundTangent", _s_set_RevolutionsAroundTangent);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "RevolutionsClockwiseField", _s_set_RevolutionsClockwiseField);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "RevolutionsClockwise", _s_set_RevolutionsClockwise);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "OffsetAngle", _s_set_OffsetAngle);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "HandlesScale", _s_set_HandlesScale);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "HandlesColor", _s_set_HandlesColor);
            
			Utils.EndObjectRegister(type, L, translator, null, null,
			    null, null, null);

		    Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);
			
			
            
			
			
			
			Utils.EndClassRegister(type, L, translator);
        }

        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int __CreateInstance(RealStatePtr L)
        {
            
			try {
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                
				if(LuaAPI.lua_gettop(L) == 1)
				{
					
					BansheeGz.BGSpline.Components.BGCcCursorObjectRotate gen_ret = new BansheeGz.BGSpline.Components.BGCcCursorObjectRotate();
					translator.Push(L, gen_ret);
                    
					return 1;
				}
				
			}
			catch(System.Exception gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
			}
            return LuaAPI.luaL_error(L, "invalid arguments to BansheeGz.BGSpline.Components.BGCcCursorObjectRotate constructor!");
            
        }
        
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_TryToCalculateRotation(RealStatePtr L)
        {
            
			try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
            
			    BansheeGz.BGSpline.Components.BGCcCursorObjectRotate gen_to_be_invoked = (BansheeGz.BGSpline.Components.BGCcCursorObjectRotate)translator.FastGetCSObj(L, 1);
            
            
                UnityEngine.Quaternion gen_param_rotation;translator.Get(L, 2, out gen_param_rotation);
                
                var gen_ret = gen_to_be_invoked.TryToCalculateRotation( ref gen_param_rotation );
                LuaAPI.lua_pushboolean(L, gen_ret);
                translator.PushUnityEngineQuaternion(L, gen_param_rotation);
                translator.UpdateUnityEngineQuaternion(L, 2, gen_param_rotation);
                
                
                
                
                return 2;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            } 
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_RotationInterpolation(RealStatePtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                BansheeGz.BGSpline.Components.BGCcCursorObjectRotate gen_to_be_invoked = (BansheeGz.BGSpline.Components.BGCcCursorObjectRotate)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.RotationInterpolation);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_LerpSpeed(RealStatePtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                BansheeGz.BGSpline.Components.BGCcCursorObjectRotate gen_to_be_invoked = (BansheeGz.BGSpline.Components.BGCcCursorObjectRotate)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushnumber(L, gen_to_be_invoked.LerpSpeed);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_SlerpSpeed(RealStatePtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                BansheeGz.BGSpline.Components.BGCcCursorObjectRotate gen_to_be_invoked = (BansheeGz.BGSpline.Components.BGCcCursorObjectRotate)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushnumber(L, gen_to_be_invoked.SlerpSpeed);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_UpCustom(RealStatePtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                BansheeGz.BGSpline.Components.BGCcCursorObjectRotate gen_to_be_invoked = (BansheeGz.BGSpline.Components.BGCcCursorObjectRotate)translator.FastGetCSObj(L, 1);
                translator.PushUnityEngineVector3(L, gen_to_be_invoked.UpCustom);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_UpMode(RealStatePtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                BansheeGz.BGSpline.Components.BGCcCursorObjectRotate gen_to_be_invoked = (BansheeGz.BGSpline.Components.BGCcCursorObjectRotate)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.UpMode);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_RotationField(RealStatePtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                BansheeGz.BGSpline.Components.BGCcCursorObjectRotate gen_to_be_invoked = (BansheeGz.BGSpline.Components.BGCcCursorObjectRotate)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.RotationField);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_RevolutionsAroundTangentField(RealStatePtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                BansheeGz.BGSpline.Components.BGCcCursorObjectRotate gen_to_be_invoked = (BansheeGz.BGSpline.Components.BGCcCursorObjectRotate)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.RevolutionsAroundTangentField);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_RevolutionsAroundTangent(RealStatePtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                BansheeGz.BGSpline.Components.BGCcCursorObjectRotate gen_to_be_invoked = (BansheeGz.BGSpline.Components.BGCcCursorObjectRotate)translator.FastGetCSObj(L, 1);
                LuaAPI.xlua_pushinteger(L, gen_to_be_invoked.RevolutionsAroundTangent);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_RevolutionsClockwiseField(RealStatePtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                BansheeGz.BGSpline.Components.BGCcCursorObjectRotate gen_to_be_invoked = (BansheeGz.BGSpline.Components.BGCcCursorObjectRotate)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.RevolutionsClockwiseField);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_RevolutionsClockwise(RealStatePtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                BansheeGz.BGSpline.Components.BGCcCursorObjectRotate gen_to_be_invoked = (BansheeGz.BGSpline.Components.BGCcCursorObjectRotate)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushboolean(L, gen_to_be_invoked.RevolutionsClockwise);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_OffsetAngle(RealStatePtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                BansheeGz.BGSpline.Components.BGCcCursorObjectRotate gen_to_be_invoked = (BansheeGz.BGSpline.Components.BGCcCursorObjectRotate)translator.FastGetCSObj(L, 1);
                translator.PushUnityEngineVector3(L, gen_to_be_invoked.OffsetAngle);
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
			
                BansheeGz.BGSpline.Components.BGCcCursorObjectRotate gen_to_be_invoked = (BansheeGz.BGSpline.Components.BGCcCursorObjectRotate)translator.FastGetCSObj(L, 1);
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
			
                BansheeGz.BGSpline.Components.BGCcCursorObjectRotate gen_to_be_invoked = (BansheeGz.BGSpline.Components.BGCcCursorObjectRotate)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushstring(L, gen_to_be_invoked.Warning);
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
			
                BansheeGz.BGSpline.Components.BGCcCursorObjectRotate gen_to_be_invoked = (BansheeGz.BGSpline.Components.BGCcCursorObjectRotate)translator.FastGetCSObj(L, 1);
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
			
                BansheeGz.BGSpline.Components.BGCcCursorObjectRotate gen_to_be_invoked = (BansheeGz.BGSpline.Components.BGCcCursorObjectRotate)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushboolean(L, gen_to_be_invoked.SupportHandlesSettings);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_HandlesScale(RealStatePtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                BansheeGz.BGSpline.Components.BGCcCursorObjectRotate gen_to_be_invoked = (BansheeGz.BGSpline.Components.BGCcCursorObjectRotate)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushnumber(L, gen_to_be_invoked.HandlesScale);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_HandlesColor(RealStatePtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                BansheeGz.BGSpline.Components.BGCcCursorObjectRotate gen_to_be_invoked = (BansheeGz.BGSpline.Components.BGCcCursorObjectRotate)translator.FastGetCSObj(L, 1);
                translator.PushUnityEngineColor(L, gen_to_be_invoked.HandlesColor);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_Rotation(RealStatePtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                BansheeGz.BGSpline.Components.BGCcCursorObjectRotate gen_to_be_invoked = (BansheeGz.BGSpline.Components.BGCcCursorObjectRotate)translator.FastGetCSObj(L, 1);
                translator.PushUnityEngineQuaternion(L, gen_to_be_invoked.Rotation);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_RotationInterpolation(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                BansheeGz.BGSpline.Components.BGCcCursorObjectRotate gen_to_be_invoked = (BansheeGz.BGSpline.Components.BGCcCursorObjectRotate)translator.FastGetCSObj(L, 1);
                BansheeGz.BGSpline.Components.BGCcCursorObjectRotate.RotationInterpolationEnum gen_value;translator.Get(L, 2, out gen_value);
				gen_to_be_invoked.RotationInterpolation = gen_value;
				
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_LerpSpeed(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                BansheeGz.BGSpline.Components.BGCcCursorObjectRotate gen_to_be_invoked = (BansheeGz.BGSpline.Components.BGCcCursorObjectRotate)translator.FastGetCSObj(L, 1);
                float gen_value;
                    gen_value = (float)LuaAPI.lua_tonumber(L, 2);
				gen_to_be_invoked.LerpSpeed = gen_value;
				
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_SlerpSpeed(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                BansheeGz.BGSpline.Components.BGCcCursorObjectRotate gen_to_be_invoked = (BansheeGz.BGSpline.Components.BGCcCursorObjectRotate)translator.FastGetCSObj(L, 1);
                float gen_value;
                    gen_value = (float)LuaAPI.lua_tonumber(L, 2);
				gen_to_be_invoked.SlerpSpeed = gen_value;
				
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_UpCustom(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                BansheeGz.BGSpline.Components.BGCcCursorObjectRotate gen_to_be_invoked = (BansheeGz.BGSpline.Components.BGCcCursorObjectRotate)translator.FastGetCSObj(L, 1);
                UnityEngine.Vector3 gen_value;translator.Get(L, 2, out gen_value);
				gen_to_be_invoked.UpCustom = gen_value;
				
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_UpMode(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                BansheeGz.BGSpline.Components.BGCcCursorObjectRotate gen_to_be_invoked = (BansheeGz.BGSpline.Components.BGCcCursorObjectRotate)translator.FastGetCSObj(L, 1);
                BansheeGz.BGSpline.Components.BGCcCursorObjectRotate.RotationUpEnum gen_value;translator.Get(L, 2, out gen_value);
				gen_to_be_invoked.UpMode = gen_value;
				
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_RotationField(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                BansheeGz.BGSpline.Components.BGCcCursorObjectRotate gen_to_be_invoked = (BansheeGz.BGSpline.Components.BGCcCursorObjectRotate)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.RotationField = (BansheeGz.BGSpline.Curve.BGCurvePointField)translator.GetObject(L, 2, typeof(BansheeGz.BGSpline.Curve.BGCurvePointField));
				
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_RevolutionsAroundTangentField(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                BansheeGz.BGSpline.Components.BGCcCursorObjectRotate gen_to_be_invoked = (BansheeGz.BGSpline.Components.BGCcCursorObjectRotate)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.RevolutionsAroundTangentField = (BansheeGz.BGSpline.Curve.BGCurvePointField)translator.GetObject(L, 2, typeof(BansheeGz.BGSpline.Curve.BGCurvePointField));
				
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_RevolutionsAroundTangent(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                BansheeGz.BGSpline.Components.BGCcCursorObjectRotate gen_to_be_invoked = (BansheeGz.BGSpline.Components.BGCcCursorObjectRotate)translator.FastGetCSObj(L, 1);
                int gen_value;
                    gen_value = LuaAPI.xlua_tointeger(L, 2);
				gen_to_be_invoked.RevolutionsAroundTangent = gen_value;
				
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_RevolutionsClockwiseField(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                BansheeGz.BGSpline.Components.BGCcCursorObjectRotate gen_to_be_invoked = (BansheeGz.BGSpline.Components.BGCcCursorObjectRotate)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.RevolutionsClockwiseField = (BansheeGz.BGSpline.Curve.BGCurvePointField)translator.GetObject(L, 2, typeof(BansheeGz.BGSpline.Curve.BGCurvePointField));
				
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_RevolutionsClockwise(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                BansheeGz.BGSpline.Components.BGCcCursorObjectRotate gen_to_be_invoked = (BansheeGz.BGSpline.Components.BGCcCursorObjectRotate)translator.FastGetCSObj(L, 1);
                bool gen_value;
                    gen_value = LuaAPI.lua_toboolean(L, 2);
				gen_to_be_invoked.RevolutionsClockwise = gen_value;
				
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_OffsetAngle(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                BansheeGz.BGSpline.Components.BGCcCursorObjectRotate gen_to_be_invoked = (BansheeGz.BGSpline.Components.BGCcCursorObjectRotate)translator.FastGetCSObj(L, 1);
                UnityEngine.Vector3 gen_value;translator.Get(L, 2, out gen_value);
				gen_to_be_invoked.OffsetAngle = gen_value;
				
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_HandlesScale(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                BansheeGz.BGSpline.Components.BGCcCursorObjectRotate gen_to_be_invoked = (BansheeGz.BGSpline.Components.BGCcCursorObjectRotate)translator.FastGetCSObj(L, 1);
                float gen_value;
                    gen_value = (float)LuaAPI.lua_tonumber(L, 2);
				gen_to_be_invoked.HandlesScale = gen_value;
				
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_HandlesColor(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                BansheeGz.BGSpline.Components.BGCcCursorObjectRotate gen_to_be_invoked = (BansheeGz.BGSpline.Components.BGCcCursorObjectRotate)translator.FastGetCSObj(L, 1);
                UnityEngine.Color gen_value;translator.Get(L, 2, out gen_value);
				gen_to_be_invoked.HandlesColor = gen_value;
				
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _e_ChangedObjectRotation(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    int gen_param_count = LuaAPI.lua_gettop(L);
                BansheeGz.BGSpline.Components.BGCcCursorObjectRotate gen_to_be_invoked = (BansheeGz.BGSpline.Components.BGCcCursorObjectRotate)translator.FastGetCSObj(L, 1);
                System.EventHandler gen_delegate = translator.GetDelegate<System.EventHandler>(L, 3);
                if(gen_delegate == null) {
                    return LuaAPI.luaL_error(L, "#3 need System.EventHandler!");
                }
                
                if(gen_param_count == 3&& LuaAPI.xlua_is_eq_str(L, 2, "+"))
                {
                    gen_to_be_invoked.ChangedObjectRotation += gen_delegate;
                    return 0;
                }
                if(gen_param_count == 3&& LuaAPI.xlua_is_eq_str(L, 2, "-"))
                {
                    gen_to_be_invoked.ChangedObjectRotation -= gen_delegate;
                    return 0;
                }
                
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            LuaAPI.luaL_error(L, "invalid arguments to BansheeGz.BGSpline.Components.BGCcCursorObjectRotate.ChangedObjectRotation!");
            return 0;
        }
		
		
		
		
    }
}
