/*
 * Boots the client: it registers itself as the App singleton, picks the resource download base
 * from the serialized publish environment, sets the SDK test and QA flags, builds the asset
 * config, then wires the loader, bundle manager and Lua client into the shared Context.Game before
 * asking StartScene to check for hot updates. Update pumps the UpdateManager once per frame, so
 * handlers registered there run only while this object lives. GetLocalVersion picks the newer of
 * the installed app version and the version recorded in the downloaded asset list.
 */
using System;
using NorvaBex.GameClient;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using NorvaBex.GameClient.Network;
using UnityEngine.SceneManagement;
using NorvaBex;

namespace NorvaBex.GameClient
{
/// <summary>
/// App 游戏入口逻辑,初始化游戏所需的各数据块
/// </summary>
public class App : MB_Singleton<App>
{
    /// <summary>
    /// Applied to the Android update type when the asset config is built in AppStart.
    /// </summary>
    [UnityEngine.SerializeField]
    private AssetSourceType _gameAssetSource = AssetSourceType.UpdateAssetBundle;

    /// <summary>
    /// ONLINE and CHECK share the public download base; every other value falls through to the LAN
    /// base.
    /// </summary>
    [UnityEngine.SerializeField]
    private PublishEnv _publisgEnv = PublishEnv.ONLINE;

    [UnityEngine.SerializeField]
    private string _verId = "0.0.0";

    [UnityEngine.SerializeField]
    public string NotifyServerUrl = "http://203.0.113.10:18888/statistics/operation";
    /// <summary>
    /// Only a default: AppStart always overwrites it before the config reads it.
    /// </summary>
    public string resUrl = "http://192.168.1.244:8080/";
    /// <summary>
    /// IsTiming and CountDown hold the one-second double-press window used by EixtDetection.
    /// </summary>
    bool IsTiming;
    float CountDown;
    void Start()
    {
        SetInstance(this);
        AppStart();
    }

    void AppStart()
    {
        UnityEngine.Debug.Log("Net = " + _publisgEnv);
        switch (_publisgEnv)
        {
            case PublishEnv.ONLINE:
            case PublishEnv.CHECK:
                this.resUrl = "https://res.game.example/download/";
                break;
            default:
                this.resUrl = "http://192.168.1.244:8080/download/";
                break;
        }
        // LAN marks the SDK as test and WAN as QA; ONLINE and CHECK leave both flags false.
        SDKManager.Instance().IsTest = (_publisgEnv == PublishEnv.LAN);
        SDKManager.Instance().IsQA = (_publisgEnv == PublishEnv.WAN);

        // Keeps this object across scene loads, so Update keeps driving UpdateManager.
        DontDestroyOnLoad(this.gameObject);

        // The config must exist before _start, which reads Config.IsUpdate.
        Context.Game.Config = new AssetConfig();
        Context.Game.Config.SetAssetType(UpdateType.Android, _gameAssetSource);
        Context.Game.Config.SetPathParam(resUrl, "AB", true);
        _start();
    }

    private void _start()
    {
        // The PlayerPrefs flag is set only after both activation events are sent, so they fire
        // once per install unless prefs are cleared.
        if (PlayerPrefs.GetInt("t_IE_Start", 0) == 0)
        {
            ////这里做激活打点
            GameAnalytics.GetInstance().Event("登录流程1-激活");
            NetManager.Get().PostNotifyToServer(NotifyType.APP_START.ToString(), "登录流程1-激活", "App._start");
            PlayerPrefs.SetInt("t_IE_Start", 1);
        }
        Context.Game.Loader = new AssetLoader(Context.Game);
        Context.Game.BundleMgr = BundleManager.GetInstance();
        Context.Game.BundleMgr.SetContext(Context.Game);
        // Taken from this same GameObject; it is null if XLuaMain is not attached.
        Context.Game.LuaClient = GetComponent<XLuaMain>();
        StartScene st = GetComponent<StartScene>();
        if (st != null)
        {
            st.CheckHotUpdate(Context.Game.Config.IsUpdate);
        }
        else
        {
            UnityEngine.Debug.LogError("not find script name is StartScene");
        }
    }

    public void PrepareStartApp()
    {
        UnityEngine.Debug.Log("App.PrepareStartApp");
        // With editor assets no bundles are loaded, so bundle manager init is skipped.
        if (!Context.Game.Config.IsEditorAssets)
        {
            Context.Game.BundleMgr.Init();
        }
    }

    void Update()
    {
        // The single per-frame pump for every handler added through UpdateManager.AddHandler.
        UpdateManager.Get().Update();
        // Each Escape press opens the quit prompt; no double-press window is used here.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            GlobalCSharpCallLua.Get().ShowQuit();
        }
    }

    /// <summary>
    /// The first Escape press records the time and opens a window; a second press while CountDown
    /// is nonzero shows the quit prompt; after more than one second CountDown returns to 0.
    /// </summary>
    void EixtDetection()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (CountDown == 0)
            {
                CountDown = UnityEngine.Time.time;
                IsTiming = true;
            }
            else
                GlobalCSharpCallLua.Get().ShowQuit();
        }
        if (IsTiming && UnityEngine.Time.time - CountDown > 1)
        {
            CountDown = 0;
            IsTiming = false;
        }
    }


    /// <summary>
    /// Returns the device version when the asset list file is missing, when either version lacks
    /// exactly three dot-separated parts, or when all parts match. Parts are compared major, minor,
    /// patch, and the first difference decides. Example: device 1.2.0 against file 1.1.5 differs at
    /// minor, 2 &gt; 1, so DeleteOldAB runs and "1.2.0" is returned; against file 1.2.3 it returns
    /// "1.2.3" with no callback.
    /// </summary>
    public string GetLocalVersion(Action DeleteOldAB = null)
    {
        string fileVer = "";
        string version = UnityEngine.Application.version;
        string filePath = StringUtil.Concat(Context.Game.Config.persistentDataPath, "ab_file_list.ftxt");
        if (File.Exists(filePath))
        {
            string fileJson = File.ReadAllText(filePath);
            VersionResInfo info = new VersionResInfo();
            info.Parse(fileJson);
            fileVer = info.appVersion;
            string[] vs = version.Split('.');//device
            string[] fs = fileVer.Split('.');//file ab
            if (vs.Length != fs.Length || vs.Length != 3 || fs.Length != 3)
            {
                return version;
            }
            int a = Utilss.TryParseInt(vs[0]);
            int b = Utilss.TryParseInt(vs[1]);
            int c = Utilss.TryParseInt(vs[2]);
            int a_f = Utilss.TryParseInt(fs[0]);
            int b_f = Utilss.TryParseInt(fs[1]);
            int c_f = Utilss.TryParseInt(fs[2]);

            //主 
            if (a != a_f)
            {
                if (a > a_f && DeleteOldAB != null)
                    DeleteOldAB();
                return a > a_f ? version : fileVer;
            }
            //次
            if (b != b_f)
            {
                if (b > b_f && DeleteOldAB != null)
                    DeleteOldAB();
                return b > b_f ? version : fileVer;
            }
            //改
            if (c != c_f)
            {
                if (c > c_f && DeleteOldAB != null)
                    DeleteOldAB();
                return c > c_f ? version : fileVer;
            }
        }

        return version;
    }

    public string GetplatForm()
    {
        // Always "android", matching the UpdateType.Android set in AppStart.
        return "android";
    }
}
}
