using System.IO;
using UnityEngine;

namespace NorvaBex.GameClient
{
    /// <summary>
    /// Where assets come from and where they go: the resource server's URLs for version checks,
    /// file list and bundles, and the local folders holding downloaded and shipped bundles.
    /// Server layout under the resource URL: &lt;platform&gt;/version.txt, app_url.txt,
    /// hot_version.txt, and &lt;platform&gt;/&lt;dataDir&gt;/ab_file_list.ftxt with the bundles beside it.
    /// </summary>
    public class AssetConfig
    {
        private UpdateType _updateType;
        private AssetSourceType _sourceType;
        private string _urlOrigin;
        private string _dataDir;

        public void SetAssetType(UpdateType updateType, AssetSourceType sourceType)
        {
            _updateType = updateType;
            _sourceType = sourceType;
        }

        /// <summary>
        /// urlOrigin is the resource server's URL (ending in '/'); dataDir names the bundle folder
        /// on the server and on the device. Only the main project (isMainProject) is set up here.
        /// </summary>
        public void SetPathParam(string urlOrigin, string dataDir, bool isMainProject)
        {
            _urlOrigin = urlOrigin;
            _dataDir = dataDir;
        }

        public bool IsUpdate
        {
            get { return _sourceType == AssetSourceType.UpdateAssetBundle; }
        }

        public bool IsEditorAssets
        {
            get { return _sourceType == AssetSourceType.EditorAssets; }
        }

        private string Platform
        {
            get { return _updateType.ToString().ToLowerInvariant(); }
        }

        private string LocalDir
        {
            get { return _dataDir + "/"; }
        }

        /// <summary>Downloaded bundles and their file list; ends with '/'.</summary>
        public string persistentDataPath
        {
            get { return Application.persistentDataPath + "/" + LocalDir; }
        }

        /// <summary>The shipped first package, as a URL WWW can read; ends with '/'.</summary>
        public string streamingAssetsPath
        {
            get
            {
                string path = Application.streamingAssetsPath + "/" + LocalDir;
                return path.Contains("://") ? path : "file://" + path;
            }
        }

        /// <summary>Latest app version ("major.minor.patch") for a client at localVer.</summary>
        public string GetVerPath(string localVer)
        {
            return _urlOrigin + Platform + "/version.txt?ver=" + localVer;
        }

        /// <summary>Download URL of the latest app, as text.</summary>
        public string GetAppUrl(string localVer)
        {
            return _urlOrigin + Platform + "/app_url.txt?ver=" + localVer;
        }

        /// <summary>Latest hot-update version ("major.minor.patch") for a client at localVer.</summary>
        public string GetHotVerPath(string localVer)
        {
            return _urlOrigin + Platform + "/hot_version.txt?ver=" + localVer;
        }

        public string fileListUrl
        {
            get { return _urlOrigin + Platform + "/" + _dataDir + "/ab_file_list.ftxt"; }
        }

        /// <summary>URL of a bundle named "&lt;path&gt;_&lt;hash&gt;.bundle".</summary>
        public string GetBundlepath(string name)
        {
            return _urlOrigin + Platform + "/" + _dataDir + "/" + name;
        }

        /// <summary>True when the shipped first package holds the named bundle.</summary>
        public bool IsFileExistInStreamingAssets(string name)
        {
            return File.Exists(Application.streamingAssetsPath + "/" + LocalDir + name);
        }
    }
}
