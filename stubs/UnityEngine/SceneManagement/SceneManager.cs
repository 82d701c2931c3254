// Engine stand-in: the scene API; loading goes the same way as Application.LoadLevel (the host's scene builders).

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal Scene(string name, int buildIndex) { this.name = name; this.buildIndex = buildIndex; }
        public string name { get; }
        public int buildIndex { get; }
        public bool isLoaded => buildIndex >= 0;
        public bool IsValid() => buildIndex >= 0;
    }

    public static class SceneManager
    {
        public static int sceneCount => 1;
        public static Scene GetActiveScene() => new Scene(Application.loadedLevelName, Application.loadedLevel);

        /// <summary>Loads at the end of the current frame, as Application.LoadLevel.</summary>
        public static void LoadScene(string sceneName) => Application.LoadLevel(sceneName);

        /// <summary>The index is the order in which the host registered its scenes.</summary>
        public static void LoadScene(int sceneBuildIndex) => Application.LoadLevel(SceneName(sceneBuildIndex));

        public static AsyncOperation LoadSceneAsync(string sceneName) => Application.LoadLevelAsync(sceneName);
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => Application.LoadLevelAsync(SceneName(sceneBuildIndex));

        private static string SceneName(int index) => index >= 0 && index < Runtime.scenes.Count ? Runtime.scenes[index].Key : "#" + index;
    }
}
