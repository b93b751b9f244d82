// Stand-in for the Unity engine (not Unity's code): scenes load at the end of the frame through their registered builders.
using System;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static void LoadScene(string sceneName) { Engine.RequestScene(sceneName); }
        public static void LoadScene(int sceneBuildIndex) { Engine.RequestScene(Engine.SceneName(sceneBuildIndex)); }
        public static Scene GetActiveScene() { return new Scene { name = Engine.ActiveScene, buildIndex = Engine.ActiveSceneIndex }; }
        internal static void RaiseLoaded(string name) { sceneLoaded?.Invoke(GetActiveScene(), LoadSceneMode.Single); }
    }
}
