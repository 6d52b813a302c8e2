// Stand-in for Unity's scene manager and the Unity Ads service (an ad service is not rebuilt: it is
// ready once initialized, and Show only says that an advertisement played). Written from what the
// game's scripts call; not Unity's own code.
namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive,
    }

    public struct Scene
    {
        internal string sceneName;

        public bool isLoaded { get { return Engine.loadedScenes.Contains(sceneName); } }
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }

        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            Engine.LoadScene(sceneName, mode == LoadSceneMode.Additive);
        }

        public static Scene GetSceneByName(string name) { return new Scene { sceneName = name }; }
    }
}

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        static bool initialized;

        internal static void Clear() { initialized = false; }

        public static void Initialize(string gameId) { initialized = true; }

        public static bool IsReady() { return initialized; }

        public static void Show() { System.Console.WriteLine("An advertisement played."); }
    }
}
