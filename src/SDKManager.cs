/*
 * Every call and property here forwards to ChannelSDK. Answers come back to methods named like
 * LoginResult and PayResult on the object whose name Init passes to ChannelSDK.SetReceiver.
 * inSDKActivity is set before the login and pay calls and cleared only by LoginResult and
 * PayResult. Instance, Bind and Awake all write the shared _instance: Bind replaces it even when
 * one exists, while Awake fills it only when it is empty. Sign-in answers go to NetManager;
 * logout, verification and pay answers go through CallLua to the bound Lua table.
 */
using System;
using NorvaBex.GameClient;
using NorvaBex.GameClient.Network;
using PlatformSDK;
using SimpleJson;
using UnityEngine;
using XLua;

/// <summary>
/// The game's side of the channel SDK: package settings from the meta-data, device info, channel
/// sign-in and billing. Calls go to the platform SDK; its answers come back as messages to this
/// object (LoginResult, PayResult, ...). Answers Lua cares about go to the bound Lua table.
/// </summary>
public class SDKManager : MonoBehaviour
{
    private static SDKManager _instance;

    // The channel user id of the signed-in account, shared by every SDKManager.
    public static string channelUserId = "";

    /// <summary>
    /// Set only by Bind. While it is null, CallLua just logs each answer.
    /// </summary>
    private LuaTable luaTable;
    /// <summary>
    /// Holds the price given by SetGoodsPrice and used by every later pay call until it is set
    /// again; it is 0 before the first call.
    /// </summary>
    private float goodsPrice;
    private int iosPayType;
    /// <summary>
    /// Marked volatile so the value written on the main thread is seen by the heartbeat thread
    /// without a lock.
    /// </summary>
    private volatile bool inSDKActivity;

    public bool IsTest { get; set; }
    public bool IsQA { get; set; }
    public int age { get; set; }

    public string ChannelUserId
    {
        get { return channelUserId; }
        set { channelUserId = value; }
    }

    // True while an SDK screen (sign-in, pay) is in front; read on the heartbeat thread.
    public bool isInSDKActivity { get { return inSDKActivity; } }

    /// <summary>
    /// These settings are read from ChannelSDK on every access, not cached. A missing or unparsable
    /// value gives the default shown.
    /// </summary>
    public bool PayModule { get { return GetMetaBool("PayModule", false); } }
    public bool IsChannel { get { return GetMetaBool("IsChannel", false); } }
    public bool UniWebViewSupported { get { return GetMetaBool("UniWebViewSupported", false); } }
    public string GAME_NAME { get { return GetMetaStr("GAME_NAME", ""); } }
    public int SDK_VERSION { get { return GetMetaInt("SDK_VERSION", 0); } }
    public string GAME_TD_ID { get { return GetMetaStr("GAME_TD_ID", ""); } }
    public string GAME_TD_NAME { get { return GetMetaStr("GAME_TD_NAME", ""); } }
    public string GAME_CDN_URL { get { return GetMetaStr("GAME_CDN_URL", ""); } }
    public string GAME_SERVER_NAME { get { return GetMetaStr("GAME_SERVER_NAME", ""); } }
    public int GAME_SERVER_ID { get { return GetMetaInt("GAME_SERVER_ID", 0); } }
    public int GAME_SDK_TYPE { get { return GetMetaInt("GAME_SDK_TYPE", 0); } }
    public bool GAME_IS_PROXY_MODULE { get { return GetMetaBool("GAME_IS_PROXY_MODULE", false); } }
    public string GAME_LOGIN_URL { get { return GetMetaStr("GAME_LOGIN_URL", ""); } }
    public string GAME_CALLBACK_URL { get { return GetMetaStr("GAME_CALLBACK_URL", ""); } }
    public bool GAME_HAS_LOGIN { get { return GetMetaBool("GAME_HAS_LOGIN", false); } }
    public bool GAME_HAS_LOGOUT { get { return GetMetaBool("GAME_HAS_LOGOUT", false); } }
    public bool GAME_HAS_REPORT { get { return GetMetaBool("GAME_HAS_REPORT", false); } }
    public bool GAME_HAS_SDK_SPLASH { get { return GetMetaBool("GAME_HAS_SDK_SPLASH", false); } }
    public bool GAME_HAS_EXIT { get { return GetMetaBool("GAME_HAS_EXIT", false); } }

