/*
 * Exposes SDKManager to Lua through xLua. __Register fills the object's method, getter and setter
 * tables and the class's static table with native callbacks. Each callback turns Lua stack slots
 * into C# arguments, calls the matching SDKManager member and pushes any result back. Instance
 * callbacks expect the SDKManager in slot 1, as Lua's colon call syntax provides, with user
 * arguments from slot 2; static callbacks read their arguments from slot 1. Every callback catches
 * C# exceptions and re-raises them as Lua errors carrying the exception text. The callbacks keep
 * no state of their own and look up the state's ObjectTranslator on each call.
 */
using System;
using XLua;
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;

namespace XLua.CSObjectWrap
{
    /// <summary>
    /// Holds only static members and no fields. Each callback therefore works from nothing but the
    /// state pointer it receives plus the translator found for that state.
    /// </summary>
    public class SDKManagerWrap
    {
        /// <summary>
        /// Publishes SDKManager to one Lua state. The Begin/End pairs bracket the tables they fill,
        /// so each RegisterFunc call must stay between its matching Begin and End. Until this has
        /// run for a state, Lua code in that state cannot reach any of the members wired below.
        /// </summary>
        public static void __Register(RealStatePtr L)
        {
            // Each Lua state has its own translator, which maps between Lua values and C# objects.
            // Every callback below repeats this lookup for the state it is called with.
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            Type type = typeof(SDKManager);
            // The counts match the registrations that follow: 0 metamethods, 36 methods, 30
            // getters and 4 setters. They size the tables built here, so keep them in step when
            // members are added or removed.
            Utils.BeginObjectRegister(type, L, translator, 0, 36, 30, 4, -1);

            // The -3 slot is the instance method table that BeginObjectRegister left on the stack.
            // Each entry binds a Lua-visible name to one of the _m_ callbacks, and Lua code calls
            // them with colon syntax, for example mgr:Init().
            Utils.RegisterFunc(L, -3, "Init", new LuaDLL.lua_CSFunction(_m_Init));
            Utils.RegisterFunc(L, -3, "InitSdk", new LuaDLL.lua_CSFunction(_m_InitSdk));
            Utils.RegisterFunc(L, -3, "InitResult", new LuaDLL.lua_CSFunction(_m_InitResult));
            Utils.RegisterFunc(L, -3, "GetDeviceId", new LuaDLL.lua_CSFunction(_m_GetDeviceId));
            Utils.RegisterFunc(L, -3, "Login", new LuaDLL.lua_CSFunction(_m_Login));
            Utils.RegisterFunc(L, -3, "HideSplashView", new LuaDLL.lua_CSFunction(_m_HideSplashView));
            Utils.RegisterFunc(L, -3, "LoginEx", new LuaDLL.lua_CSFunction(_m_LoginEx));
            Utils.RegisterFunc(L, -3, "IOSChannelLoginResult", new LuaDLL.lua_CSFunction(_m_IOSChannelLoginResult));
            Utils.RegisterFunc(L, -3, "LoginResult", new LuaDLL.lua_CSFunction(_m_LoginResult));
            Utils.RegisterFunc(L, -3, "Logout", new LuaDLL.lua_CSFunction(_m_Logout));
            Utils.RegisterFunc(L, -3, "IOSLogoutResult", new LuaDLL.lua_CSFunction(_m_IOSLogoutResult));
            Utils.RegisterFunc(L, -3, "LogoutResult", new LuaDLL.lua_CSFunction(_m_LogoutResult));
            Utils.RegisterFunc(L, -3, "DoShare", new LuaDLL.lua_CSFunction(_m_DoShare));
            Utils.RegisterFunc(L, -3, "GetVerifiedInfo", new LuaDLL.lua_CSFunction(_m_GetVerifiedInfo));
            Utils.RegisterFunc(L, -3, "GetVerifiedInfoResult", new LuaDLL.lua_CSFunction(_m_GetVerifiedInfoResult));
            Utils.RegisterFunc(L, -3, "SendAgeToServe", new LuaDLL.lua_CSFunction(_m_SendAgeToServe));
            Utils.RegisterFunc(L, -3, "SetGoodsPrice", new LuaDLL.lua_CSFunction(_m_SetGoodsPrice));
            Utils.RegisterFunc(L, -3, "PayFish", new LuaDLL.lua_CSFunction(_m_PayFish));
            Utils.RegisterFunc(L, -3, "Pay2SDKFish", new LuaDLL.lua_CSFunction(_m_Pay2SDKFish));
            Utils.RegisterFunc(L, -3, "logAction", new LuaDLL.lua_CSFunction(_m_logAction));
            Utils.RegisterFunc(L, -3, "SetIOSPayType", new LuaDLL.lua_CSFunction(_m_SetIOSPayType));
            Utils.RegisterFunc(L, -3, "PayResult", new LuaDLL.lua_CSFunction(_m_PayResult));
            Utils.RegisterFunc(L, -3, "CloseReconnectPanel", new LuaDLL.lua_CSFunction(_m_CloseReconnectPanel));
            Utils.RegisterFunc(L, -3, "Quit", new LuaDLL.lua_CSFunction(_m_Quit));
            Utils.RegisterFunc(L, -3, "DoLog", new LuaDLL.lua_CSFunction(_m_DoLog));
            Utils.RegisterFunc(L, -3, "DoScreenShot", new LuaDLL.lua_CSFunction(_m_DoScreenShot));
            Utils.RegisterFunc(L, -3, "CopyTextMsg", new LuaDLL.lua_CSFunction(_m_CopyTextMsg));
            Utils.RegisterFunc(L, -3, "ShowNavigationBar", new LuaDLL.lua_CSFunction(_m_ShowNavigationBar));
            Utils.RegisterFunc(L, -3, "Toast", new LuaDLL.lua_CSFunction(_m_Toast));
            Utils.RegisterFunc(L, -3, "GetMetaBool", new LuaDLL.lua_CSFunction(_m_GetMetaBool));
            Utils.RegisterFunc(L, -3, "GetMetaStr", new LuaDLL.lua_CSFunction(_m_GetMetaStr));
            Utils.RegisterFunc(L, -3, "GetMetaInt", new LuaDLL.lua_CSFunction(_m_GetMetaInt));
            Utils.RegisterFunc(L, -3, "CallAndroid", new LuaDLL.lua_CSFunction(_m_CallAndroid));
            Utils.RegisterFunc(L, -3, "ReportStart", new LuaDLL.lua_CSFunction(_m_ReportStart));
            Utils.RegisterFunc(L, -3, "BaiDuStart", new LuaDLL.lua_CSFunction(_m_BaiDuStart));
            Utils.RegisterFunc(L, -3, "Report", new LuaDLL.lua_CSFunction(_m_Report));

            // The -2 slot is the getter table, so reading any of these 30 names on an SDKManager
            // in Lua runs the paired _g_get_ callback. Only IsTest, IsQA, ChannelUserId and age
            // also appear in the setter table below; the rest have no setter here.
            Utils.RegisterFunc(L, -2, "isInSDKActivity", new LuaDLL.lua_CSFunction(_g_get_isInSDKActivity));
            Utils.RegisterFunc(L, -2, "PayModule", new LuaDLL.lua_CSFunction(_g_get_PayModule));
            Utils.RegisterFunc(L, -2, "IsTest", new LuaDLL.lua_CSFunction(_g_get_IsTest));
            Utils.RegisterFunc(L, -2, "IsQA", new LuaDLL.lua_CSFunction(_g_get_IsQA));
            Utils.RegisterFunc(L, -2, "IsChannel", new LuaDLL.lua_CSFunction(_g_get_IsChannel));
            Utils.RegisterFunc(L, -2, "UniWebViewSupported", new LuaDLL.lua_CSFunction(_g_get_UniWebViewSupported));
            Utils.RegisterFunc(L, -2, "GAME_NAME", new LuaDLL.lua_CSFunction(_g_get_GAME_NAME));
            Utils.RegisterFunc(L, -2, "SDK_VERSION", new LuaDLL.lua_CSFunction(_g_get_SDK_VERSION));
            Utils.RegisterFunc(L, -2, "GAME_TD_ID", new LuaDLL.lua_CSFunction(_g_get_GAME_TD_ID));
            Utils.RegisterFunc(L, -2, "GAME_TD_NAME", new LuaDLL.lua_CSFunction(_g_get_GAME_TD_NAME));
            Utils.RegisterFunc(L, -2, "GAME_CDN_URL", new LuaDLL.lua_CSFunction(_g_get_GAME_CDN_URL));
            Utils.RegisterFunc(L, -2, "GAME_SERVER_NAME", new LuaDLL.lua_CSFunction(_g_get_GAME_SERVER_NAME));
            Utils.RegisterFunc(L, -2, "GAME_SERVER_ID", new LuaDLL.lua_CSFunction(_g_get_GAME_SERVER_ID));
            Utils.RegisterFunc(L, -2, "GAME_SDK_TYPE", new LuaDLL.lua_CSFunction(_g_get_GAME_SDK_TYPE));
            Utils.RegisterFunc(L, -2, "GAME_IS_PROXY_MODULE", new LuaDLL.lua_CSFunction(_g_get_GAME_IS_PROXY_MODULE));
            Utils.RegisterFunc(L, -2, "GAME_LOGIN_URL", new LuaDLL.lua_CSFunction(_g_get_GAME_LOGIN_URL));
            Utils.RegisterFunc(L, -2, "GAME_CALLBACK_URL", new LuaDLL.lua_CSFunction(_g_get_GAME_CALLBACK_URL));
            Utils.RegisterFunc(L, -2, "GAME_HAS_LOGIN", new LuaDLL.lua_CSFunction(_g_get_GAME_HAS_LOGIN));
            Utils.RegisterFunc(L, -2, "GAME_HAS_LOGOUT", new LuaDLL.lua_CSFunction(_g_get_GAME_HAS_LOGOUT));
            Utils.RegisterFunc(L, -2, "GAME_HAS_REPORT", new LuaDLL.lua_CSFunction(_g_get_GAME_HAS_REPORT));
            Utils.RegisterFunc(L, -2, "GAME_HAS_SDK_SPLASH", new LuaDLL.lua_CSFunction(_g_get_GAME_HAS_SDK_SPLASH));
            Utils.RegisterFunc(L, -2, "GAME_HAS_EXIT", new LuaDLL.lua_CSFunction(_g_get_GAME_HAS_EXIT));
            Utils.RegisterFunc(L, -2, "MacAddress", new LuaDLL.lua_CSFunction(_g_get_MacAddress));
            Utils.RegisterFunc(L, -2, "Manufacturer", new LuaDLL.lua_CSFunction(_g_get_Manufacturer));
            Utils.RegisterFunc(L, -2, "Model", new LuaDLL.lua_CSFunction(_g_get_Model));
            Utils.RegisterFunc(L, -2, "IMEI", new LuaDLL.lua_CSFunction(_g_get_IMEI));
            Utils.RegisterFunc(L, -2, "PackageName", new LuaDLL.lua_CSFunction(_g_get_PackageName));
            Utils.RegisterFunc(L, -2, "VersionName", new LuaDLL.lua_CSFunction(_g_get_VersionName));
            Utils.RegisterFunc(L, -2, "ChannelUserId", new LuaDLL.lua_CSFunction(_g_get_ChannelUserId));
            Utils.RegisterFunc(L, -2, "age", new LuaDLL.lua_CSFunction(_g_get_age));

            // The -1 slot is the setter table. Each of these callbacks reads the target object
            // from slot 1 and the new value from slot 2.
            Utils.RegisterFunc(L, -1, "IsTest", new LuaDLL.lua_CSFunction(_s_set_IsTest));
            Utils.RegisterFunc(L, -1, "IsQA", new LuaDLL.lua_CSFunction(_s_set_IsQA));
            Utils.RegisterFunc(L, -1, "ChannelUserId", new LuaDLL.lua_CSFunction(_s_set_ChannelUserId));
            Utils.RegisterFunc(L, -1, "age", new LuaDLL.lua_CSFunction(_s_set_age));

            Utils.EndObjectRegister(type, L, translator, null, null, null, null, null);

            // Starts the static side of the type. __CreateInstance answers a call on the
            // SDKManager class table itself, and the last two counts cover the single static
            // getter and single static setter for channelUserId.
            Utils.BeginClassRegister(type, L, new LuaDLL.lua_CSFunction(__CreateInstance), 3, 1, 1);
            // The -4 slot is the class's static function table. Instance and Bind are called with
            // dot syntax, as in SDKManager.Instance(), so their arguments start at slot 1 with no
            // object before them.
            Utils.RegisterFunc(L, -4, "Instance", new LuaDLL.lua_CSFunction(_m_Instance_xlua_st_));
            Utils.RegisterFunc(L, -4, "Bind", new LuaDLL.lua_CSFunction(_m_Bind_xlua_st_));
            // This is the static field channelUserId, read and written as
            // SDKManager.channelUserId. It is registered separately from the instance property
            // ChannelUserId above, and the wrapper does nothing to link the two.
            Utils.RegisterFunc(L, -2, "channelUserId", new LuaDLL.lua_CSFunction(_g_get_channelUserId));
            Utils.RegisterFunc(L, -1, "channelUserId", new LuaDLL.lua_CSFunction(_s_set_channelUserId));
            Utils.EndClassRegister(type, L, translator);
        }

