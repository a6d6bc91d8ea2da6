// Engine stand-in: scenes are built from the Registry; a load happens at the start of the next frame,
// as in Unity, and a Single load destroys the root objects of the scenes before it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Queue rejects build indexes outside the Registry, and LoadPending runs the queued loads at
    /// frame start. A Single load first destroys the non-persistent root objects at once and raises
    /// sceneUnloaded for every loaded scene. The scene is then built under its new handle, its
    /// active roots are activated, and it is marked loaded. After that its operation completes and
    /// sceneLoaded is raised. An Additive load becomes the active scene only when there is none.
    /// Scene values hold just a handle and look it up on each access.
    /// </summary>
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public struct Scene
    {
        internal int m_Handle;
        public int handle { get { return m_Handle; } }
        public string name { get { var s = SceneManager.Loaded(m_Handle); return s != null ? s.name : null; } }
        public int buildIndex { get { var s = SceneManager.Loaded(m_Handle); return s != null ? s.buildIndex : -1; } }
        public bool isLoaded { get { var s = SceneManager.Loaded(m_Handle); return s != null && s.loaded; } }
        public bool IsValid() { return SceneManager.Loaded(m_Handle) != null; }

        public GameObject[] GetRootGameObjects()
        {
            int h = m_Handle;
            return GameObject.AllObjects().Where(g => g.transform.parent == null && g.m_SceneHandle == h && !g.m_DontDestroyOnLoad).ToArray();
        }
    }

    public static class SceneManager
    {
        internal class LoadedScene { public int handle, buildIndex; public string name; public bool loaded; }

        class PendingLoad { public int buildIndex; public LoadSceneMode mode; public AsyncOperation operation; }

        static readonly List<LoadedScene> s_Loaded = new List<LoadedScene>();
        static readonly List<PendingLoad> s_Pending = new List<PendingLoad>();
        static int s_NextHandle = 1;
        static int s_ActiveHandle;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static event Action<Scene> sceneUnloaded;

        internal static LoadedScene Loaded(int handle) { return s_Loaded.FirstOrDefault(s => s.handle == handle); }

        public static int sceneCount { get { return s_Loaded.Count; } }

        public static Scene GetActiveScene() { return new Scene { m_Handle = s_ActiveHandle }; }

        public static Scene GetSceneByName(string name)
        {
            var s = s_Loaded.FirstOrDefault(l => l.name == name);
            return new Scene { m_Handle = s != null ? s.handle : 0 };
        }

        public static void LoadScene(int sceneBuildIndex) { LoadScene(sceneBuildIndex, LoadSceneMode.Single); }
        public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) { Queue(sceneBuildIndex, mode, sceneBuildIndex.ToString()); }
        public static void LoadScene(string sceneName, LoadSceneMode mode) { Queue(Registry.SceneIndex(sceneName), mode, sceneName); }

        /// <summary>
        /// Loads in one step at the start of the next frame, just like LoadScene, where Unity
        /// spreads an asynchronous load over several frames.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single)
        {
            return Queue(sceneBuildIndex, mode, sceneBuildIndex.ToString());
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            return Queue(Registry.SceneIndex(sceneName), mode, sceneName);
        }

        static AsyncOperation Queue(int buildIndex, LoadSceneMode mode, string label)
        {
            if (buildIndex < 0 || buildIndex >= Registry.SceneCount)
            {
                Debug.LogError("Scene '" + label + "' couldn't be loaded because it has not been added to the build settings");
                return null;
            }
            var pending = new PendingLoad { buildIndex = buildIndex, mode = mode, operation = new AsyncOperation() };
            s_Pending.Add(pending);
            return pending.operation;
        }

        /// <summary>Called by the player loop at the start of each frame.</summary>
        internal static void LoadPending()
        {
            var pending = s_Pending.ToList();
            s_Pending.Clear();
            foreach (var p in pending) Load(p);
        }

        static void Load(PendingLoad p)
        {
            if (p.mode == LoadSceneMode.Single)
            {
                foreach (var go in GameObject.AllObjects().Where(g => g.transform.parent == null && !g.m_DontDestroyOnLoad))
                    go.DestroyNow();
                foreach (var old in s_Loaded.ToList()) Unloaded(old);
            }
            var scene = new LoadedScene { handle = s_NextHandle++, buildIndex = p.buildIndex, name = Registry.SceneName(p.buildIndex) };
            s_Loaded.Add(scene);
            if (p.mode == LoadSceneMode.Single || s_ActiveHandle == 0) s_ActiveHandle = scene.handle;
            int previous = Engine.ActiveSceneHandle;
            Engine.ActiveSceneHandle = scene.handle;
            var roots = new List<GameObject>();
            Engine.BuildSuspended(() => roots = Registry.BuildScene(p.buildIndex));
            Engine.ActiveSceneHandle = p.mode == LoadSceneMode.Single ? scene.handle : previous;
            foreach (var root in roots.Where(r => r && r.activeInHierarchy)) Engine.HierarchyActivityChanged(root, true);
            scene.loaded = true;
            if (p.mode == LoadSceneMode.Single) Time.LevelLoaded();
            p.operation.Complete();
            var handler = sceneLoaded;
            if (handler != null) handler(new Scene { m_Handle = scene.handle }, p.mode);
        }

        /// <summary>The event still sees the scene's name, as in Unity; then the scene is gone.</summary>
        static void Unloaded(LoadedScene scene)
        {
            var handler = sceneUnloaded;
            if (handler != null) handler(new Scene { m_Handle = scene.handle });
            s_Loaded.Remove(scene);
        }

        /// <summary>Destroys the scene's root objects; Unity's old synchronous form.</summary>
        public static bool UnloadScene(string sceneName)
        {
            var scene = s_Loaded.FirstOrDefault(s => s.name == sceneName);
            if (scene == null) return false;
            foreach (var root in new Scene { m_Handle = scene.handle }.GetRootGameObjects()) Object.Destroy(root);
            Unloaded(scene);
            return true;
        }

        internal static void Reset()
        {
            s_Loaded.Clear();
            s_Pending.Clear();
            s_ActiveHandle = 0;
            Engine.ActiveSceneHandle = 0;
        }
    }
}
