// Stand-in for UnityEngine.SceneManagement.SceneManager: LoadScene destroys what is not kept by
// DontDestroyOnLoad, then runs the builder the host registered in Engine.Scenes for that name.
namespace UnityEngine.SceneManagement {
    public static class SceneManager {
        public static void LoadScene(string sceneName) => Engine.LoadScene(sceneName);
    }
}
