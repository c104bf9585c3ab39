using System.Reflection;
using NorvaBex.GameClient;
using NorvaBex.GameClient.Network;
using UnityEngine;
using UnityEngine.UI;

namespace NorvaBex.Player
{
    /// <summary>
    /// Builds the start scene as blank objects: only the objects, child paths and components the
    /// start-up code finds or gets, with their serialized fields set the way the scene sets them.
    /// Each object gets its components while inactive and is then activated, so Awake sees the
    /// fields set, as after Unity's scene load.
    /// </summary>
    public static class StartSceneSetup
    {
        public static GameObject Build(PublishEnv env, AssetSourceType source)
        {
            // RootObject: App, StartScene and XLuaMain (AssetsUpdater is added by StartScene).
            GameObject root = NewObject("RootObject");
            App app = root.AddComponent<App>();
            SetField(app, "_publisgEnv", env);
            SetField(app, "_gameAssetSource", source);
            StartScene start = root.AddComponent<StartScene>();
            start.reporter = NewChild(root, "Reporter");
            root.AddComponent<XLuaMain>();

            GameObject net = NewObject("NetManager");
            net.AddComponent<NetManager>();

            GameObject bridge = NewObject("GlobalCSharpCallLua");
            bridge.AddComponent<GlobalCSharpCallLua>();

            GameObject switches = NewObject("SwitchCraftMgr");
            switches.AddComponent<SwitchCraftMgr>();

            GameObject autoLock = NewObject("UnityAutoLockUtil");
            autoLock.AddComponent<UnityAutoLockUtil>();

            // Canvas with the blurred game view: its UI camera carries the blur.
            GameObject gsRoot = NewObject("CanvasGSRoot");
            CanvasGSRoot gs = gsRoot.AddComponent<CanvasGSRoot>();
            GameObject gsCamera = NewChild(gsRoot, "UICamera");
            gs.UICamera = gsCamera.AddComponent<Camera>();
            gs.gaussianBlur = gsCamera.AddComponent<GaussianBlur>();

            // Top canvas: the raw image showing the game view and the alert dialog.
            GameObject topRoot = NewObject("CanvasTopRoot");
            CanvasTopRoot top = topRoot.AddComponent<CanvasTopRoot>();
            top.UICamera = NewChild(topRoot, "UICamera").AddComponent<Camera>();
            top.m_RawImage = NewChild(topRoot, "RawImage").AddComponent<RawImage>();
            GameObject topUi = NewChild(topRoot, "TopUIRoot");
            top.TopUIRoot = topUi.AddComponent<CanvasNode>();
            GameObject bg = NewChild(NewChild(NewChild(topUi, "AlertRoot"), "AlertDialog"), "Bg");
            NewChild(bg, "InfoText").AddComponent<Text>();
            foreach (string button in new[] { "btnSure", "btnCancel", "btnComfirm" })
            {
                GameObject btn = NewChild(bg, button);
                btn.AddComponent<Button>();
                NewChild(btn, "Text").AddComponent<Text>();
            }

            // Loading panel: message text, progress slider and splash.
            GameObject loadingObj = NewObject("CommonLoadingPanel");
            CommonLoadingPanel loading = loadingObj.AddComponent<CommonLoadingPanel>();
            SetField(loading, "_textContent", NewChild(loadingObj, "Text").AddComponent<Text>());
            SetField(loading, "_slider", NewChild(loadingObj, "Slider").AddComponent<Slider>());
            loading.splash = NewChild(loadingObj, "Splash");

            GameObject resolution = NewObject("ResolutionMgr");
            SetField(resolution.AddComponent<ResolutionMgr>(), "m_RenderTexture", new RenderTexture(1280, 720, 24));

            // Customer-service panel (hides itself), login panel and busy circle for the login step.
            GameObject contact = NewObject("ContactCustomerPanel");
            GameObject contactBg = NewChild(contact, "BG");
            NewChild(NewChild(contactBg, "Content"), "Text").AddComponent<Text>();
            NewChild(contactBg, "Closebutton").AddComponent<Button>();
            contact.AddComponent<ContactCustomerPanel>();

            GameObject land = NewObject("LandPanel");
            land.AddComponent<LandPanel>();
            GameObject circle = NewObject("PanelProgressCircle");
            circle.AddComponent<PanelProgressCircle>();

            foreach (GameObject go in new[] { root, net, bridge, switches, autoLock, gsRoot, topRoot, loadingObj, resolution, contact, land, circle })
            {
                go.SetActive(true);
            }
            return root;
        }

        /// <summary>A root object, inactive until the scene is built.</summary>
        private static GameObject NewObject(string name)
        {
            var go = new GameObject(name, typeof(RectTransform));
            go.SetActive(false);
            return go;
        }

        private static GameObject NewChild(GameObject parent, string name)
        {
            var go = new GameObject(name, typeof(RectTransform));
            go.transform.SetParent(parent.transform, false);
            return go;
        }

        /// <summary>Sets a serialized field the way the scene file would, private ones included.</summary>
        private static void SetField(object target, string name, object value)
        {
            target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .SetValue(target, value);
        }
    }
}
