// A plain stand-in for Unity's UI and scene modules, not Unity's code.
namespace UnityEngine.UI
{
    public class Image : Component
    {
        public float fillAmount = 1;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static int loadedScene = -1; // the index last asked for; the scene empties at the frame's end

        public static void LoadScene(int sceneBuildIndex) => loadedScene = sceneBuildIndex;
    }
}
