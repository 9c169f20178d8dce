// Stand-in for Unity's UI, scene management, sprites and audio namespaces: only what src/ uses.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class InputField : MonoBehaviour
    {
        public string text = "";
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene();

        // The running scene's objects go and the scene is built again; statics, PlayerPrefs and
        // Time stay.
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.objects.Clear();
            Physics.Clear();
            Engine.buildScene();
        }
    }
}

// ButtonFunc imports these and uses nothing in them.
namespace UnityEngine.Sprites { }
namespace UnityEngine.Audio { }
