// Stand-in for UnityEngine.SceneManagement: scenes are named sets of root objects; no scene files exist, so a
// loaded scene starts empty. Loading (Single) destroys the objects of the other scenes except DontDestroyOnLoad ones.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public struct Scene : IEquatable<Scene>
    {
        readonly int _handle;
        internal Scene(int handle) { _handle = handle; }
        public int handle => _handle;
        public string name => SceneManager.Info(_handle)?.name;
        public int buildIndex => SceneManager.Info(_handle)?.buildIndex ?? -1;
        public bool isLoaded => SceneManager.Info(_handle)?.loaded ?? false;
        public int rootCount => GetRootGameObjects().Length;
        public bool IsValid() => SceneManager.Info(_handle) != null;
        public GameObject[] GetRootGameObjects() { int h = _handle; return EngineLoop.objects.Where(g => !g.destroyed && g.transform.parent == null && g.scene.handle == h).ToArray(); }
        public static bool operator ==(Scene a, Scene b) => a._handle == b._handle;
        public static bool operator !=(Scene a, Scene b) => a._handle != b._handle;
        public bool Equals(Scene o) => _handle == o._handle;
        public override bool Equals(object o) => o is Scene s && Equals(s);
        public override int GetHashCode() => _handle;
    }

    public static class SceneManager
    {
        internal class SceneInfo { public string name; public int buildIndex; public bool loaded; }
        internal const int DontDestroyHandle = -1;
        static readonly Dictionary<int, SceneInfo> scenes = new Dictionary<int, SceneInfo>();
        static int nextHandle;
        internal static int activeHandle;

        // Scene names by build index; the host may fill it (index 0 is the first scene).
        public static readonly List<string> buildScenes = new List<string> { "Main" };

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityAction<Scene> sceneUnloaded;
        public static event UnityAction<Scene, Scene> activeSceneChanged;

        static SceneManager() { ResetState(); }

        internal static SceneInfo Info(int handle)
        {
            if (handle == DontDestroyHandle) return new SceneInfo { name = "DontDestroyOnLoad", buildIndex = -1, loaded = true };
            return scenes.TryGetValue(handle, out SceneInfo i) ? i : null;
        }

        public static int sceneCount => scenes.Values.Count(s => s.loaded);
        public static Scene GetActiveScene() => new Scene(activeHandle);
        public static bool SetActiveScene(Scene scene)
        {
            if (!scene.isLoaded) return false;
            Scene old = GetActiveScene();
            activeHandle = scene.handle;
            if (old != scene) activeSceneChanged?.Invoke(old, scene);
            return true;
        }
        public static Scene GetSceneByName(string name) => new Scene(scenes.FirstOrDefault(s => s.Value.loaded && s.Value.name == name).Key);

        // Like Unity, the load happens at the start of the next frame.
        public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
        public static void LoadScene(int sceneBuildIndex) { LoadScene(sceneBuildIndex, LoadSceneMode.Single); }
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) { LoadScene(NameOf(sceneBuildIndex), mode); }
        public static void LoadScene(string sceneName, LoadSceneMode mode) { LoadSceneAsync(sceneName, mode); }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single) => LoadSceneAsync(NameOf(sceneBuildIndex), mode);
        public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(sceneName, LoadSceneMode.Single);
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            bool done = false;
            var op = new AsyncOperation { doneCheck = () => done };
            EngineLoop.Track(op);
            EngineLoop.pendingSceneLoad += () => { Load(sceneName, mode); done = true; };
            return op;
        }
        public static AsyncOperation UnloadSceneAsync(string sceneName) => UnloadSceneAsync(GetSceneByName(sceneName));
        public static AsyncOperation UnloadSceneAsync(Scene scene)
        {
            if (!scene.isLoaded) return null;
            bool done = false;
            var op = new AsyncOperation { doneCheck = () => done };
            EngineLoop.Track(op);
            EngineLoop.pendingSceneLoad += () => { Unload(scene.handle); done = true; };
            return op;
        }

        static string NameOf(int index) => index >= 0 && index < buildScenes.Count ? buildScenes[index] : throw new ArgumentException("Scene index " + index + " is not in the build settings");

        static void Load(string name, LoadSceneMode mode)
        {
            int idx = buildScenes.IndexOf(name);
            if (idx < 0) idx = buildScenes.FindIndex(n => n.EndsWith("/" + name));
            Scene old = GetActiveScene();
            if (mode == LoadSceneMode.Single)
                foreach (int h in scenes.Where(s => s.Value.loaded).Select(s => s.Key).ToArray()) Unload(h);
            int handle = ++nextHandle;
            scenes[handle] = new SceneInfo { name = name, buildIndex = idx, loaded = true };
            var scene = new Scene(handle);
            if (mode == LoadSceneMode.Single)
            {
                activeHandle = handle;
                Time.levelLoadTime = Time.timeField;
            }
            sceneLoaded?.Invoke(scene, mode);
            if (mode == LoadSceneMode.Single) activeSceneChanged?.Invoke(old, scene);
        }

        // Unity raises sceneLoaded for the first scene after its objects' Awake, before Start.
        static bool firstSceneRaised;
        internal static void RaiseFirstSceneLoaded()
        {
            if (firstSceneRaised) return;
            firstSceneRaised = true;
            if (scenes[1].loaded) sceneLoaded?.Invoke(new Scene(1), LoadSceneMode.Single);
        }

        static void Unload(int handle)
        {
            foreach (GameObject g in new Scene(handle).GetRootGameObjects()) g.DestroyNow();
            scenes[handle].loaded = false;
            sceneUnloaded?.Invoke(new Scene(handle));
        }

        internal static void ResetState()
        {
            scenes.Clear();
            sceneLoaded = null;
            sceneUnloaded = null;
            activeSceneChanged = null;
            nextHandle = 1;
            firstSceneRaised = false;
            activeHandle = 1;
            scenes[1] = new SceneInfo { name = buildScenes.Count > 0 ? buildScenes[0] : "Main", buildIndex = 0, loaded = true };
        }
    }
}
