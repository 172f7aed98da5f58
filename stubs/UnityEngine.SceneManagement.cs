// Stand-in for the Unity engine core: UnityEngine.SceneManagement. Scenes are names in a build list the host sets
// (SetBuildList, stand-in only); a load activates at the end of the frame it was requested in (Unity: the next
// frame), destroying every root object not marked DontDestroyOnLoad, then raises sceneLoaded.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        internal Scene(string name, int buildIndex) { this.name = name; this.buildIndex = buildIndex; }
        public string name { get; }
        public int buildIndex { get; }
    }

    public class SceneManager
    {
        static string[] buildList = new string[0];
        static Scene? active;
        static readonly List<AsyncOperation> queue = new List<AsyncOperation>();

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static void SetBuildList(params string[] names) => buildList = names;

        // Before any load, the first scene of the build list is the one open (as Unity starts).
        public static Scene GetActiveScene() =>
            active ?? (buildList.Length > 0 ? new Scene(buildList[0], 0) : new Scene("", -1));

        public static void LoadScene(string sceneName) => LoadSceneAsync(sceneName);
        public static void LoadScene(int sceneBuildIndex) => LoadSceneAsync(sceneBuildIndex);

        public static AsyncOperation LoadSceneAsync(string sceneName) =>
            Request(sceneName, Array.IndexOf(buildList, sceneName));

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            if (sceneBuildIndex < 0 || sceneBuildIndex >= buildList.Length)
            {
                Debug.LogError("Scene with build index " + sceneBuildIndex + " couldn't be loaded because it has not been added to the build settings.");
                return null;
            }
            return Request(buildList[sceneBuildIndex], sceneBuildIndex);
        }

        static AsyncOperation Request(string name, int index)
        {
            AsyncOperation op = new AsyncOperation { sceneName = name, sceneIndex = index };
            queue.Add(op);
            return op;
        }

        // End of frame: loads activate in request order; one held by allowSceneActivation = false holds the rest.
        internal static void ActivatePending()
        {
            while (queue.Count > 0 && queue[0].allowSceneActivation)
            {
                AsyncOperation op = queue[0];
                queue.RemoveAt(0);
                foreach (Transform root in Engine.roots.ToArray())
                    if (!root.gameObject.dontDestroy) Lifecycle.DestroyNow(root.gameObject);
                Scene scene = new Scene(op.sceneName, op.sceneIndex);
                active = scene;
                op.isDone = true;
                sceneLoaded?.Invoke(scene, LoadSceneMode.Single);
            }
        }

        internal static void Reset()
        {
            buildList = new string[0];
            active = null;
            queue.Clear();
            sceneLoaded = null;
        }
    }
}
