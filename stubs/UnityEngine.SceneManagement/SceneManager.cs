// Stand-in for Unity's UnityEngine.SceneManagement (SceneManager, Scene) and
// UnityEngine.AsyncOperation: a load waits for the end of the frame; then the old scene's objects go (but
// those kept with DontDestroyOnLoad) and the host's Engine.SceneBuilder builds the named scene.
using UnityEngine;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => LoadSceneAsync(sceneName);
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            Engine.pendingScene = sceneName;
            return new AsyncOperation();
        }

        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
    }
}

namespace UnityEngine
{
    // What LoadSceneAsync gives back; the scripts don't wait on it.
    public class AsyncOperation : YieldInstruction
    {
    }
}