    public string MacAddress { get { return ChannelSDK.Device["mac"]; } }
    public string Manufacturer { get { return ChannelSDK.Device["manufacturer"]; } }
    public string Model { get { return ChannelSDK.Device["model"]; } }
    public string IMEI { get { return ChannelSDK.Device["imei"]; } }
    public string PackageName { get { return ChannelSDK.Device["package"]; } }
    public string VersionName { get { return ChannelSDK.Device["versionName"]; } }

    /// <summary>
    /// The SDK object, made on first use (it is needed from the first Awake on).
    /// </summary>
    public static SDKManager Instance()
    {
        // Builds the object only when none exists yet; DontDestroyOnLoad keeps it across scene
        // loads.
        if (_instance == null)
        {
            GameObject go = new GameObject("SDKManager");
            DontDestroyOnLoad(go);
            _instance = go.AddComponent<SDKManager>();
            _instance.Init();
        }
        return _instance;
    }

    /// <summary>
    /// Makes the SDKManager on the given object the one in use; its answers go to the Lua table.
    /// </summary>
    public static SDKManager Bind(GameObject gameObject, LuaTable table)
    {
        // Reuses a component already on the object. _instance is replaced even if another
        // SDKManager held it, and Init points the receiver at this object's name.
        SDKManager sdk = gameObject.GetComponent<SDKManager>();
        if (sdk == null)
        {
            sdk = gameObject.AddComponent<SDKManager>();
        }
        sdk.luaTable = table;
        _instance = sdk;
        sdk.Init();
        return sdk;
    }

    void Awake()
    {
        // AddComponent runs Awake at once, so objects made by Instance or Bind may set _instance
        // here first. A second SDKManager added later takes over only through Bind.
        if (_instance == null)
        {
            _instance = this;
        }
    }

    public void Init()
    {
        ChannelSDK.SetReceiver(gameObject.name);
    }

    public void InitSdk()
    {
        // The receiver is set before ChannelSDK.Init starts.
        Init();
        ChannelSDK.Init();
    }

    public void InitResult(string ownerGameObject)
    {
        Debug.Log("SDKManager.InitResult: answers go to " + ownerGameObject);
    }

    public string GetDeviceId()
    {
        return AppData.DeviceId;
    }

    public void Login()
    {
        LoginEx(0);
    }

    public void LoginEx(int loginType)
    {
        // Set before the SDK screen opens. Only LoginResult clears it, so a login that never
        // answers leaves it true.
        inSDKActivity = true;
        ChannelSDK.Login(loginType);
    }

    public void HideSplashView()
    {
        ChannelSDK.Call("HideSplashView", null);
    }

    public void IOSChannelLoginResult(string data)
    {
        // The iOS message names lead to the same handler as on other platforms.
        LoginResult(data);
    }

    /// <summary>
    /// The SDK's sign-in answer; the login itself goes on in NetManager.
    /// </summary>
    public void LoginResult(string data)
    {
        inSDKActivity = false;
        MB_Singleton<NetManager>.Get().ChannelLoginResult(data);
    }

    public void Logout()
    {
        ChannelSDK.Logout();
    }

    public void IOSLogoutResult(string data)
    {
        LogoutResult(data);
    }

    public void LogoutResult(string data)
    {
        // Clears the shared static channel user id before Lua hears of the logout, so Report sends
        // an empty id afterwards.
        ChannelUserId = "";
        CallLua("LogoutResult", data);
    }

