// Stand-in for Unity's scene manager. AddBuildScene is this stand-in's build settings: the player
// registers each scene as code that builds it. Loading one scene replaces the loaded ones, but
// what is kept on load; the new scene's Awake and OnEnable run once all of it exists.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    internal sealed class SceneData
    {
        internal int buildIndex;
        internal string name;
        internal bool loaded = true;
    }

    public struct Scene
    {
        internal readonly SceneData data;

        internal Scene(SceneData data)
        {
            this.data = data;
        }

        public int buildIndex => data?.buildIndex ?? -1;
        public string name => data?.name;
        public bool isLoaded => data != null && data.loaded;

        public GameObject[] GetRootGameObjects()
        {
            SceneData scene = data;
            return Engine.objects.Where(o => o.transform.parent == null && o.ownScene == scene).ToArray();
        }
    }

    public static class SceneManager
    {
        private static readonly Dictionary<int, (string name, Action build)> buildScenes = new Dictionary<int, (string, Action)>();
        private static readonly List<(int index, AsyncOperation operation)> loads = new List<(int, AsyncOperation)>();
        private static readonly List<SceneData> scenes = new List<SceneData>();
        internal static readonly SceneData kept = new SceneData { buildIndex = -1, name = "DontDestroyOnLoad" };
        internal static SceneData active;
        internal static bool building;

        public static void AddBuildScene(int buildIndex, string name, Action build) => buildScenes[buildIndex] = (name, build);

        public static Scene GetActiveScene() => new Scene(active);
        public static Scene GetSceneByBuildIndex(int buildIndex) => new Scene(scenes.FirstOrDefault(s => s.buildIndex == buildIndex));

        /// <summary>
        /// The old scenes go and the new one is built and awoken within this call, while Unity
        /// finishes a LoadScene only in the next frame.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            foreach (SceneData scene in scenes.ToArray())
            {
                Unload(scene);
            }
            active = new SceneData { buildIndex = sceneBuildIndex, name = buildScenes[sceneBuildIndex].name };
            scenes.Add(active);
            building = true;
            try
            {
                buildScenes[sceneBuildIndex].build();
            }
            finally
            {
                building = false;
            }
            foreach (Behaviour b in Engine.behaviours.ToArray())
            {
                Engine.Awaken(b);
            }
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            AsyncOperation operation = new AsyncOperation();
            loads.Add((sceneBuildIndex, operation));
            return operation;
        }

        /// <summary>
        /// Unloading is finished before this returns and the operation is already done, whereas
        /// Unity unloads over later frames.
        /// </summary>
        public static AsyncOperation UnloadSceneAsync(Scene scene)
        {
            Unload(scene.data);
            return new AsyncOperation { isDone = true };
        }

        /// <summary>Loads, at the start of a frame, what is allowed to activate.</summary>
        internal static void Process()
        {
            foreach ((int index, AsyncOperation operation) load in loads.ToArray())
            {
                if (load.operation.allowSceneActivation)
                {
                    loads.Remove(load);
                    LoadScene(load.index);
                    load.operation.isDone = true;
                }
            }
        }

        internal static void Reset()
        {
            buildScenes.Clear();
            loads.Clear();
            scenes.Clear();
            active = null;
        }

        private static void Unload(SceneData scene)
        {
            foreach (GameObject root in new Scene(scene).GetRootGameObjects())
            {
                Object.Destroy(root);
            }
            scene.loaded = false;
            scenes.Remove(scene);
        }
    }
}
