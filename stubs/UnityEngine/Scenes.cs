// Stand-in for the Unity engine: UnityEngine.SceneManagement and UnityEngine.Video. Scene loads and
// unloads wait for the end of the frame; the host builds each scene's objects in sceneLoaded.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        internal int handle;
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        static readonly List<Scene> loaded = new List<Scene>();
        static Scene active;
        static int handles;
        internal static Scene? building;
        /// <summary>A null mode is an unload.</summary>
        internal static readonly List<(string name, LoadSceneMode? mode)> pending = new List<(string, LoadSceneMode?)>();

        /// <summary>The host's list of scenes: a scene's buildIndex is its place here.</summary>
        public static readonly List<string> buildScenes = new List<string>();

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) => pending.Add((sceneName, mode));
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single) => LoadScene(buildScenes[sceneBuildIndex], mode);
        /// <summary>
        /// Returns void and queues like LoadScene, unlike Unity, which returns an AsyncOperation to
        /// wait on.
        /// </summary>
        public static void LoadSceneAsync(string sceneName) => LoadScene(sceneName);
        public static void UnloadSceneAsync(string sceneName) => pending.Add((sceneName, null));
        public static Scene GetActiveScene() => active;

        internal static void ApplyPending()
        {
            var ops = pending.ToList();
            pending.Clear();
            foreach ((string name, LoadSceneMode? mode) in ops)
            {
                if (mode == null)
                {
                    if (!loaded.Any(s => s.name == name)) continue;
                    Scene gone = loaded.First(s => s.name == name);
                    Unload(o => o.scene.handle == gone.handle);
                    loaded.Remove(gone);
                    Console.WriteLine("Unloaded scene " + name);
                    continue;
                }
                if (mode == LoadSceneMode.Single)
                {
                    Unload(o => true);
                    loaded.Clear();
                }
                var scene = new Scene { handle = ++handles, name = name, buildIndex = buildScenes.IndexOf(name) };
                loaded.Add(scene);
                if (mode == LoadSceneMode.Single) active = scene;
                Console.WriteLine("Loaded scene " + name);
                building = scene;
                sceneLoaded?.Invoke(scene, mode.Value);
                building = null;
                foreach (GameObject o in Engine.objects.Where(o => o.scene.handle == scene.handle).ToList()) Engine.Awaken(o);
            }
        }

        static void Unload(Func<GameObject, bool> which)
        {
            foreach (GameObject o in Engine.objects.Where(o => o.transform.parent == null && which(o)).ToList()) o.Kill();
        }
    }
}

namespace UnityEngine.Video
{
    public class VideoClip : Object
    {
        public double length;
    }

    /// <summary>Plays its clip from its first frame; loopPointReached fires once the clip's length in game
    /// time has passed.</summary>
    public class VideoPlayer : Behaviour
    {
        public delegate void EventHandler(VideoPlayer source);
        public event EventHandler loopPointReached;
        public VideoClip clip;
        double played;

        void Update()
        {
            // A null clip throws here, unlike Unity, where a player with no clip plays nothing.
            if (played > clip.length) return;
            played += Time.deltaTime;
            if (played > clip.length) loopPointReached?.Invoke(this);
        }
    }
}
