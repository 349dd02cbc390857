// Stand-in for the engine's (Unity's) scene management: only what the scripts' using lines need.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
    }
}
