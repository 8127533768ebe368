// Stand-in for the Unity engine's UnityEngine.SceneManagement: the one scene the player runs.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name => "Main";
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => default;
    }
}