    public void DoShare(string imagePath, int shareType, string link)
    {
        ChannelSDK.Call("DoShare", new object[] { imagePath, shareType, link });
    }

    public void GetVerifiedInfo()
    {
        ChannelSDK.GetVerifiedInfo();
    }

    public void GetVerifiedInfoResult(string data)
    {
        CallLua("GetVerifiedInfoResult", data);
    }

    public void SendAgeToServe(int age)
    {
        // The age is kept locally as well as sent.
        this.age = age;
        ChannelSDK.Call("SendAgeToServe", new object[] { age });
    }

    public void SetGoodsPrice(float price)
    {
        goodsPrice = price;
    }

    public void PayFish(string str)
    {
        inSDKActivity = true;
        // Sends the order with the price stored by SetGoodsPrice.
        ChannelSDK.Pay(str, goodsPrice);
    }

    public void Pay2SDKFish(JsonObject payInfo, string orderStr, JsonObject data)
    {
        inSDKActivity = true;
        // Sends orderStr the same way as PayFish, with the stored price.
        ChannelSDK.Pay(orderStr, goodsPrice);
    }

    public void logAction(string actionId, string expandParams = "")
    {
        ChannelSDK.Track(actionId, expandParams);
    }

    public void SetIOSPayType(int payType)
    {
        iosPayType = payType;
    }

    public void PayResult(string data)
    {
        // Clears the flag whatever the result is, then passes the raw data on to Lua.
        inSDKActivity = false;
        CallLua("PayResult", data);
    }

    public void CloseReconnectPanel(string strData)
    {
        // Hides the reconnect tip through NetManager.
        MB_Singleton<NetManager>.Get().ShowTip(false);
    }

    public void Quit()
    {
        Application.Quit();
    }

    public void DoLog(string name)
    {
        Debug.Log(name);
    }

    public void DoScreenShot(string name)
    {
        ChannelSDK.Call("DoScreenShot", new object[] { name });
    }

    public void CopyTextMsg(string str)
    {
        ChannelSDK.Clipboard = str;
    }

    public void ShowNavigationBar()
    {
        ChannelSDK.Call("ShowNavigationBar", null);
    }

    public void Toast(string text)
    {
        ChannelSDK.Call("Toast", new object[] { text });
    }

    public bool GetMetaBool(string key, bool defaultValue)
    {
        bool v;
        // bool.TryParse accepts "true" or "False" in any case, but "1" or "yes" give the default,
        // as does a null from GetMeta.
        return bool.TryParse(ChannelSDK.GetMeta(key, null), out v) ? v : defaultValue;
    }

    public string GetMetaStr(string key, string defaultValue)
    {
        return ChannelSDK.GetMeta(key, defaultValue);
    }

    public int GetMetaInt(string key, int defaultValue)
    {
        int v;
        // A value such as "12abc" fails to parse and gives the default.
        return int.TryParse(ChannelSDK.GetMeta(key, null), out v) ? v : defaultValue;
    }

    public void CallAndroid(string functionName, params object[] args)
    {
        ChannelSDK.Call(functionName, args);
    }

    public void ReportStart()
    {
        ChannelSDK.Track("START", "");
    }

    public void BaiDuStart()
    {
        ChannelSDK.Track("BAIDU_START", "");
    }

    public void Report(SDKReportType reportType)
    {
        // The event id is the enum member's name, and the parameter is the current channel user
        // id, which is empty after LogoutResult.
        ChannelSDK.Track(reportType.ToString(), channelUserId);
    }

    /// <summary>
    /// Hands an SDK answer to the function of the same name in the bound Lua table, if any.
    /// </summary>
    private void CallLua(string name, string data)
    {
        // Without a bound table, or without a function of that name, the answer is only logged and
        // otherwise dropped.
        LuaFunction fn = luaTable == null ? null : luaTable.Get<LuaFunction>(name);
        if (fn == null)
        {
            Debug.Log("SDKManager." + name + ": " + data);
            return;
        }
        fn.Call(data);
    }
}
