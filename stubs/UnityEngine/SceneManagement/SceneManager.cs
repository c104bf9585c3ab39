// Stand-in for UnityEngine.SceneManagement: no scene files exist and nothing loads another scene, so there is one
// scene ("Main"); its sceneLoaded is raised once, as Unity does for the first scene.
using System;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public struct Scene
    {
        readonly string _name;
        internal Scene(string name) { _name = name; }
        public string name => _name;
    }

    public static class SceneManager
    {
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityAction<Scene> sceneUnloaded;
        public static event UnityAction<Scene, Scene> activeSceneChanged;

        // Unity raises sceneLoaded for the first scene after its objects' Awake, before Start.
        static bool firstSceneRaised;
        internal static void RaiseFirstSceneLoaded()
        {
            if (firstSceneRaised) return;
            firstSceneRaised = true;
            sceneLoaded?.Invoke(new Scene("Main"), LoadSceneMode.Single);
        }

        internal static void ResetState()
        {
            sceneLoaded = null;
            sceneUnloaded = null;
            activeSceneChanged = null;
            firstSceneRaised = false;
        }
    }
}
