// Stand-in for UnityEngine.SceneManagement: scenes are built by builders the host registers by name.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1
    }

    internal sealed class SceneData
    {
        internal readonly string m_Name;
        internal readonly List<GameObject> m_Roots = new List<GameObject>();
        internal bool m_Loaded;

        internal SceneData(string name)
        {
            m_Name = name;
        }
    }

    public struct Scene
    {
        internal readonly SceneData m_Data;

        internal Scene(SceneData data) { m_Data = data; }

        internal string name { get { return m_Data?.m_Name; } }

        public bool isLoaded { get { return m_Data != null && m_Data.m_Loaded; } }

        public GameObject[] GetRootGameObjects()
        {
            // A default Scene gives an empty array here, unlike Unity, which throws an
            // ArgumentException for an invalid scene.
            return m_Data == null ? new GameObject[0] : m_Data.m_Roots.Where(g => !g.m_Destroyed).ToArray();
        }
    }

    public static class SceneManager
    {
        internal static readonly List<SceneData> s_Scenes = new List<SceneData>();
        internal static SceneData s_DontDestroy = new SceneData("DontDestroyOnLoad") { m_Loaded = true };
        internal static SceneData s_ActiveScene;
        static readonly Dictionary<string, Action> s_Builders = new Dictionary<string, Action>();
        static readonly List<(string name, LoadSceneMode mode, AsyncOperation op)> s_Pending = new List<(string, LoadSceneMode, AsyncOperation)>();

        static SceneManager() { ResetScenes(); }

        /// <summary>Host side: the builder creates the scene's objects; they wake when it returns.</summary>
        internal static void RegisterScene(string name, Action builder) { s_Builders[name] = builder; }

        internal static void ResetScenes()
        {
            s_Scenes.Clear();
            s_Pending.Clear();
            s_DontDestroy = new SceneData("DontDestroyOnLoad") { m_Loaded = true };
            s_ActiveScene = new SceneData("Untitled") { m_Loaded = true };
            s_Scenes.Add(s_ActiveScene);
        }

        public static int sceneCount { get { return s_Scenes.Count; } }

        public static Scene GetSceneAt(int index) { return new Scene(s_Scenes[index]); }

        public static bool SetActiveScene(Scene scene)
        {
            if (scene.m_Data == null || !scene.m_Data.m_Loaded || !s_Scenes.Contains(scene.m_Data))
                return false;
            s_ActiveScene = scene.m_Data;
            return true;
        }

        /// <summary>A single-mode load replaces every scene on the next frame.</summary>
        public static void LoadScene(string sceneName)
        {
            s_Pending.Add((sceneName, LoadSceneMode.Single, new AsyncOperation()));
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            AsyncOperation op = new AsyncOperation();
            s_Pending.Add((sceneName, mode, op));
            return op;
        }

        internal static void ProcessPendingLoads()
        {
            var pending = s_Pending.ToArray();
            s_Pending.Clear();
            foreach (var p in pending)
            {
                LoadNow(p.name, p.mode);
                p.op.m_Done = true;
            }
        }

        /// <summary>Builds a registered scene at once (the host's first scene, tests).</summary>
        internal static Scene LoadNow(string sceneName, LoadSceneMode mode)
        {
            if (!s_Builders.TryGetValue(sceneName, out Action builder))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
                return new Scene();
            }
            if (mode == LoadSceneMode.Single)
            {
                foreach (SceneData old in s_Scenes.ToList())
                    Unload(old);
                s_Scenes.Clear();
            }
            SceneData scene = new SceneData(sceneName);
            s_Scenes.Add(scene);
            SceneData previous = s_ActiveScene;
            s_ActiveScene = scene;
            try
            {
                builder();
            }
            finally
            {
                scene.m_Loaded = true;
                if (mode == LoadSceneMode.Additive && previous != null && s_Scenes.Contains(previous))
                    s_ActiveScene = previous;
            }
            foreach (GameObject root in scene.m_Roots.ToArray())
                Engine.Activate(root);
            return new Scene(scene);
        }

        internal static void Unload(SceneData scene)
        {
            foreach (GameObject root in scene.m_Roots.ToArray())
                Engine.DestroyNow(root);
            scene.m_Loaded = false;
            s_Scenes.Remove(scene);
        }

        internal static void MoveToDontDestroy(GameObject root)
        {
            if (root.m_Scene == null || root.m_Scene == s_DontDestroy)
                return;
            root.m_Scene.m_Roots.Remove(root);
            root.m_Scene = s_DontDestroy;
            s_DontDestroy.m_Roots.Add(root);
        }
    }
}
