// Stand-in for Unity's UnityEngine.SceneManagement (SceneManager, Scene, LoadSceneMode) and
// UnityEngine.AsyncOperation: a load waits for the end of the frame; then the old scene's objects go (but
// those kept with DontDestroyOnLoad) and the host's Engine.SceneBuilder builds the named scene.
using UnityEngine;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
        public bool IsValid() => !string.IsNullOrEmpty(name);
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => LoadSceneAsync(sceneName);
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            Engine.pendingScene = sceneName;
            return Engine.pendingSceneOp = new AsyncOperation();
        }

        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
    }
}

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; private set; }
        public float progress => isDone ? 1f : 0f;
        public bool allowSceneActivation { get; set; } = true;
        internal void Finish() => isDone = true;
    }
}
