/*
 * Brings the client's game assets up to date at startup, and later fetches bundles left out of the
 * first install package. The local version is compared with a remote version string. If the first
 * two dot-separated sections differ, the user is offered an app download; otherwise the third
 * section decides whether a bundle update is needed. A bundle update fetches the remote file list
 * and compares it with the local list, which is the persisted copy or, failing that, the
 * StreamingAssets copy. It then deletes local bundles whose hash is gone and downloads missing
 * bundles strictly one at a time. Both flows share _toDownBundles, the byte counters and
 * _loadFileList, and they report through OnProgress, OnError and UpdateComplete; the new list is
 * persisted only after every queued bundle has arrived.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

namespace NorvaBex.GameClient
{
    /// <summary>资源更新模块</summary>
    public class AssetsUpdater : MonoBehaviour
    {
        /// <summary>
        /// Finds the AssetsUpdater component on the scene object named "RootObject" on first call
        /// and caches it in the static field, so that object must exist when this is first called.
        /// </summary>
        public static AssetsUpdater Instance()
        {
            if (instance == null)
            {
                instance = GameObject.Find("RootObject").GetComponent<AssetsUpdater>();
            }
            return instance;
        }

        /// <summary>
        /// Entry point of the startup flow; every later step reads _config, so this must run before
        /// any other method here.
        /// </summary>
        public void StartUpdate(AssetConfig config)
        {
            _config = config;
            Debug.Log(string.Format("AssetsUpdater.StartUpdate> persistentDataPath = {0}", _config.persistentDataPath));
            this.CheckVersion();
        }

        /// <summary>检测版本号</summary>
        private void CheckVersion()
        {
            string localVer = GetLocalVersion();
            var verUrl = _config.GetVerPath(localVer);
            Debug.Log("CheckVersion url = " + verUrl);
            // Sections are compared as strings. Local "1.2.3" against remote "1.3.0" differs in
            // the second section and leads to the app update. Against "1.2.5" it goes on to the
            // hot version check. A failed request yields "", which splits into one section and
            // lands in the network error dialog.
            StartCoroutine(GetVersion(verUrl, ver =>
            {
                Debug.Log("CheckVersion localVersion = " + localVer + "  remoteVersion = " + ver);
                string[] localSections = localVer.Split('.');
                string[] remoteSections = ver.Split('.');
                if (localSections.Length == 3 && remoteSections.Length == 3)
                {
                    if (!localSections[0].Equals(remoteSections[0]) || !localSections[1].Equals(remoteSections[1]))
                    {
                        //大版本更新进行appurl下载
                        string appUrl = _config.GetAppUrl(localVer);
                        Debug.Log("get appUrl = " + appUrl);
                        StartCoroutine(GetVersion(appUrl, url =>
                        {
                            Debug.Log("DownLoad Apk Url = " + url);
                            UpdateApp(url);
                        }));
                    }
                    else
                        CheckHotVersion();
                }
                else
                {
                    Debug.LogError("CheckVersion Error");
                    AlertDialog.ShowConfirm("网络异常", () => { Application.Quit(); });
                }
            }));
        }

        /// <summary>小版本热更新</summary>
        private void CheckHotVersion()
        {
            string localVer = GetLocalVersion();
            var url = _config.GetHotVerPath(localVer);
            Debug.Log("CheckHotVersion hotUrl = " + url);
            StartCoroutine(GetVersion(url, ver =>
            {
                // The remote hot version is compared with the localVer captured before the request
                // started.
                this.CheckHotVersion(localVer, ver);
            }));
        }

        /// <summary>检测小版本</summary>
        private void CheckHotVersion(string localVersion, string remoteVersion)
        {
            Debug.Log("CheckHotVersion localVersion = " + localVersion + "  remoteVersion = " + remoteVersion);
            string[] localSections = localVersion.Split('.');
            string[] remoteSections = remoteVersion.Split('.');
            if (localSections.Length == 3 && remoteSections.Length == 3)
            {
                //下载小版本文件列表
                if (!localSections[2].Equals(remoteSections[2]))
                {
                    if (ignoreAssetBundle)
                    {
                        if (UpdateComplete != null)
                            UpdateComplete.Invoke();
                        return;
                    }
                    StartCheckFileList();
                }
                else
                {
                    if (UpdateComplete != null)
                        UpdateComplete.Invoke();
                }
            }
            else
            {
                Debug.LogError("CheckHotVersion err. " + localVersion + " " + remoteVersion);
                AlertDialog.ShowConfirm("网络异常", () => { Application.Quit(); });
            }
        }

        /// <summary>
        /// Fetches a short text with WWW and strips trailing "\n" characters, so "1.2.3\n\n"
        /// becomes "1.2.3". On any request error the callback receives "", which callers reject
        /// through their section count check.
        /// </summary>
        private IEnumerator GetVersion(string url, System.Action<string> cb)
        {
            WWW www = new WWW(url);
            yield return www;
            if (www.error != null)
            {
                Debug.LogError("GetVersion Error : " + www.error);
                cb("");
            }
            else
            {
                var text = www.text;
                while (text.EndsWith("\n"))
                {
                    text = text.Substring(0, text.Length - 1);
                }
                cb(text);
            }
        }

        private void UpdateApp(string url)
        {
            // With "mustUpdate" set, the app quits whether or not the user follows the link.
            // Otherwise declining falls back to the hot version check, so the old app keeps
            // running with updated bundles.
            if (MB_Singleton<SwitchCraftMgr>.Get().GetConfig("mustUpdate"))
            {
                AlertDialog.ShowCommonQuestion("您的游戏版本过低，需要更新到最新版本才能继续游戏，是否跳转下载？", yes =>
                {
                    if (yes)
                    {
                        Application.OpenURL(url);
                    }
                    Application.Quit();
                });
            }
            else
            {
                AlertDialog.ShowCommonQuestion("检测到新版本，是否更新到最新版本？", yes =>
                {
                    if (yes)
                    {
                        Application.OpenURL(url);
                        Application.Quit();
                    }
                    else
                    {
                        //如果用户不更新直接使用适配
                        CheckHotVersion();
                    }
                });
            }

        }

        /// <summary>
        /// Download queue. The node at index 0 is the one currently downloading, and it is removed
        /// only after its download succeeds.
        /// </summary>
        private readonly List<FileNode> _toDownBundles = new List<FileNode>();

        /// <summary>
        /// Resets both byte counters and reports type 0 progress before fetching the remote list.
        /// Passing no abPathName makes Download hand the response text to OnFileListDone instead of
        /// saving it.
        /// </summary>
        private void StartCheckFileList()
        {
            sumUpdateBytes = 0;
            sumLoadedBytes = 0;
            if (OnProgress != null)
            {
                OnProgress(0, 0, 0);
            }
            StartCoroutine(Download(_config.fileListUrl, null, 0, 0, null, this.OnFileListDone, this._OnError));
        }

        private void _OnError(int errCode, string error)
        {
            Debug.LogError(string.Format("errorCode = {0}, error = {1}", errCode, error));
            if (OnError != null)
            {
                OnError(errCode, error);
            }
        }

        private void OnFileListDone(string text)
        {
            Debug.Log("AssetsUpdater.OnFileListDone");
            // Kept in memory so OnAllUpdateFinish can persist it only after all bundles are
            // present; until then the old local list stays on disk.
            _loadFileList = text;
            GetLocalListPathContent(local => { CheckList(local, text); });
        }

        //非首包的ab文件名返回true
        private bool checkSecondPackage(string name)
        {
            if (name.StartsWith("first-") || name.StartsWith("luacode") ||
                name.StartsWith(BundleManager.ManifestBundle) || name.StartsWith(BundleManager.AssetsMapBundle))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Compares the parsed local and remote lists, deletes local bundles whose hash is gone,
        /// and queues the bundles that need downloading. The remote list must parse before the
        /// local one is checked, and each failure is reported as StatusError.
        /// </summary>
        private void CheckList(string localListStr, string text)
        {
            VersionResInfo localInfo = new VersionResInfo();
            localInfo.Parse(localListStr);

            VersionResInfo remoteInfo = new VersionResInfo();
            remoteInfo.Parse(text);
            if (!remoteInfo.success)
            {//检查远程资源列表一定成功才继续下一步
                _OnError((int)ErrCode.StatusError, "file list error: " + _config.fileListUrl);
                return;
            }
            if (!localInfo.success)
            {
                _OnError((int)ErrCode.StatusError, "local file list error");
                return;
            }
            string[] localSections = localInfo.appVersion.Split('.');
            string[] remoteSections = remoteInfo.appVersion.Split('.');
            if (localSections.Length == 3 && remoteSections.Length == 3)
            {
                // A first- or second-section mismatch between the lists only logs and returns; no
                // callback fires.
                if ((!localSections[0].Equals(remoteSections[0])) || (!localSections[1].Equals(remoteSections[1])))
                {
                    Debug.LogError("bundle version err. " + localInfo.appVersion + " " + remoteInfo.appVersion);
                    return;
                }

                if (!localSections[2].Equals(remoteSections[2]))
                {
                    //考虑有2次包的情况.首次先检测是否有2次包的ab包.如果没有.则不下载2次包.
                    bool hadSencond = true;
                    for (int i = 0; i < localInfo.list.Count; i++)
                    {//检查有没有2次包？
                        if (CheckNeedDownload(localInfo.list[i]))//本地没有的资源
                        {//不存在2次包
                            hadSencond = false;
                            break;
                        }
                    }
                    // Matching is by hash alone, with no path involved. A local node whose hash
                    // appears nowhere in the remote list has its hash-named file removed from
                    // persistentDataPath.
                    localInfo.list.ForEach(localNode =>
                    {
                        bool isFind = false;
                        foreach (FileNode remoteNode in remoteInfo.list)
                        {
                            if (remoteNode.hash.Equals(localNode.hash))
                            {
                                isFind = true;
                                break;
                            }
                        }
                        if (!isFind)
                        {///本次新ab中没有次文件.则删除历史文件.
                            DeleteABFile(localNode);
                        }
                    });

                    _toDownBundles.Clear();
                    // Only queued nodes add to sumUpdateBytes. That total drives both the size
                    // prompt and the progress percentage.
                    remoteInfo.list.ForEach(node =>
                    {
                        if (!hadSencond)
                        {//不要2次包的有关文件了
                            if (checkSecondPackage(node.filePath))
                            {
                                return;
                            }
                        }

                        if (CheckNeedDownload(node))
                        {
                            _toDownBundles.Add(node);
                            sumUpdateBytes += node.length;
                        }
                    });

                    _toDownABIndex = 0;
                    _toDownTotalNum = _toDownBundles.Count;
                    Debug.Log(string.Format("OnFileListDone> _toDownTotalNum = {0}", _toDownTotalNum));

                    if (_toDownTotalNum > 0)
                    {
                        // On a LAN connection the download starts at once. Otherwise the user sees
                        // the size in MB; for example, 5242880 bytes shows as "5.00M". Declining
                        // quits the application.
                        NetworkReachability internetReachability = Application.internetReachability;
                        if (internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork /*wifi*/)
                        { // current is wifi
                            this.CheckCurrentBundle();
                        }
                        else
                        {
                            var msg = string.Format("是否确定下载更新({0:f2}M)？", sumUpdateBytes * 1f / (1024 * 1024));
                            AlertDialog.ShowCommonQuestion(msg, yes =>
                            {
                                if (yes)
                                {
                                    CheckCurrentBundle();
                                }
                                else
                                {
                                    Application.Quit();
                                }
                            });
                        }
                    }
                    else
                    {//无需更新.以上会加载一次2次包的文件列表.所以判断为是否下载
                        // With nothing to download, OnAllUpdateFinish still runs so the remote
                        // list is saved as the new local list.
                        OnAllUpdateFinish();
                    }

                }
                else
                {
                    if (UpdateComplete != null)
                        UpdateComplete.Invoke();
                }
            }
            else
            {
                Debug.LogError("bundle version err. " + localInfo.appVersion + " " + remoteInfo.appVersion);
            }
        }

        /// <summary>
        /// Drives the queue. Each successful download removes the head and calls back here, so
        /// bundles never download in parallel.
        /// </summary>
        private void CheckCurrentBundle()
        {
            if (_toDownBundles.Count() > 0)
            {
                this.StartUpdate();
            }
            else
            {
                this.OnAllUpdateFinish();
            }
        }

        /// <summary>
        /// The initial values are replaced by 0 when a flow starts. sumLoadedBytes grows inside
        /// Download across all requests of one flow.
        /// </summary>
        public int sumUpdateBytes = 1;
        public int sumLoadedBytes = 1;

        /// <summary>开始更新</summary>
        private void StartUpdate()
        {
            Debug.Log("StartUpdate");
            // Progress is reported with the index before it is incremented, so Download sees it
            // 1-based; with three bundles the first is reported as 0/3 and then downloaded as 1/3.
            FileNode item = _toDownBundles[0];
            if (OnProgress != null)
            {
                OnProgress(1, _toDownABIndex, _toDownTotalNum);
            }
            _toDownABIndex += 1;

            var abPathName = this.GetNodePathName(item);
            // On failure OnError is called and the failed node stays at the head of the queue, so
            // the loop stops there.
            StartCoroutine(this.Download(_config.GetBundlepath(abPathName), abPathName, _toDownABIndex,
                _toDownTotalNum, OnProgress, str =>
                {
                    _toDownBundles.RemoveAt(0);
                    this.CheckCurrentBundle();
                }, OnError));
        }

        /// <summary>所有文件更新完毕</summary>
        private void OnAllUpdateFinish()
        {
            Debug.Log(string.Format("OnAllUpdateFinish> [{0}/{1}]", _toDownABIndex, _toDownTotalNum));
            // Because the list is written last, an interrupted update leaves the old list on disk
            // and the next start compares again.
            File.WriteAllText(GetFileListPath(), _loadFileList);
            if (UpdateComplete != null)
            {
                UpdateComplete();
            }
        }

        private string GetFileListPath()
        {
            // The persisted list uses the same file name as the packaged copy read by
            // LoadLocalList.
            return StringUtil.Concat(_config.persistentDataPath, "ab_file_list.ftxt");
        }

        /// <summary>获取本地版本号</summary>
        public string GetLocalVersion()
        {
            // The version comes from App. DeleteOldAB is handed over as a callback, and when
            // invoked it wipes all downloaded data.
            return App.Get().GetLocalVersion(DeleteOldAB);
        }

        /// <summary>版本发生变化,删除AB文件</summary>
        private void DeleteOldAB()
        {
            // The recursive delete also removes the persisted list, so the next comparison falls
            // back to the StreamingAssets copy.
            Directory.Delete(_config.persistentDataPath, true);
            Directory.CreateDirectory(_config.persistentDataPath);
        }

        /// <summary>获取本地已有资源列表内容</summary>
        private void GetLocalListPathContent(System.Action<string> cb)
        {
            // The persisted list takes priority. The callback runs synchronously when that file
            // exists, and otherwise later from a coroutine.
            string listPath = GetFileListPath();
            if (File.Exists(listPath))
            {
                cb(File.ReadAllText(listPath));
                return;
            }
            StartCoroutine(this.LoadLocalList(cb));
        }

        /// <summary>加载StreamingAssets列表</summary>
        private IEnumerator LoadLocalList(System.Action<string> cb)
        {
            // Reading through WWW also covers platforms where StreamingAssets lies inside the app
            // archive and File cannot open it.
            string listPath = StringUtil.Concat(_config.streamingAssetsPath, "ab_file_list.ftxt");
            WWW www = new WWW(listPath);
            yield return www;
            cb(www.text);
        }

        /// <summary>获取下载保存路径</summary>
        private string GetReadySavePath(FileNode item)
        {
            return GetReadySavePath(GetNodePathName(item));
        }

        /// <summary>获取下载保存路径</summary>
        private string GetReadySavePath(string abPathName)
        {
            // abPathName is appended directly, so it lands inside persistentDataPath only when
            // that path ends with a separator. Missing subfolders, as in "ui/main_abc.bundle", are
            // created here.
            string subUrl = _config.persistentDataPath + abPathName;
            string folder = Path.GetDirectoryName(subUrl);
            if (folder != null && !Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }
            return subUrl;
        }

        /// <summary>删除AB文件</summary>
        private void DeleteABFile(FileNode item)
        {
            var path = GetNodeFullPath(item);
            if (File.Exists(path))
            {
                File.Delete(path);
            }
        }

        /// <summary>节点完整路径</summary>
        private string GetNodeFullPath(FileNode item)
        {
            return _config.persistentDataPath + GetNodePathName(item);
        }

        /// <summary>节点路径名</summary>
        private string GetNodePathName(FileNode item)
        {
            // filePath "ui/main" with hash "abc" gives "ui/main_abc.bundle". Putting the hash in
            // the name lets different versions of one asset sit side by side until DeleteABFile
            // removes the old one.
            return item.filePath + "_" + item.hash + ".bundle";
        }

        /// <summary>检测是否需要下载</summary>
        private bool CheckNeedDownload(FileNode item, bool deleteLocal = true)
        {
            // A persistent file whose length equals the listed length needs no download. A file of
            // the wrong length, for example 900 bytes against 1000 listed, is deleted, and the
            // node is downloaded unless StreamingAssets already holds that name.
            bool result = true;
            string subUrl = GetNodeFullPath(item);
            if (File.Exists(subUrl))
            {
                if (AssetUtil.FileLength(subUrl) == item.length)
                {
                    return false;
                }
                File.Delete(subUrl);
            }

            if (_config.IsFileExistInStreamingAssets(GetNodePathName(item)))
            {
                return false;
            }
            return result;
        }

        /// <summary>下载文件</summary>
        private IEnumerator Download(string url, string abPathName = null, int index = 0, int total = 0, ProgressDelegate onProgress = null, System.Action<string> onDone = null, System.Action<int, string> onError = null)
        {
            Debug.Log("Download file url == " + url);
            UnityWebRequest request = UnityWebRequest.Get(url);
            var ao = request.SendWebRequest();
            // Snapshot of the bytes already loaded by earlier requests. Every 0.1 s the counter
            // becomes snapshot plus this request's bytes; for example, 2000 earlier plus 500 now
            // gives 2500.
            int sumBytes = sumLoadedBytes;
            while (!ao.isDone)
            {
                yield return new WaitForSeconds(0.1f);
                sumLoadedBytes = sumBytes + (int)request.downloadedBytes;
                if (onProgress != null)
                    onProgress(1, index, total);
            }
            // Checks run in order: transport error, then a status other than 200, then success. On
            // success with abPathName the body is saved and the name is passed to onDone; without
            // it the body text is passed, which is how file lists are returned.
            if (request.isNetworkError || !string.IsNullOrEmpty(request.error))
            {
                if (onError != null)
                    onError((int)ErrCode.RequestError, url + "\n" + request.error);
            }
            else if (request.responseCode != 200)
            {
                if (onError != null)
                    onError((int)ErrCode.ResponseCodeError, url + "\nresponseCode:" + request.responseCode);
            }
            else if (!string.IsNullOrEmpty(abPathName))
            {
                var savePath = GetReadySavePath(abPathName);
                File.WriteAllBytes(savePath, request.downloadHandler.data);
                if (log) Debug.Log(string.Format("Download> success, path = {0}", savePath));
                if (onDone != null)
                    onDone(abPathName);
            }
            else
            {
                if (onDone != null)
                    onDone(request.downloadHandler.text);
            }
            request.Dispose();
        }

        /// <summary>
        /// Reports false when the config says no update or the local list does not parse. It
        /// reports true as soon as one local list entry is missing from disk and StreamingAssets.
        /// The list text is cached in tempLocalFile for OnSenconFileListDone.
        /// </summary>
        public void needSencodPackage(Action<bool> next)
        {
            if (!_config.IsUpdate)
            {
                next(false);
                return;
            }
            GetLocalListPathContent(local =>
            {
                tempLocalFile = local;
                VersionResInfo localInfo = new VersionResInfo();
                localInfo.Parse(local);
                if (!localInfo.success)
                {
                    next(false);
                    return;
                }
                for (int i = 0; i < localInfo.list.Count; i++)
                {//检查有没有2次包？
                    if (CheckNeedDownload(localInfo.list[i]))//本地没有的资源
                    {//存在2次包
                        next(true);
                        return;
                    }
                }
                next(false);
            });
        }

        //分包下载进度变化
        private void SecondProgressChange(int type, int index, int total)
        {
            Debug.Log(string.Format("SecondProgressChange > type = {0}, index = {1}, total = {2}", type, index, total));
            // Only type 1 updates the display. Dividing by sumUpdateBytes + 1 keeps the percent
            // below 1 and defined when the total is 0; for example, 5 MB loaded of 10 MB gives
            // about 0.5.
            if (type == 1)
            {
                float percent = sumLoadedBytes * 1f / (sumUpdateBytes + 1);
                Debug.Log(string.Format("percent = {0}, loaded = {1}, total = {2}", percent, sumLoadedBytes, sumUpdateBytes));
                // In a room the values go to the Lua callback; otherwise they go to the shared
                // loading panel.
                if (inRoom)
                {
                    if (luaProgress != null)
                    {
                        string num = string.Format("资源:{0:f2}MB/{1:f2}MB", sumLoadedBytes * 1f / (1024 * 1024), sumUpdateBytes * 1f / (1024 * 1024));
                        string per = string.Format("{0:f2}%", sumLoadedBytes * 100f / sumUpdateBytes);
                        luaProgress(percent, num, per);
                    }
                }
                else
                {
                    string msg = string.Format("分包资源下载中    {0:f2}MB/{1:f2}MB", sumLoadedBytes * 1f / (1024 * 1024), sumUpdateBytes * 1f / (1024 * 1024));
                    CommonLoadingPanel.Get().ShowMsg(msg);
                    CommonLoadingPanel.Get().SetProgress(percent);
                }
            }
        }

        //---------------------------------------------------------------
        private int _toDownABIndex;
