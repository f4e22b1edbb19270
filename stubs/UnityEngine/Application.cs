// Stand-in for Unity's UnityEngine.Application: the save folder (Engine.PersistentDataPath), the folder that
// holds Resources/ (dataPath, the project's Assets folder in the editor), the old scene
// loading calls, Quit (seen by the host through Engine.QuitRequested) and OpenURL (only written out).
using System.IO;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Application
    {
        public static string persistentDataPath
        {
            get
            {
                string path = Engine.PersistentDataPath;
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static string dataPath => Path.GetDirectoryName(Path.TrimEndingDirectorySeparator(Engine.ResourcesPath));

        public static void LoadLevel(string name) => SceneManager.LoadScene(name);
        public static void Quit() => Engine.QuitRequested = true;
        public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);
    }
}
