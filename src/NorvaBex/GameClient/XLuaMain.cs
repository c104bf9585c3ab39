/*
 * Hosts an xLua environment and forwards Unity lifecycle and scene events to functions defined by
 * a boot Lua module. Init builds the environment, chooses where Lua source is loaded from and
 * publishes the injected GameObjects as Lua globals. It then runs the boot module and fetches the
 * module's global functions as delegates. Start, the update registered with UpdateManager,
 * FixedUpdate, LateUpdate and the scene handlers call those delegates when present. Destroy drops
 * the delegates and the update handler before disposing the environment.
 */
using System;
using UnityEngine;
using XLua;
using LuaDLL = XLua.LuaDLL;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace NorvaBex.GameClient
{
    public class XLuaMain : MB_Singleton<XLuaMain>
    {
        [Serializable]
        public class Injection
        {
            public string name;
            public GameObject value;
        }

        /// <summary>
        /// Seconds between luaEnv.Tick calls, compared with Time.time in DoUpdate.
        /// </summary>
        internal const float GCInterval = 1;

        float lastGCTime = 0;

        public string luaBoot = "Main";
        public string luaAssetPath = "Assets/_Dev/Lua/";
        public string[] extraLuaAssetPaths = new string[0];
        public LuaEnv luaEnv;

        [SerializeField]
        Injection[] injections;

        public bool InitOnAwake = false;

        System.Action _luaMainStart;
        System.Action _luaUpdate;
        System.Action _luaFixedUpdate;
        System.Action _luaLateUpdate;
        System.Action _luaLoadAllAssets;
        UnityAction<Scene, LoadSceneMode> _luaSceneLoaded;
        UnityAction<Scene> _luaSceneUnloaded;
        UnityAction<Scene, Scene> _luaActiveSceneChanged;

        /// <summary>
        /// MainStart is called only if Init ran before Unity's Start; a later Init does not call
        /// it.
        /// </summary>
        void Start()
        {
            if (_luaMainStart != null)
                _luaMainStart();
        }

        public void SetLuaParam(string boot, string assetPath)
        {
            luaBoot = boot;
            luaAssetPath = assetPath;
        }

        public void Init(Context context)
        {
            Debug.Log("XLuaMain.Init");
            SetInstance(this, false);

            Singleton<UpdateManager>.Get().AddHandler(DoUpdate, this);

            luaEnv = new LuaEnv();
            luaEnv.AddBuildin("rapidjson", LuaDLL.Lua.LoadRapidJson);
            luaEnv.AddBuildin("lpeg", LuaDLL.Lua.LoadLpeg);
            luaEnv.AddBuildin("protobuf.c", LuaDLL.Lua.LoadProtobuf_c);

            // With no context or with editor assets, Lua files are looked up under luaAssetPath
            // and then each extra path, in the order these loaders are added. Otherwise a bundle
            // loader is used.
            if (context == null || context.Config.IsEditorAssets)
            {
                luaEnv.AddLoader(new LuaFileLoader(luaAssetPath).LoadFile);

                foreach (var luaPath in extraLuaAssetPaths)
                {
                    luaEnv.AddLoader(new LuaFileLoader(luaPath).LoadFile);
                }
            }
            else
            {
                luaEnv.AddLoader(new LuaBundleLoader("Assets/DevHere/Scripts/LuaOutPut", context).LoadFile);
            }

            // Injections are set before the boot module runs, so its top-level code can read them
            // as globals.
            if (injections != null)
            {
                foreach (var inj in injections)
                {
                    luaEnv.Global.Set(inj.name, inj.value);
                }
            }

            // The boot module loads through the loaders above; an error in it throws out of Init
            // before any delegate is fetched or scene event hooked.
            luaEnv.DoString("require '" + luaBoot + "'", "XLuaMain");

            // A global the boot module did not define leaves its delegate null; each caller checks
            // for that.
            luaEnv.Global.Get("MainStart", out _luaMainStart);
            luaEnv.Global.Get("Update", out _luaUpdate);
            luaEnv.Global.Get("FixedUpdate", out _luaFixedUpdate);
            luaEnv.Global.Get("LateUpdate", out _luaLateUpdate);
            luaEnv.Global.Get("LoadAllAssets", out _luaLoadAllAssets);

            luaEnv.Global.Get("OnSceneLoaded", out _luaSceneLoaded);
            luaEnv.Global.Get("OnSceneUnloaded", out _luaSceneUnloaded);
            luaEnv.Global.Get("OnActiveSceneChanged", out _luaActiveSceneChanged);

            SceneManager.sceneLoaded += OnSceneLoaded;
            SceneManager.sceneUnloaded += OnSceneUnloaded;
            SceneManager.activeSceneChanged += OnActiveSceneChanged;

            if (context != null) // 先热更才能AB化，因为AB载入也需要GameApp
            {
                // The parts are joined without a separator, so persistentDataPath must end with
                // one.
                var patchPath = context.Config.persistentDataPath + "lua_patch";
                if (System.IO.File.Exists(patchPath))
                {
                    Debugger.LogWarning("lua_patch enabled");
                    // Runs after the delegates were fetched, so a patch that reassigns one of
                    // those globals does not change what C# calls, including LoadAllAssets just
                    // after.
                    luaEnv.DoString(System.IO.File.ReadAllBytes(patchPath), "chunk");
                }
            }

            if (_luaLoadAllAssets != null) _luaLoadAllAssets();
        }

        void OnSceneLoaded(Scene scene, LoadSceneMode mode)
        {
            if (_luaSceneLoaded != null) _luaSceneLoaded(scene, mode);
        }

        void OnSceneUnloaded(Scene scene)
        {
            if (_luaSceneUnloaded != null) _luaSceneUnloaded(scene);
        }

        void OnActiveSceneChanged(Scene previousScene, Scene newScene)
        {
            if (_luaActiveSceneChanged != null) _luaActiveSceneChanged(previousScene, newScene);
        }

        /// <summary>
        /// Example: with lastGCTime 0, the first frame after Time.time passes 1 s ticks the
        /// environment and records that time, so the next tick comes more than a second later.
        /// </summary>
        void DoUpdate()
        {
            if (luaEnv == null) return;

            if (_luaUpdate != null)
                _luaUpdate();

            if (Time.time - lastGCTime > GCInterval)
            {
                luaEnv.Tick();
                lastGCTime = Time.time;
            }
        }

        void FixedUpdate()
        {
            if (luaEnv == null) return;

            if (_luaFixedUpdate != null)
                _luaFixedUpdate();
        }

        void LateUpdate()
        {
            if (luaEnv == null) return;

            if (_luaLateUpdate != null)
                _luaLateUpdate();
        }

        /// <summary>
        /// Drops every delegate into Lua before the environment is disposed.
        /// </summary>
        public void Destroy()
        {
            luaBoot = null;
            luaAssetPath = null;
            injections = null;
            _luaMainStart = null;
            _luaUpdate = null;
            _luaFixedUpdate = null;
            _luaLateUpdate = null;
            _luaLoadAllAssets = null;
            _luaSceneLoaded = null;
            _luaSceneUnloaded = null;
            _luaActiveSceneChanged = null;
            Singleton<UpdateManager>.Get().RemoveHandler(DoUpdate);

            if (luaEnv != null)
            {
                luaEnv.Dispose();
                luaEnv = null;
            }
        }
    }
}
