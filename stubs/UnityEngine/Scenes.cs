// Stand-in for UnityEngine.SceneManagement: a scene is a builder registered by name (the start
// registers one for each of the game's scenes). LoadScene runs it at the start of the next frame;
// Single unloads the objects of the other scenes except those kept with DontDestroyOnLoad.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        internal const int DontDestroy = -1;
        internal int handle;
        internal Scene(int handle) { this.handle = handle; }
        public string name { get { string n; return SceneManager.names.TryGetValue(handle, out n) ? n : ""; } }
        public static bool operator ==(Scene a, Scene b) { return a.handle == b.handle; }
        public static bool operator !=(Scene a, Scene b) { return a.handle != b.handle; }
        public override bool Equals(object o) { return o is Scene s && s.handle == handle; }
        public override int GetHashCode() { return handle; }
    }

    public static class SceneManager
    {
        /// <summary>The scene builders, by scene name, in build order.</summary>
        public static readonly Dictionary<string, Action> Builders = new Dictionary<string, Action>();
        internal static readonly Dictionary<int, string> names = new Dictionary<int, string> { { 1, "" }, { Scene.DontDestroy, "DontDestroyOnLoad" } };
        static readonly List<KeyValuePair<string, LoadSceneMode>> pending = new List<KeyValuePair<string, LoadSceneMode>>();
        static int nextHandle = 2;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static event Action<Scene> sceneUnloaded;

        public static Scene GetActiveScene() { return new Scene(Engine.ActiveSceneHandle); }

        public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
        public static void LoadScene(int sceneBuildIndex) { LoadScene(Builders.Keys.ElementAt(sceneBuildIndex)); }
        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            if (!Builders.ContainsKey(sceneName)) { Debug.LogError("Scene '" + sceneName + "' couldn't be loaded: it has no builder"); return; }
            pending.Add(new KeyValuePair<string, LoadSceneMode>(sceneName, mode));
        }
        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return LoadSceneAsync(Builders.Keys.ElementAt(sceneBuildIndex)); }
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            LoadScene(sceneName, mode);
            AsyncOperation op = new AsyncOperation();
            op.doneWhen = () => !pending.Any(p => p.Key == sceneName);
            return op;
        }
        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            Unload(names.FirstOrDefault(p => p.Value == sceneName && p.Key > 0).Key);
            return new AsyncOperation();
        }
        public static AsyncOperation UnloadSceneAsync(Scene scene) { Unload(scene.handle); return new AsyncOperation(); }

        /// <summary>
        /// The scene's objects are destroyed at once, even when it is the only loaded scene, unlike
        /// Unity, which unloads over later frames and refuses to unload the last loaded scene.
        /// </summary>
        static void Unload(int handle)
        {
            if (handle <= 0 || !names.ContainsKey(handle)) return;
            foreach (GameObject root in Engine.RootsOfScene(handle)) Engine.DestroyNow(root);
            names.Remove(handle);
            sceneUnloaded?.Invoke(new Scene(handle));
        }

        /// <summary>Loads the scenes asked for since the last frame (the player loop calls it).</summary>
        internal static void ProcessPending()
        {
            while (pending.Count > 0)
            {
                KeyValuePair<string, LoadSceneMode> load = pending[0];
                pending.RemoveAt(0);
                Load(load.Key, load.Value);
            }
        }

        /// <summary>Loads a scene now, as the first scene of the player is loaded.</summary>
        public static void Load(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            if (mode == LoadSceneMode.Single)
                foreach (int h in names.Keys.Where(h => h > 0).ToArray()) Unload(h);
            int handle = nextHandle++;
            names[handle] = sceneName;
            int previous = mode == LoadSceneMode.Single || Engine.ActiveSceneHandle <= 1 ? handle : Engine.ActiveSceneHandle;
            Engine.ActiveSceneHandle = handle;
            Engine.Build(Builders[sceneName]);
            if (mode == LoadSceneMode.Additive) Engine.ActiveSceneHandle = previous;
            sceneLoaded?.Invoke(new Scene(handle), mode);
        }

        internal static void Reset()
        {
            pending.Clear();
            foreach (int h in names.Keys.Where(h => h > 1).ToArray()) names.Remove(h);
            Engine.ActiveSceneHandle = 1;
        }
    }
}