#pragma warning disable 414
        private int _toDownTotalNum;
#pragma warning restore 414
        /// <summary>
        /// Text of the most recently fetched remote list, written to disk by OnAllUpdateFinish.
        /// </summary>
        private string _loadFileList;
        private AssetConfig _config;
        /// <summary>
        /// Public callbacks set by the caller before StartUpdate. StratSencodPackage overwrites all
        /// three.
        /// </summary>
        public ProgressDelegate OnProgress;
        public System.Action<int, string> OnError;  // 更新出错
        public System.Action UpdateComplete;        // 更新成功

        /// <summary>
        /// Sent as the first argument of OnError: 1 for a transport error, 2 for a status other
        /// than 200, 3 for a list that failed to parse.
        /// </summary>
        public enum ErrCode
        {
            RequestError = 1,
            ResponseCodeError = 2,
            StatusError = 3,
        }
        /// <summary>
        /// type 0 marks the start of a list fetch and type 1 marks bundle progress; index and total
        /// count bundles, not bytes.
        /// </summary>
        public delegate void ProgressDelegate(int type, int index, int total);

        public bool log = true;
        /// <summary>
        /// When set, a change in the third version section completes the update without fetching or
        /// checking any bundle.
        /// </summary>
        public bool ignoreAssetBundle = false;

        private static AssetsUpdater instance;

        /// <summary>
        /// DownloadSecond does nothing while this is false; checkSecond sets it to true before a
        /// second-package queue starts.
        /// </summary>
        public bool couldContinue = true;

        Thread downloadThread;

        //inRoom 意味着分包下载可以做全部的UI变化，不必担心遮挡，因为此时是满屏界面
        bool inRoom = false;
        System.Action<float, string, string> luaProgress;
        System.Action<string> luaError;
        string tempLocalFile = null;
        /// <summary>
        /// Rewires the shared callbacks for the second-package flow. OnProgress is cleared so
        /// DownloadSecond installs SecondProgressChange. Errors reach errorAction as the message
        /// only, and completion calls downloadOver. A failed list fetch goes through _OnError,
        /// which logs and then calls the new OnError.
        /// </summary>
        public void StratSencodPackage(bool inRoom, Action downloadOver, System.Action<float, string, string> progressChange, System.Action<string> errorAction)
        {
            OnProgress = null;
            sumUpdateBytes = 0;
            sumLoadedBytes = 0;
            UpdateComplete = downloadOver;
            luaProgress = progressChange;
            luaError = errorAction;
            OnError = (code, error) => { if (luaError != null) luaError(error); };
            this.inRoom = inRoom;
            StartCoroutine(Download(_config.fileListUrl, null, 0, 0, null, this.OnSenconFileListDone, this._OnError));
        }

        private void OnSenconFileListDone(string text)
        {
            Debug.Log("OnSenconFileListDone");
            _loadFileList = text;
            // Reuses the local list text cached by needSencodPackage, if that ran, instead of
            // reading it again.
            if (tempLocalFile != null)
            {
                checkSecond(tempLocalFile, text);
                return;
            }
            GetLocalListPathContent(local =>
            {
                checkSecond(local, text);
            });
        }

        /// <summary>
        /// Works like CheckList but without the second-package filter, so every missing remote
        /// bundle is queued. A list that fails to parse ends the flow with no callback.
        /// </summary>
        private void checkSecond(string local, string remote)
        {
            VersionResInfo localInfo = new VersionResInfo();
            localInfo.Parse(local);

            VersionResInfo remoteInfo = new VersionResInfo();
            remoteInfo.Parse(remote);
            if (!remoteInfo.success)
            {//检查远程资源列表一定成功才继续下一步
                return;
            }
            if (!localInfo.success)
            {
                return;
            }
            string[] localSections = localInfo.appVersion.Split('.');
            string[] remoteSections = remoteInfo.appVersion.Split('.');
            if (localSections[0].Equals(remoteSections[0]) && localSections[1].Equals(remoteSections[1]))
            {//第3位不一样 走热更流程
                localInfo.list.ForEach(localNode =>
                {
                    bool isFind = false;
                    foreach (FileNode remoteNode in remoteInfo.list)
                    {
                        if (remoteNode.hash.Equals(localNode.hash))
                        {
                            isFind = true;
                            break;
                        }
                    }
                    if (!isFind)
                    {///本次新ab中没有次文件.则删除历史文件.
                        DeleteABFile(localNode);
                    }
                });

                _toDownBundles.Clear();
                remoteInfo.list.ForEach(node =>
                {
                    if (CheckNeedDownload(node))
                    {
                        _toDownBundles.Add(node);
                        sumUpdateBytes += node.length;
                    }
                });

                _toDownABIndex = 0;
                _toDownTotalNum = _toDownBundles.Count;
                Debug.Log(string.Format("checkSecond > _toDownTotalNum = {0}", _toDownTotalNum));

                if (_toDownTotalNum > 0)
                {//有东西要下 开始下了  
                    // Stops every coroutine on this component, including any download still
                    // running, before the new queue takes over.
                    StopAllCoroutines();
                    couldContinue = true;
                    // Outside a room the decision goes to Lua through OpenDownloadFrame, and
                    // downloading starts only when DownloadSecond is called.
                    if (!inRoom)
                    {//在大厅及登录界面下的话
                        var msg = string.Format("下载更多资源({0:f2}M),解锁休闲模式高级渔场及海神殿等功能玩法！", sumUpdateBytes * 1f / (1024 * 1024));
                        MB_Singleton<GlobalCSharpCallLua>.Get().OpenDownloadFrame(msg);
                    }
                    else
                    {//在游戏房间里
                        DownloadSecond();
                    }
                }
                else
                {//无需更新.以上会加载一次2次包的文件列表.所以判断为是否下载
                    OnAllUpdateFinish();
                }

            }
            else
            {
                Debug.LogError("checkSecond version err. " + localInfo.appVersion + " " + remoteInfo.appVersion);
                AlertDialog.ShowConfirm("版本错误", () =>
                {
                    Application.Quit();
                });
            }
        }

        /// <summary>
        /// Same one-at-a-time loop as CheckCurrentBundle, driven by its own success callback. The
        /// first call installs SecondProgressChange and, outside a room, resets the loading panel.
        /// An empty queue ends in OnAllUpdateFinish, which saves the list and calls downloadOver.
        /// </summary>
        public void DownloadSecond()
        {
            if (!couldContinue)
            {
                return;
            }
            if (_toDownBundles.Count() > 0)
            {
                if (OnProgress == null)
                {
                    if (!inRoom)
                        CommonLoadingPanel.Get().ResetProssValue();
                    OnProgress = SecondProgressChange;
                }
                FileNode item = _toDownBundles[0];
                OnProgress(1, _toDownABIndex, _toDownTotalNum);
                _toDownABIndex += 1;

                var abPathName = this.GetNodePathName(item);
                StartCoroutine(this.Download(_config.GetBundlepath(abPathName), abPathName, _toDownABIndex,
                    _toDownTotalNum, OnProgress, str =>
                    {
                        _toDownBundles.RemoveAt(0);
                        DownloadSecond();
                    }, OnError));
            }
            else
            {
                OnAllUpdateFinish();
            }
        }
    }

    /// <summary>
    /// Parsed form of a version or file list. The first line is "appVersion#abVersion#abLen#time",
    /// and each later line is "path|hash|length", such as "ui/main|abc|1024". Parse appends to list
    /// without clearing it, so each parse uses a new instance.
    /// </summary>
    internal class VersionResInfo
    {
        public string appVersion;
        public string abVersion;
        public long time;
        public int abLen;
        public string status;
        public readonly List<FileNode> list = new List<FileNode>();
        public bool success;

        public VersionResInfo()
        {
            appVersion = string.Empty;
            abVersion = string.Empty;
            status = string.Empty;
            abLen = 0;
            time = 0;
            success = false;
        }

        //version.txt[local、server] : 记录热更新md5、app、大版本信息
        //exp : info.appVersion + "#" + info.abVersion + "#" + info.abLen + "#" + info.time;
        //ab_file_list.ftxt[local、server]: 检测热更文件是否有新的更新信息
        public bool Parse(string text)
        {
            success = false;
            var list = text.Split('\n');
            string[] sections = null;
            var line = 0;
            // Split always returns at least one element, so the header line is always read; fewer
            // than four '#' fields fails the parse.
            if (list.Length > line)
            {
                sections = list[0].Split('#');
            }
            if (list.Length < line + 1 || sections == null || sections.Length < 4)
            {
                return false;
            }
            appVersion = sections[0];
            abVersion = sections[1];
            // Unparseable abLen or time values are left at 0 instead of failing the parse.
            int.TryParse(sections[2], out abLen);
            long.TryParse(sections[3], out time);

            for (var i = 1; i < list.Length; i++)
            {
                string line1 = list[i];
                if (string.IsNullOrEmpty(line1))
                {
                    continue;
                }

                sections = line1.Split('|');
                int tlen = 0;
                if (sections.Length < 3)
                {
                    continue;
                }
                // Lines with fewer than three fields or a non-integer length are skipped silently,
                // as are blank lines.
                if (!int.TryParse(sections[2], out tlen))
                {
                    continue;
                }

                // The check uses the same name GetNodePathName later builds, so a rejected entry
                // such as "../x|h|1" is never downloaded or deleted.
                if (!IsRelativeName(sections[0] + "_" + sections[1] + ".bundle"))
                {
                    continue;
                }

                FileNode n = new FileNode();
                n.filePath = sections[0];
                n.hash = sections[1];
                n.length = tlen;
                this.list.Add(n);
            }
            success = true;
            return success;
        }

        //资源名只能指向persistentDataPath之下,不允许包含".."目录段
        private static bool IsRelativeName(string name)
        {
            // Both slash kinds are split, so "a\..\b" is caught as well as "a/../b".
            foreach (var part in name.Split('/', '\\'))
            {
                if (part == "..")
                {
                    return false;
                }
            }
            return true;
        }
    }
}
