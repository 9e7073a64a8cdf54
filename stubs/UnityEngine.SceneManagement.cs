// Stand-in for Unity's scene manager (UnityEngine.SceneManagement), which no registry serves. No scene file is read:
// loading a scene destroys every object not kept by DontDestroyOnLoad, and the example builds the new scene's objects.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        static Scene active;
        static string loading;

        // As in Unity, the load finishes at the start of the next frame (Time.Frame).
        public static void LoadScene(string sceneName)
        {
            // Any name loads; Unity refuses scenes missing from the build.
            loading = sceneName;
        }

        public static Scene GetActiveScene()
        {
            return active;
        }

        internal static void FinishLoading()
        {
            if (loading == null) return;
            foreach (GameObject go in GameObject.loaded.ToArray())
            {
                if (!go.kept) Object.Destroy(go);
            }
            active.name = loading;
            loading = null;
        }
    }
}
