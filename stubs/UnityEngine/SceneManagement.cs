// Stand-in for the Unity engine's UnityEngine.SceneManagement: the namespace the scripts import (nothing in it is called).
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
    }
}
