// Stand-in for the Unity engine's UI and scenes, not the real UnityEngine: what src/ calls and the host needs.
namespace UnityEngine.UI
{
    public class Image : Component { public Sprite sprite; }

    public class Slider : Component
    {
        float v;
        public float value { get => v; set => v = Math.Clamp(value, 0, 1); }
    }
}

namespace UnityEngine.SceneManagement
{
    public record struct Scene(string name, int buildIndex);

    public static class SceneManager
    {
        // The build list of scene names, and what the host builds when a scene becomes active.
        public static string[] scenes = { };
        public static Action<Scene> sceneLoaded;
        internal static Scene active;

        public static Scene GetActiveScene() => active;
        public static Scene GetSceneByName(string name) => new(name, Array.IndexOf(scenes, name));
        public static void LoadScene(int sceneBuildIndex) => LoadScene(scenes[sceneBuildIndex]);

        public static void LoadScene(string name)
        {
            Engine.KillAll();
            active = GetSceneByName(name);
            sceneLoaded?.Invoke(active);
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            var op = new AsyncOperation(sceneBuildIndex);
            Engine.loads.Add(op);
            return op;
        }
    }
}
