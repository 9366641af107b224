// Stand-in only (no Unity counterpart): the host's side of the engine, used by the example and the tests.
// It runs frames (Start, Update, LateUpdate, due Invokes, a pending LoadLevel), registers prefabs under their
// Resources paths, clears the scene, and sets keys, mouse, screen, data folder and network state.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Host
    {
        private class PendingInvoke
        {
            public MonoBehaviour Target;
            public string Method;
            public float Due;
        }

        private static readonly List<PendingInvoke> Invokes = new List<PendingInvoke>();

        internal static readonly Dictionary<string, GameObject> Prefabs = new Dictionary<string, GameObject>();
        internal static string PendingLevel;

        public static Vector3 MousePosition { get; set; }
        public static string PersistentDataPath { get; set; }
        public static NetworkReachability? InternetReachability { get; set; }
        public static string LastOpenedURL { get; internal set; }

        /// <summary>
        /// Time moves by the given step, 0.02 s unless told, not by measured time as in Unity; so
        /// an Invoke of 0.05 s made at time 0 runs in the third frame (0.02, 0.04, 0.06).
        /// </summary>
        public static void Frame(float deltaTime = 0.02f)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            foreach (MonoBehaviour behaviour in Running())
            {
                if (!behaviour._started && behaviour._awoken)
                {
                    behaviour._started = true;
                    Scene.SendLifecycle(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in Running().Where(b => b._started))
            {
                Scene.SendLifecycle(behaviour, "Update");
            }
            foreach (MonoBehaviour behaviour in Running().Where(b => b._started))
            {
                Scene.SendLifecycle(behaviour, "LateUpdate");
            }
            foreach (PendingInvoke invoke in Invokes.Where(i => i.Due <= Time.time).ToArray())
            {
                Invokes.Remove(invoke);
                if (invoke.Target != null)
                {
                    Scene.Send(invoke.Target, invoke.Method, null);
                }
            }
            Input.KeysDown.Clear();
            Input.KeysUp.Clear();
            // Unlike Unity's LoadLevel, only the old root objects are destroyed and the level name
            // set; no objects of the new scene are made.
            if (PendingLevel != null)
            {
                string level = PendingLevel;
                PendingLevel = null;
                foreach (GameObject go in Scene.Objects.ToArray())
                {
                    if (go.transform.parent == null && !go._isAsset && !go._dontDestroyOnLoad)
                    {
                        Object.Destroy(go);
                    }
                }
                Application.loadedLevelName = level;
            }
        }

        /// <summary>The enabled behaviours of active scene objects, as a snapshot.</summary>
        private static List<MonoBehaviour> Running()
        {
            List<MonoBehaviour> running = new List<MonoBehaviour>();
            foreach (GameObject go in Scene.Objects.ToArray())
            {
                if (!go._destroyed && !go.IsAsset && go.activeInHierarchy)
                {
                    running.AddRange(go._components.OfType<MonoBehaviour>().Where(b => b.enabled));
                }
            }
            return running;
        }

        /// <summary>Makes the object an asset under a Resources path: Resources.Load returns it, Instantiate copies it.</summary>
        public static void RegisterPrefab(string path, GameObject prefab)
        {
            prefab._isAsset = true;
            Prefabs[path] = prefab;
        }

        /// <summary>Forgets every object (kept ones too), prefab, pending load and invoke, as a fresh start of the program.</summary>
        public static void ClearScene()
        {
            foreach (GameObject go in Scene.Objects.ToArray())
            {
                go._destroyed = true;
                go._components.ForEach(c => c._destroyed = true);
            }
            Scene.Objects.Clear();
            Prefabs.Clear();
            Invokes.Clear();
            PendingLevel = null;
            Application.loadedLevelName = string.Empty;
            LastOpenedURL = null;
            Time.time = 0f;
        }

        public static void PressKey(KeyCode key)
        {
            Input.KeysDown.Add(key);
            Input.KeysHeld.Add(key);
        }

        public static void ReleaseKey(KeyCode key)
        {
            Input.KeysUp.Add(key);
            Input.KeysHeld.Remove(key);
        }

        public static void SetScreen(int width, int height)
        {
            Screen.width = width;
            Screen.height = height;
        }

        internal static void AddInvoke(MonoBehaviour target, string method, float delay)
        {
            Invokes.Add(new PendingInvoke { Target = target, Method = method, Due = Time.time + delay });
        }

        internal static void CancelInvokes(MonoBehaviour target)
        {
            Invokes.RemoveAll(i => ReferenceEquals(i.Target, target));
        }
    }
}
