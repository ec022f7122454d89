// Stand-in for Unity's scene loading: scenes are names in a build list that the host sets, and
// the host builds each one in sceneLoaded. A load happens at the end of a frame.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AsyncOperation
    {
        internal readonly int Index;

        internal AsyncOperation(int index)
        {
            Index = index;
        }

        public bool allowSceneActivation { get; set; }
        public bool isDone { get; internal set; }

        /// <summary>
        /// Stops at 0.9 until the scene is activated.
        /// </summary>
        public float progress => isDone ? 1f : 0.9f;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>
        /// Scene names by build index, filled by the host.
        /// </summary>
        public static readonly List<string> ScenesInBuild = new List<string>();

        public static event Action<Scene> sceneLoaded;

        private static Scene _activeScene = new Scene { buildIndex = -1 };
        private static readonly List<AsyncOperation> Pending = new List<AsyncOperation>();

        public static Scene GetActiveScene() => _activeScene;

        public static void LoadScene(string sceneName) =>
            Pending.Add(new AsyncOperation(ScenesInBuild.IndexOf(sceneName)) { allowSceneActivation = true });

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            Pending.Add(new AsyncOperation(sceneBuildIndex));
            return Pending[^1];
        }

        /// <summary>
        /// Loads, in the order asked, every scene whose activation is allowed; the others wait.
        /// </summary>
        internal static void LoadPending()
        {
            foreach (var operation in Pending.Where(o => o.allowSceneActivation).ToArray())
            {
                Pending.Remove(operation);
                Engine.Unload();
                _activeScene = new Scene { name = ScenesInBuild[operation.Index], buildIndex = operation.Index };
                operation.isDone = true;
                sceneLoaded?.Invoke(_activeScene);
            }
        }
    }
}
