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
    using System.Linq;

    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene();

        // The running scene's objects go, with OnDestroy sent to their started scripts, and the
        // scene is built again; statics, PlayerPrefs and Time stay.
        public static void LoadScene(int sceneBuildIndex)
        {
            foreach (var behaviour in Engine.Behaviours().Where(b => b.started))
                Engine.Send(behaviour, "OnDestroy");
            Engine.objects.Clear();
            Physics.Clear();
            Engine.buildScene();
        }
    }
}

// ButtonFunc imports these and uses nothing in them.
namespace UnityEngine.Sprites { }
namespace UnityEngine.Audio { }
