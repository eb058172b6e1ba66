// Stand-in for the engine's scene loading: no scene content exists here, so loading a scene only
// destroys the objects not kept by DontDestroyOnLoad and remembers the scene's name.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static string activeName = string.Empty;

        internal static void Reset() { activeName = string.Empty; }

        public static void LoadScene(string sceneName)
        {
            Host.LoadScene();
            activeName = sceneName;
        }

        public static Scene GetActiveScene() { return new Scene { name = activeName }; }
    }
}
