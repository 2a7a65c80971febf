// Stand-in for the Unity engine: scene loading by build index.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        internal static int active;

        /// <summary>
        /// Destroys every object of the scene (they leave at the frame's end) and makes buildIndex the
        /// active scene.
        /// </summary>
        public static void LoadScene(int buildIndex)
        {
            Engine.doomed.AddRange(Engine.scene);
            active = buildIndex;
        }

        public static Scene GetActiveScene() => new Scene { buildIndex = active };
    }
}
