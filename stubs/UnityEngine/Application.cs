// Stand-in for the Unity engine's Application, Screen, Time, Input, Debug and Resources statics.
// Levels are not built (engine scenes are not written); Resources reads the Resources/ folder next to the
// binaries and hands out the prefabs the host registered.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        WindowsPlayer = 2,
        Android = 11,
        LinuxPlayer = 13,
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork,
    }

    public enum KeyCode
    {
        Escape = 27,
        Space = 32,
    }

    public static class Application
    {
        public static RuntimePlatform platform
        {
            // Always LinuxPlayer here, whatever the machine, while Unity reports the platform
            // actually running.
            get { return RuntimePlatform.LinuxPlayer; }
        }

        public static bool isPlaying
        {
            // Always true in this stub, while in Unity it is false in the editor outside play
            // mode.
            get { return true; }
        }

        public static string persistentDataPath
        {
            get
            {
                return Host.PersistentDataPath
                    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".escapeengine");
            }
        }

        public static string loadedLevelName { get; internal set; } = string.Empty;

        public static NetworkReachability internetReachability
        {
            get
            {
                if (Host.InternetReachability.HasValue)
                {
                    return Host.InternetReachability.Value;
                }
                return NetworkInterface.GetIsNetworkAvailable() ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
            }
        }

        public static void LoadLevel(string name)
        {
            Debug.Log("Application.LoadLevel: " + name);
            Host.PendingLevel = name;
        }

        public static void OpenURL(string url)
        {
            Debug.Log("Application.OpenURL: " + url);
            Host.LastOpenedURL = url;
        }

        public static void Quit()
        {
            // Only logs here, while Unity's Quit closes the running player.
            Debug.Log("Application.Quit");
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 960 by 640 unless set internally, while Unity reports the real screen or window
        /// size.
        /// </summary>
        public static int width { get; internal set; } = 960;
        public static int height { get; internal set; } = 640;
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> KeysDown = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> KeysUp = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> KeysHeld = new HashSet<KeyCode>();

        public static Vector3 mousePosition
        {
            get { return Host.MousePosition; }
        }

        public static bool GetKey(KeyCode key)
        {
            return KeysHeld.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return KeysDown.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return KeysUp.Contains(key);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }

    public static class Resources
    {
        private static readonly string[] TextExtensions = { ".txt", ".xml", ".json", ".csv", "" };

        private static string Root
        {
            get { return Path.Combine(AppContext.BaseDirectory, "Resources"); }
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            GameObject prefab;
            if (Host.Prefabs.TryGetValue(path, out prefab) && systemTypeInstance.IsAssignableFrom(typeof(GameObject)))
            {
                return prefab;
            }
            string file = Path.Combine(Root, path);
            if (systemTypeInstance.IsAssignableFrom(typeof(AudioClip)) && File.Exists(file + ".wav"))
            {
                return LoadClip(file + ".wav");
            }
            if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
            {
                string found = TextExtensions.Select(e => file + e).FirstOrDefault(File.Exists);
                if (found != null)
                {
                    return new TextAsset(File.ReadAllText(found)) { name = Path.GetFileNameWithoutExtension(found) };
                }
            }
            // Other asset types, such as textures, give null in this stub, while Unity would load
            // them from that Resources path.
            return null;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            string folder = Path.Combine(Root, path);
            if (!Directory.Exists(folder))
            {
                return new T[0];
            }
            return Directory.GetFiles(folder, "*", SearchOption.AllDirectories)
                .OrderBy(f => f, StringComparer.Ordinal)
                .Select(f => Load(Path.GetRelativePath(Root, Path.ChangeExtension(f, null)), typeof(T)))
                .OfType<T>()
                .ToArray();
        }

        /// <summary>An AudioClip named after the file, its length read from the WAV header (data size / byte rate).</summary>
        private static AudioClip LoadClip(string file)
        {
            byte[] bytes = File.ReadAllBytes(file);
            int byteRate = 0;
            int dataSize = 0;
            for (int offset = 12; offset + 8 <= bytes.Length;)
            {
                string id = System.Text.Encoding.ASCII.GetString(bytes, offset, 4);
                int size = BitConverter.ToInt32(bytes, offset + 4);
                if (id == "fmt ")
                {
                    byteRate = BitConverter.ToInt32(bytes, offset + 16);
                }
                else if (id == "data")
                {
                    dataSize = size;
                }
                offset += 8 + size + (size % 2);
            }
            return new AudioClip { name = Path.GetFileNameWithoutExtension(file), length = byteRate > 0 ? (float)dataSize / byteRate : 0f };
        }
    }
}