        /// <summary>
        /// The MonoPInvokeCallback attribute lets ahead-of-time builds hand this static method to
        /// native Lua as a callback, and every callback in this class carries it. This one runs
        /// when Lua calls the SDKManager class table as a constructor.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int __CreateInstance(RealStatePtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Lua passes the called class table as the first value. A stack of exactly one
                // slot therefore means the constructor got no arguments; any other count skips
                // this branch.
                if (LuaAPI.lua_gettop(L) == 1)
                {
                    SDKManager result = new SDKManager();
                    // Pushing the new object hands it to Lua as one result, which is why 1 is
                    // returned next.
                    translator.Push(L, result);
                    return 1;
                }
            }
            catch (Exception e)
            {
                // The exception's full text, including its stack trace, becomes the Lua error
                // message. luaL_error raises the error in Lua and does not come back in the
                // ordinary way; returning its value only keeps the int signature. Every catch
                // block in this class follows the same pattern.
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            // Reached only when the slot count is not 1. For example, SDKManager(5) leaves two
            // slots and ends here with this message.
            return LuaAPI.luaL_error(L, "invalid arguments to SDKManager constructor!");
        }

        /// <summary>
        /// Backs SDKManager.Instance(). It reads nothing from the stack, so any arguments passed
        /// are ignored, and it pushes whatever the static Instance() call returns as the single
        /// result.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_Instance_xlua_st_(RealStatePtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                SDKManager result = SDKManager.Instance();
                translator.Push(L, result);
                return 1;
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }

        /// <summary>
        /// Backs SDKManager.Bind(gameObject, table). Because this is a static call, slot 1 is the
        /// GameObject and slot 2 the LuaTable. Calling it with colon syntax would shift every slot
        /// by one and feed the class table into the GameObject conversion.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_Bind_xlua_st_(RealStatePtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // GetObject converts the Lua value to the requested type, and the cast then makes
                // it a GameObject. If the value is some other kind of C# object, the cast throws
                // and the catch reports it as a Lua error.
                UnityEngine.GameObject gameObject = (UnityEngine.GameObject)translator.GetObject(L, 1, typeof(UnityEngine.GameObject));
                LuaTable table = (LuaTable)translator.GetObject(L, 2, typeof(LuaTable));
                // Both converted values go straight to Bind, and whatever it returns is pushed as
                // the one Lua result.
                SDKManager result = SDKManager.Bind(gameObject, table);
                translator.Push(L, result);
                return 1;
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }

        /// <summary>
        /// Backs mgr:Init(). It takes nothing beyond the object and returns 0 because Init pushes
        /// no result.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_Init(RealStatePtr L)
        {
            try
            {
                // FastGetCSObj fetches the C# object behind slot 1. If that slot does not hold an
                // SDKManager, either the cast or the call on the result throws, and the catch
                // turns this into a Lua error. The same self lookup opens every instance callback
                // below.
                SDKManager obj = (SDKManager)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                obj.Init();
                return 0;
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }

        /// <summary>
        /// Backs mgr:InitSdk(), with the same shape as Init: no arguments and no results. The
        /// wrapper imposes no order between Init and InitSdk; any required order lives in
        /// SDKManager itself.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_InitSdk(RealStatePtr L)
        {
            try
            {
                SDKManager obj = (SDKManager)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                obj.InitSdk();
                return 0;
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }

        /// <summary>
        /// Backs mgr:InitResult(owner). It takes one string argument and returns nothing.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_InitResult(RealStatePtr L)
        {
            try
            {
                SDKManager obj = (SDKManager)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                // lua_tostring turns a number in slot 2 into its text form, and gives null for nil
                // or a missing argument. Every string argument in this class is read this way.
                string ownerGameObject = LuaAPI.lua_tostring(L, 2);
                obj.InitResult(ownerGameObject);
                return 0;
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }

        /// <summary>
        /// Backs mgr:GetDeviceId(). It takes no arguments and pushes the returned string, so the
        /// return value of 1 counts that single pushed result.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_GetDeviceId(RealStatePtr L)
        {
            try
            {
                SDKManager obj = (SDKManager)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                string result = obj.GetDeviceId();
                LuaAPI.lua_pushstring(L, result);
                return 1;
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }

        /// <summary>
        /// Backs mgr:Login(). It takes no arguments and passes nothing back; any outcome has to
        /// come back through other members, since nothing is pushed here.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_Login(RealStatePtr L)
        {
            try
            {
                SDKManager obj = (SDKManager)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                obj.Login();
                return 0;
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }

        /// <summary>
        /// Backs mgr:HideSplashView(). It takes no arguments and returns no results.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_HideSplashView(RealStatePtr L)
        {
            try
            {
                SDKManager obj = (SDKManager)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                obj.HideSplashView();
                return 0;
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }

        /// <summary>
        /// Backs mgr:LoginEx(loginType). It reads one integer argument and pushes no result.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_LoginEx(RealStatePtr L)
        {
            try
            {
                SDKManager obj = (SDKManager)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                // xlua_tointeger gives 0, rather than an error, for a value that is neither a
                // number nor a numeric string. So mgr:LoginEx() and mgr:LoginEx(nil) both reach
                // LoginEx with 0.
                int loginType = LuaAPI.xlua_tointeger(L, 2);
                obj.LoginEx(loginType);
                return 0;
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }

        /// <summary>
        /// Backs mgr:IOSChannelLoginResult(data). The single string in slot 2 is passed on
        /// unchanged, and nothing is returned to Lua.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_IOSChannelLoginResult(RealStatePtr L)
        {
            try
            {
                SDKManager obj = (SDKManager)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                string data = LuaAPI.lua_tostring(L, 2);
                obj.IOSChannelLoginResult(data);
                return 0;
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }

        /// <summary>
        /// Backs mgr:LoginResult(data). The string comes from slot 2 with the usual nil-to-null
        /// rule, and no value is returned.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_LoginResult(RealStatePtr L)
        {
            try
            {
                SDKManager obj = (SDKManager)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                string data = LuaAPI.lua_tostring(L, 2);
                obj.LoginResult(data);
                return 0;
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }

        /// <summary>
        /// Backs mgr:Logout(). It takes no arguments and returns nothing.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_Logout(RealStatePtr L)
        {
            try
            {
                SDKManager obj = (SDKManager)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                obj.Logout();
                return 0;
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }

        /// <summary>
        /// Backs mgr:IOSLogoutResult(data), passing the slot 2 string through. It returns no
        /// results.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_IOSLogoutResult(RealStatePtr L)
        {
            try
            {
                SDKManager obj = (SDKManager)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                string data = LuaAPI.lua_tostring(L, 2);
                obj.IOSLogoutResult(data);
                return 0;
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }

        /// <summary>
        /// Backs mgr:LogoutResult(data). Its shape matches IOSLogoutResult: one string in and
        /// nothing out.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_LogoutResult(RealStatePtr L)
        {
            try
            {
                SDKManager obj = (SDKManager)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                string data = LuaAPI.lua_tostring(L, 2);
                obj.LogoutResult(data);
                return 0;
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }

        /// <summary>
        /// Backs mgr:DoShare(imagePath, shareType, link). The arguments are read positionally from
        /// slots 2, 3 and 4, and nothing is returned.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_DoShare(RealStatePtr L)
        {
            try
            {
                SDKManager obj = (SDKManager)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                string imagePath = LuaAPI.lua_tostring(L, 2);
                // Missing trailing arguments are not rejected. For example, mgr:DoShare("a.png")
                // calls DoShare with shareType 0 and link null.
                int shareType = LuaAPI.xlua_tointeger(L, 3);
                string link = LuaAPI.lua_tostring(L, 4);
                obj.DoShare(imagePath, shareType, link);
                return 0;
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }

        /// <summary>
        /// Backs mgr:GetVerifiedInfo(). It takes no arguments and pushes nothing.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_GetVerifiedInfo(RealStatePtr L)
        {
            try
            {
                SDKManager obj = (SDKManager)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                obj.GetVerifiedInfo();
                return 0;
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }

        /// <summary>
        /// Backs mgr:GetVerifiedInfoResult(data), passing the slot 2 string through. It returns no
        /// results.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_GetVerifiedInfoResult(RealStatePtr L)
        {
            try
            {
                SDKManager obj = (SDKManager)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                string data = LuaAPI.lua_tostring(L, 2);
                obj.GetVerifiedInfoResult(data);
                return 0;
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }

        /// <summary>
        /// Backs mgr:SendAgeToServe(age). The integer is read from slot 2; this callback does not
        /// touch the age property exposed through the getter and setter tables.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_SendAgeToServe(RealStatePtr L)
        {
            try
            {
                SDKManager obj = (SDKManager)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                int age = LuaAPI.xlua_tointeger(L, 2);
                obj.SendAgeToServe(age);
                return 0;
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }

        /// <summary>
        /// Backs mgr:SetGoodsPrice(price). It takes one number and returns nothing.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_SetGoodsPrice(RealStatePtr L)
        {
            try
            {
                SDKManager obj = (SDKManager)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                // Lua numbers are doubles and are narrowed to float here, so precision can change.
                // For example, 0.1 arrives as about 0.100000001490116, and 16777217 arrives as
                // 16777216.
                float price = (float)LuaAPI.lua_tonumber(L, 2);
                obj.SetGoodsPrice(price);
                return 0;
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }

        /// <summary>
        /// Backs mgr:PayFish(str). It takes one string from slot 2 and returns nothing.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_PayFish(RealStatePtr L)
        {
            try
            {
                SDKManager obj = (SDKManager)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                string str = LuaAPI.lua_tostring(L, 2);
                obj.PayFish(str);
                return 0;
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }

        /// <summary>
        /// Backs mgr:Pay2SDKFish(payInfo, orderStr, data). The translator is fetched once and
        /// reused for the self lookup and for both object conversions.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_Pay2SDKFish(RealStatePtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                SDKManager obj = (SDKManager)translator.FastGetCSObj(L, 1);
                // Slots 2 and 4 are converted through the translator into SimpleJson.JsonObject. A
                // conversion that yields an incompatible object makes the cast throw, and the
                // catch reports it as a Lua error.
                SimpleJson.JsonObject payInfo = (SimpleJson.JsonObject)translator.GetObject(L, 2, typeof(SimpleJson.JsonObject));
                string orderStr = LuaAPI.lua_tostring(L, 3);
                SimpleJson.JsonObject data = (SimpleJson.JsonObject)translator.GetObject(L, 4, typeof(SimpleJson.JsonObject));
                obj.Pay2SDKFish(payInfo, orderStr, data);
                return 0;
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }

        /// <summary>
        /// Backs mgr:logAction with one or two arguments. The number of stack slots selects which
        /// form is used.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_logAction(RealStatePtr L)
        {
            try
            {
                SDKManager obj = (SDKManager)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                int argCount = LuaAPI.lua_gettop(L);

                // Three slots means self plus two arguments, and each of them must be nil or an
                // actual Lua string. A number fails this check, because lua_type reports it as a
                // number rather than a string.
                if (argCount == 3
                    && (LuaAPI.lua_isnil(L, 2) || LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TSTRING)
                    && (LuaAPI.lua_isnil(L, 3) || LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TSTRING))
                {
                    string actionId = LuaAPI.lua_tostring(L, 2);
                    string expandParams = LuaAPI.lua_tostring(L, 3);
                    // Both arguments go through as given, so a nil actionId or expandParams
                    // arrives as null.
                    obj.logAction(actionId, expandParams);
                    return 0;
                }
                // Two slots means the expandParams argument was omitted.
                if (argCount == 2
                    && (LuaAPI.lua_isnil(L, 2) || LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TSTRING))
                {
                    string actionId = LuaAPI.lua_tostring(L, 2);
                    // The empty string stands in for the omitted expandParams. For example,
                    // mgr:logAction("open") calls logAction("open", "").
                    obj.logAction(actionId, "");
                    return 0;
                }
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            // Reached when neither branch matched. For example, mgr:logAction() leaves one slot,
            // and mgr:logAction("a", 5) fails the string type check, so both end here.
            return LuaAPI.luaL_error(L, "invalid arguments to SDKManager.logAction!");
        }

        /// <summary>
        /// Backs mgr:SetIOSPayType(payType). The integer comes from slot 2 and, as with the other
        /// integer reads, becomes 0 when it is not numeric.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_SetIOSPayType(RealStatePtr L)
        {
            try
            {
                SDKManager obj = (SDKManager)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                int payType = LuaAPI.xlua_tointeger(L, 2);
                obj.SetIOSPayType(payType);
                return 0;
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }

        /// <summary>
        /// Backs mgr:PayResult(data). The slot 2 string is passed on, and nothing is pushed back.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_PayResult(RealStatePtr L)
        {
            try
            {
                SDKManager obj = (SDKManager)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                string data = LuaAPI.lua_tostring(L, 2);
                obj.PayResult(data);
                return 0;
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }

        /// <summary>
        /// Backs mgr:CloseReconnectPanel(strData). It takes one string and returns nothing.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_CloseReconnectPanel(RealStatePtr L)
        {
            try
            {
                SDKManager obj = (SDKManager)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                string strData = LuaAPI.lua_tostring(L, 2);
                obj.CloseReconnectPanel(strData);
                return 0;
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }

        /// <summary>
        /// Backs mgr:Quit(). It takes no arguments and returns no results.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_Quit(RealStatePtr L)
        {
            try
            {
                SDKManager obj = (SDKManager)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                obj.Quit();
                return 0;
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }

        /// <summary>
        /// Backs mgr:DoLog(name). It takes one string from slot 2 and returns nothing.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_DoLog(RealStatePtr L)
        {
            try
            {
                SDKManager obj = (SDKManager)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                string name = LuaAPI.lua_tostring(L, 2);
                obj.DoLog(name);
                return 0;
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }

        /// <summary>
        /// Backs mgr:DoScreenShot(name). The string is passed through, and no result comes back to
        /// Lua.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_DoScreenShot(RealStatePtr L)
        {
            try
            {
                SDKManager obj = (SDKManager)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                string name = LuaAPI.lua_tostring(L, 2);
                obj.DoScreenShot(name);
                return 0;
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }

        /// <summary>
        /// Backs mgr:CopyTextMsg(str). It takes one string and returns nothing.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_CopyTextMsg(RealStatePtr L)
        {
            try
            {
                SDKManager obj = (SDKManager)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                string str = LuaAPI.lua_tostring(L, 2);
                obj.CopyTextMsg(str);
                return 0;
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }

        /// <summary>
        /// Backs mgr:ShowNavigationBar(). It takes no arguments and returns nothing.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_ShowNavigationBar(RealStatePtr L)
        {
            try
            {
                SDKManager obj = (SDKManager)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                obj.ShowNavigationBar();
                return 0;
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }

        /// <summary>
        /// Backs mgr:Toast(text). It takes one string from slot 2 and returns nothing.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_Toast(RealStatePtr L)
        {
            try
            {
                SDKManager obj = (SDKManager)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                string text = LuaAPI.lua_tostring(L, 2);
                obj.Toast(text);
                return 0;
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }

        /// <summary>
        /// Backs mgr:GetMetaBool(key[, default]) and pushes the resulting boolean. Which form runs
        /// depends on the slot count.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_GetMetaBool(RealStatePtr L)
        {
            try
            {
                SDKManager obj = (SDKManager)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                int argCount = LuaAPI.lua_gettop(L);

                // The default must be a real Lua boolean, not just any value. So
                // mgr:GetMetaBool("k", nil) has three slots but fails this check, and because the
                // next branch needs exactly two slots, it ends in the invalid-arguments error.
                if (argCount == 3
                    && (LuaAPI.lua_isnil(L, 2) || LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TSTRING)
                    && LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TBOOLEAN)
                {
                    string key = LuaAPI.lua_tostring(L, 2);
                    // lua_toboolean is safe here because the type check has already confirmed a
                    // boolean.
                    bool defaultValue = LuaAPI.lua_toboolean(L, 3);
                    bool result = obj.GetMetaBool(key, defaultValue);
                    LuaAPI.lua_pushboolean(L, result);
                    return 1;
                }
                if (argCount == 2
                    && (LuaAPI.lua_isnil(L, 2) || LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TSTRING))
                {
                    string key = LuaAPI.lua_tostring(L, 2);
                    // With the default omitted, false is used. For example, mgr:GetMetaBool("k")
                    // calls GetMetaBool("k", false).
                    bool result = obj.GetMetaBool(key, false);
                    LuaAPI.lua_pushboolean(L, result);
                    return 1;
                }
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to SDKManager.GetMetaBool!");
        }

        /// <summary>
        /// Backs mgr:GetMetaStr(key[, default]) and pushes the resulting string.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_GetMetaStr(RealStatePtr L)
        {
            try
            {
                SDKManager obj = (SDKManager)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                int argCount = LuaAPI.lua_gettop(L);

                // Unlike GetMetaBool, an explicit nil default is accepted here.
                // mgr:GetMetaStr("k", nil) therefore takes this branch and passes a null default.
                if (argCount == 3
                    && (LuaAPI.lua_isnil(L, 2) || LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TSTRING)
                    && (LuaAPI.lua_isnil(L, 3) || LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TSTRING))
                {
                    string key = LuaAPI.lua_tostring(L, 2);
                    string defaultValue = LuaAPI.lua_tostring(L, 3);
                    string result = obj.GetMetaStr(key, defaultValue);
                    LuaAPI.lua_pushstring(L, result);
                    return 1;
                }
                if (argCount == 2
                    && (LuaAPI.lua_isnil(L, 2) || LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TSTRING))
                {
                    string key = LuaAPI.lua_tostring(L, 2);
                    // With the default omitted, the empty string is used.
                    string result = obj.GetMetaStr(key, "");
                    LuaAPI.lua_pushstring(L, result);
                    return 1;
                }
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to SDKManager.GetMetaStr!");
        }

        /// <summary>
        /// Backs mgr:GetMetaInt(key[, default]) and pushes the resulting integer.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_GetMetaInt(RealStatePtr L)
        {
            try
            {
                SDKManager obj = (SDKManager)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                int argCount = LuaAPI.lua_gettop(L);

                // The default must have Lua number type. A numeric string such as "5" is reported
                // as a string, so it fails this check and falls through to the error.
                if (argCount == 3
                    && (LuaAPI.lua_isnil(L, 2) || LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TSTRING)
                    && LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TNUMBER)
                {
                    string key = LuaAPI.lua_tostring(L, 2);
                    int defaultValue = LuaAPI.xlua_tointeger(L, 3);
                    int result = obj.GetMetaInt(key, defaultValue);
                    LuaAPI.xlua_pushinteger(L, result);
                    return 1;
                }
                if (argCount == 2
                    && (LuaAPI.lua_isnil(L, 2) || LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TSTRING))
                {
                    string key = LuaAPI.lua_tostring(L, 2);
                    // With the default omitted, 0 is used. For example, mgr:GetMetaInt("k") calls
                    // GetMetaInt("k", 0).
                    int result = obj.GetMetaInt(key, 0);
                    LuaAPI.xlua_pushinteger(L, result);
                    return 1;
                }
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to SDKManager.GetMetaInt!");
        }

        /// <summary>
        /// Backs mgr:CallAndroid(functionName, ...). The function name comes from slot 2, and any
        /// number of further values follow it.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_CallAndroid(RealStatePtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                SDKManager obj = (SDKManager)translator.FastGetCSObj(L, 1);
                string functionName = LuaAPI.lua_tostring(L, 2);
                // GetParams collects every value from slot 3 up to the top of the stack into an
                // object array, converting each through the translator. For example,
                // mgr:CallAndroid("f", 1, "x") passes a two-element array.
                object[] args = translator.GetParams<object>(L, 3);
                obj.CallAndroid(functionName, args);
                return 0;
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }

        /// <summary>
        /// Backs mgr:ReportStart(). It takes no arguments and returns nothing.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_ReportStart(RealStatePtr L)
        {
            try
            {
                SDKManager obj = (SDKManager)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                obj.ReportStart();
                return 0;
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }

        /// <summary>
        /// Backs mgr:BaiDuStart(). It has the same shape as ReportStart: no arguments and no
        /// results.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_BaiDuStart(RealStatePtr L)
        {
            try
            {
                SDKManager obj = (SDKManager)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                obj.BaiDuStart();
                return 0;
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }

        /// <summary>
        /// Backs mgr:Report(reportType). The enum argument is read through the translator instead
        /// of a raw stack read.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_Report(RealStatePtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                SDKManager obj = (SDKManager)translator.FastGetCSObj(L, 1);
                SDKReportType reportType;
                // translator.Get converts slot 2 into an SDKReportType. If the conversion throws,
                // the exception lands in the catch and becomes a Lua error.
                translator.Get(L, 2, out reportType);
                obj.Report(reportType);
                return 0;
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }

        /// <summary>
        /// Getter for mgr.isInSDKActivity, pushed as a Lua boolean. The push sits inside the try
        /// and the return 1 after it, so an exception leaves through luaL_error before any result
        /// count is reported. Every getter below follows this layout.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_isInSDKActivity(RealStatePtr L)
        {
            try
            {
                SDKManager obj = (SDKManager)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                LuaAPI.lua_pushboolean(L, obj.isInSDKActivity);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        /// <summary>
        /// Getter for mgr.PayModule, pushed as a boolean. It has no setter, so Lua can read this
        /// value but not assign it.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_PayModule(RealStatePtr L)
        {
            try
            {
                SDKManager obj = (SDKManager)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                LuaAPI.lua_pushboolean(L, obj.PayModule);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        /// <summary>
        /// Getter for mgr.IsTest, pushed as a boolean. It is one of the four members that are also
        /// writable through _s_set_IsTest.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_IsTest(RealStatePtr L)
        {
            try
            {
                SDKManager obj = (SDKManager)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                LuaAPI.lua_pushboolean(L, obj.IsTest);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        /// <summary>
        /// Getter for mgr.IsQA, pushed as a boolean. It is writable from Lua through _s_set_IsQA.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_IsQA(RealStatePtr L)
        {
            try
            {
                SDKManager obj = (SDKManager)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                LuaAPI.lua_pushboolean(L, obj.IsQA);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        /// <summary>
        /// Getter for mgr.IsChannel, pushed as a boolean. It is read-only from Lua.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_IsChannel(RealStatePtr L)
        {
            try
            {
                SDKManager obj = (SDKManager)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                LuaAPI.lua_pushboolean(L, obj.IsChannel);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        /// <summary>
        /// Getter for mgr.UniWebViewSupported, pushed as a boolean. It is read-only from Lua.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_UniWebViewSupported(RealStatePtr L)
        {
            try
            {
                SDKManager obj = (SDKManager)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                LuaAPI.lua_pushboolean(L, obj.UniWebViewSupported);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        /// <summary>
        /// Getter for mgr.GAME_NAME, pushed as a string. It is read-only from Lua.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_GAME_NAME(RealStatePtr L)
        {
            try
            {
                SDKManager obj = (SDKManager)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                LuaAPI.lua_pushstring(L, obj.GAME_NAME);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        /// <summary>
        /// Getter for mgr.SDK_VERSION. It is pushed as a Lua integer, not a string, so Lua code
        /// compares it numerically.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_SDK_VERSION(RealStatePtr L)
        {
            try
            {
                SDKManager obj = (SDKManager)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                LuaAPI.xlua_pushinteger(L, obj.SDK_VERSION);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        /// <summary>
        /// Getter for mgr.GAME_TD_ID, pushed as a string. It is read-only from Lua.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_GAME_TD_ID(RealStatePtr L)
        {
            try
            {
                SDKManager obj = (SDKManager)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                LuaAPI.lua_pushstring(L, obj.GAME_TD_ID);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        /// <summary>
        /// Getter for mgr.GAME_TD_NAME, pushed as a string. It is read-only from Lua.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_GAME_TD_NAME(RealStatePtr L)
        {
            try
            {
                SDKManager obj = (SDKManager)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                LuaAPI.lua_pushstring(L, obj.GAME_TD_NAME);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        /// <summary>
        /// Getter for mgr.GAME_CDN_URL, pushed as a string. It is read-only from Lua.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_GAME_CDN_URL(RealStatePtr L)
        {
            try
            {
                SDKManager obj = (SDKManager)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                LuaAPI.lua_pushstring(L, obj.GAME_CDN_URL);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        /// <summary>
        /// Getter for mgr.GAME_SERVER_NAME, pushed as a string. It is read-only from Lua.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_GAME_SERVER_NAME(RealStatePtr L)
        {
            try
            {
                SDKManager obj = (SDKManager)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                LuaAPI.lua_pushstring(L, obj.GAME_SERVER_NAME);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        /// <summary>
        /// Getter for mgr.GAME_SERVER_ID, pushed as a Lua integer. It is read-only from Lua.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_GAME_SERVER_ID(RealStatePtr L)
        {
            try
            {
                SDKManager obj = (SDKManager)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                LuaAPI.xlua_pushinteger(L, obj.GAME_SERVER_ID);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        /// <summary>
        /// Getter for mgr.GAME_SDK_TYPE, pushed as a Lua integer. It is read-only from Lua.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_GAME_SDK_TYPE(RealStatePtr L)
        {
            try
            {
                SDKManager obj = (SDKManager)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                LuaAPI.xlua_pushinteger(L, obj.GAME_SDK_TYPE);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        /// <summary>
        /// Getter for mgr.GAME_IS_PROXY_MODULE, pushed as a boolean. It is read-only from Lua.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_GAME_IS_PROXY_MODULE(RealStatePtr L)
        {
            try
            {
                SDKManager obj = (SDKManager)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                LuaAPI.lua_pushboolean(L, obj.GAME_IS_PROXY_MODULE);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        /// <summary>
        /// Getter for mgr.GAME_LOGIN_URL, pushed as a string. It is read-only from Lua.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_GAME_LOGIN_URL(RealStatePtr L)
        {
            try
            {
                SDKManager obj = (SDKManager)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                LuaAPI.lua_pushstring(L, obj.GAME_LOGIN_URL);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        /// <summary>
        /// Getter for mgr.GAME_CALLBACK_URL, pushed as a string. It is read-only from Lua.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_GAME_CALLBACK_URL(RealStatePtr L)
        {
            try
            {
                SDKManager obj = (SDKManager)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                LuaAPI.lua_pushstring(L, obj.GAME_CALLBACK_URL);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        /// <summary>
        /// Getter for mgr.GAME_HAS_LOGIN, pushed as a boolean. It is read-only from Lua.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_GAME_HAS_LOGIN(RealStatePtr L)
        {
            try
            {
                SDKManager obj = (SDKManager)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                LuaAPI.lua_pushboolean(L, obj.GAME_HAS_LOGIN);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        /// <summary>
        /// Getter for mgr.GAME_HAS_LOGOUT, pushed as a boolean. It is read-only from Lua.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_GAME_HAS_LOGOUT(RealStatePtr L)
        {
            try
            {
                SDKManager obj = (SDKManager)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                LuaAPI.lua_pushboolean(L, obj.GAME_HAS_LOGOUT);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        /// <summary>
        /// Getter for mgr.GAME_HAS_REPORT, pushed as a boolean. It is read-only from Lua.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_GAME_HAS_REPORT(RealStatePtr L)
        {
            try
            {
                SDKManager obj = (SDKManager)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                LuaAPI.lua_pushboolean(L, obj.GAME_HAS_REPORT);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        /// <summary>
        /// Getter for mgr.GAME_HAS_SDK_SPLASH, pushed as a boolean. It is read-only from Lua.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_GAME_HAS_SDK_SPLASH(RealStatePtr L)
        {
            try
            {
                SDKManager obj = (SDKManager)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                LuaAPI.lua_pushboolean(L, obj.GAME_HAS_SDK_SPLASH);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        /// <summary>
        /// Getter for mgr.GAME_HAS_EXIT, pushed as a boolean. It is read-only from Lua.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_GAME_HAS_EXIT(RealStatePtr L)
        {
            try
            {
                SDKManager obj = (SDKManager)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                LuaAPI.lua_pushboolean(L, obj.GAME_HAS_EXIT);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        /// <summary>
        /// Getter for mgr.MacAddress, pushed as a string. It is read-only from Lua.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_MacAddress(RealStatePtr L)
        {
            try
            {
                SDKManager obj = (SDKManager)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                LuaAPI.lua_pushstring(L, obj.MacAddress);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        /// <summary>
        /// Getter for mgr.Manufacturer, pushed as a string. It is read-only from Lua.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_Manufacturer(RealStatePtr L)
        {
            try
            {
                SDKManager obj = (SDKManager)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                LuaAPI.lua_pushstring(L, obj.Manufacturer);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        /// <summary>
        /// Getter for mgr.Model, pushed as a string. It is read-only from Lua.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_Model(RealStatePtr L)
        {
            try
            {
                SDKManager obj = (SDKManager)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                LuaAPI.lua_pushstring(L, obj.Model);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        /// <summary>
        /// Getter for mgr.IMEI, pushed as a string. It is read-only from Lua.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_IMEI(RealStatePtr L)
        {
            try
            {
                SDKManager obj = (SDKManager)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                LuaAPI.lua_pushstring(L, obj.IMEI);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        /// <summary>
        /// Getter for mgr.PackageName, pushed as a string. It is read-only from Lua.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_PackageName(RealStatePtr L)
        {
            try
            {
                SDKManager obj = (SDKManager)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                LuaAPI.lua_pushstring(L, obj.PackageName);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        /// <summary>
        /// Getter for mgr.VersionName, pushed as a string. It is read-only from Lua.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_VersionName(RealStatePtr L)
        {
            try
            {
                SDKManager obj = (SDKManager)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                LuaAPI.lua_pushstring(L, obj.VersionName);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        /// <summary>
        /// Getter for the instance property mgr.ChannelUserId, pushed as a string. It is writable
        /// through _s_set_ChannelUserId and is separate from the static channelUserId.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_ChannelUserId(RealStatePtr L)
        {
            try
            {
                SDKManager obj = (SDKManager)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                LuaAPI.lua_pushstring(L, obj.ChannelUserId);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        /// <summary>
        /// Getter for mgr.age, pushed as a Lua integer. It is writable through _s_set_age.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_age(RealStatePtr L)
        {
            try
            {
                SDKManager obj = (SDKManager)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                LuaAPI.xlua_pushinteger(L, obj.age);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        /// <summary>
        /// Static getter for SDKManager.channelUserId. No object is read from the stack, because
        /// the value belongs to the class rather than to an instance.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_channelUserId(RealStatePtr L)
        {
            try
            {
                LuaAPI.lua_pushstring(L, SDKManager.channelUserId);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        /// <summary>
        /// Setter for mgr.IsTest, with the object in slot 1 and the new value in slot 2. Returning
        /// 0 means nothing is pushed back to Lua.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_IsTest(RealStatePtr L)
        {
            try
            {
                SDKManager obj = (SDKManager)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                // lua_toboolean follows Lua truth rules: only nil and false give false. So
                // mgr.IsTest = 0 or mgr.IsTest = "" stores true.
                obj.IsTest = LuaAPI.lua_toboolean(L, 2);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }

        /// <summary>
        /// Setter for mgr.IsQA. The same truth rules apply, so any value other than nil or false
        /// stores true.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_IsQA(RealStatePtr L)
        {
            try
            {
                SDKManager obj = (SDKManager)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                obj.IsQA = LuaAPI.lua_toboolean(L, 2);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }

        /// <summary>
        /// Setter for mgr.ChannelUserId. A number is stored as its text, and nil stores null.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_ChannelUserId(RealStatePtr L)
        {
            try
            {
                SDKManager obj = (SDKManager)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                obj.ChannelUserId = LuaAPI.lua_tostring(L, 2);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }

        /// <summary>
        /// Setter for mgr.age. A non-numeric value stores 0 instead of raising an error, for
        /// example mgr.age = "x".
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_age(RealStatePtr L)
        {
            try
            {
                SDKManager obj = (SDKManager)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                obj.age = LuaAPI.xlua_tointeger(L, 2);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }

        /// <summary>
        /// Static setter for SDKManager.channelUserId. There is no object slot here, so the new
        /// value is read from slot 1, unlike the instance setters, which read slot 2.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_channelUserId(RealStatePtr L)
        {
            try
            {
                SDKManager.channelUserId = LuaAPI.lua_tostring(L, 1);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }
    }
}
