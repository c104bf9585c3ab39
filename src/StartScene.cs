/*
 * Runs the startup sequence. CheckHotUpdate waits for SwitchCraftMgr, then either skips the asset
 * update or runs an AssetsUpdater. Both paths end in OnABUpdateComplete, which prepares the app
 * and starts Lua. IE_PrepearNet then waits on several managers in turn while moving the loading
 * bar, loads the CDN data and picks the login server: it enters directly when there is one and
 * lets the player choose when there are several. Each scene load also hides the splash after a
 * short delay.
 */
using System.Collections;
using System.Collections.Generic;
using NorvaBex;
using NorvaBex.GameClient;
using NorvaBex.GameClient.Network;
using UnityEngine;
using SimpleJson;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class StartScene : MB_Singleton<StartScene>
{
    public bool showGM = true;
    public bool showLog = true;
        
    private AssetsUpdater _updater;

    private void Awake()
    {
        SetInstance(this);
        // The handler runs on every later scene load, and each time it starts the delayed splash
        // hide.
        SceneManager.sceneLoaded += _sceneLoaded;
    }

    private void Start()
    {
        Debug.Log("StartScene.Start");
        Init();
    }

    IEnumerator IE_WaitSomething()
    {
        yield return new WaitForSeconds(0.2f);
        CommonLoadingPanel.Get().ShowSplash(false);
    }

    private void _sceneLoaded(Scene arg0, LoadSceneMode arg1)
    {
        StartCoroutine(IE_WaitSomething());
    }

    public void Init()
    {
        // Hide builds the dialog if needed and leaves it closed, so the game starts with no alert
        // showing.
        AlertDialog.Hide();
        Debug.unityLogger.logEnabled = showLog;
        reporter.SetActive(showLog);
    }

    public GameObject reporter;

    private void PanelInit()
    {
        CommonLoadingPanel.Get().SetProgress(0);
    }

    //启动更新组件
    IEnumerator IE_WaitCdn(bool updateAB)
    {    
        SDKManager.Instance().BaiDuStart();
        SwitchCraftMgr.Get().Init();
        // Nothing continues until SwitchCraftMgr reports that it is ready.
        yield return new WaitUntil(SwitchCraftMgr.Get().allOk);
        Debug.Log("StartScene.CheckHotUpdate");
        if(!updateAB)
        {
            Debug.Log("CheckUpdate....False");
            OnABUpdateComplete();
        }
        else
        {
            Debug.Log("CheckUpdate....True");
            StartUpdate(updateAB);
        }

    }

    public void CheckHotUpdate(bool updateAB)
    {
        StartCoroutine(IE_WaitCdn(updateAB));
    }

    private void StartUpdate(bool updateAB)
    {
        Debug.Log("StartScene.StartUpdate");
        // The updater is added to this object and calls back into OnProgress while downloading and
        // OnABUpdateComplete when done. Since this path is reached only when updateAB is true,
        // ignoreAssetBundle is false here.
        _updater = gameObject.AddComponent<AssetsUpdater>();
        _updater.UpdateComplete = OnABUpdateComplete;
        _updater.OnProgress = OnProgress;
        _updater.ignoreAssetBundle = !updateAB;
        _updater.StartUpdate(Context.Game.Config);
    }

    /// <summary>
    /// 热更新结束回调
    /// </summary>
    private void OnABUpdateComplete()
    {
        App.Get().PrepareStartApp();
        FirstLoadingComplete();
    }

    //lua等加载完毕
    private void FirstLoadingComplete()
    {
        Context.Game.LuaClient.Init(Context.Game);

        // The panel is hidden here and then reactivated by ResetProssValue in IE_PrepearNet.
        CommonLoadingPanel.Get().Hide();
        StartCoroutine(IE_PrepearNet());

    }

    IEnumerator IE_PrepearNet()
    {
        CommonLoadingPanel loading = CommonLoadingPanel.Get();
        // Each manager is started and fully awaited before the next one, and the bar target rises
        // after each: 0.25, 0.45, 0.65 and 0.85.
        loading.ShowMsg("正在准备网络");
        loading.ResetProssValue();
        loading.SetProgress(0.25f);
        CDNMgr.Get().Init();
        yield return new WaitUntil(CDNMgr.Get().allOk);
        loading.SetProgress(0.45f);

        ShopSortMgr.Get().Init();
        yield return new WaitUntil(ShopSortMgr.Get().allOk);
        loading.SetProgress(0.65f);

        RiskController.Get().Initialize();
        yield return new WaitUntil(RiskController.Get().allOk);
        loading.SetProgress(0.85f);

        BlockWord.Get().LoadWordFile();
        yield return new WaitUntil(BlockWord.Get().allOk);

        URLManager.Get().LoadCDNData((JsonObject cdnData) =>
        {
            loading.SetProgress(1f);
            // Without CDN data the game cannot continue, so the player is shown an alert whose
            // confirm leads to quitting.
            if (cdnData == null)
            {
                AlertDialog.ShowConfirm("获取服务器参数失败，请联系客服。", () =>
                {
                    GlobalCSharpCallLua.Get().ShowQuit();
                });
                return;
            }

            InitializeSelectLoginServerPanel(cdnData);
        });
    }

    void InitializeSelectLoginServerPanel(JsonObject cdnConfigs)
    {
        // With no server entries, an error is logged and startup stops here with nothing further
        // shown.
        if (cdnConfigs.Keys.Count <= 0)
        {
            Debug.LogError("暂无可登陆服务器");
            return;
        }

        //只有1个入口直接登陆
        if (cdnConfigs.Keys.Count == 1)
        {
            // Takes the only key as the channel name and goes straight to login.
            foreach (string str in cdnConfigs.Keys)
            {
                URLManager.Get().ChannelName = str;
                break;
            }

            BeginLoginAfterSelectLoginServer();
            return;
        }

        // With several entries, the loading panel gives way to the selection UI, which receives
        // one item per key in the dictionary's order.
        CommonLoadingPanel.Get().gameObject.SetActive(false);
        GlobalCSharpCallLua.Get().OpenUI("SelectLoginServerPanel", true);
        foreach (KeyValuePair<string, object> serverName in cdnConfigs)
        {
            GlobalCSharpCallLua.Get().CallAppendLoginServerListItem(serverName.Key);
        }
    }

    public void BeginLoginAfterSelectLoginServer()
    {
        GlobalCSharpCallLua.Get().TryToChangeScene("login");
        SDKManager.Instance().ReportStart();
    }

    /// <summary>
    /// 下载资源过程回调
    /// </summary>
    /// <param name="type"></param>
    /// <param name="index"></param>
    /// <param name="total"></param>
    private void OnProgress(int type, int index, int total)
    {
        Debug.Log(string.Format("OnProgress> type = {0}, index = {1}, total = {2}", type, index, total));
        // Type 0 marks the start of the update check. Type 1 is a download step. Any other type is
        // only logged.
        if (type == 0)
        {
            CommonLoadingPanel.Get().ShowMsg("检查更新");
            CommonLoadingPanel.Get().SetProgress(0);
        }
        else if (type == 1)
        {
            // Converts bytes to MB by dividing by 1048576 and shows two decimals. For example,
            // 5242880 of 10485760 bytes is shown as "5.00MB/10.00MB".
            string info = string.Format("下载资源中    {0:f2}MB/{1:f2}MB", _updater.sumLoadedBytes * 1f / 1048576,
                _updater.sumUpdateBytes * 1f / 1048576);
            // Adding 1 to the total avoids a division by zero when nothing needs downloading. It
            // keeps the value just under the true fraction, so 5242880 over 10485761 gives about
            // 0.4999999.
            float percent = _updater.sumLoadedBytes * 1f / (_updater.sumUpdateBytes + 1);
            Debug.Log(string.Format("percent = {0}, loaded = {1}, total = {2}", percent, _updater.sumLoadedBytes, _updater.sumUpdateBytes));
            CommonLoadingPanel.Get().ShowMsg(info);
            CommonLoadingPanel.Get().SetProgress(percent);
        }
    }
}
