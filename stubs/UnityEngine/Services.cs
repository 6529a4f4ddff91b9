// Stand-in for Unity's services: Input (the mouse stands in for the touch screen), PlayerPrefs (kept
// in a file on Save), Application, scene loading and WWW (a real HTTP GET). Not Unity's code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public enum KeyCode
    {
        Escape,
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled,
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork,
    }

    public static class Input
    {
        internal static bool down, held, up;
        internal static List<KeyCode> keysUp = new List<KeyCode>();

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static bool GetMouseButton(int button) { return button == 0 && held; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
        public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
    }

    /// <summary>Loaded from PlayerPrefsPath on first use and written back there on Save.</summary>
    public static class PlayerPrefs
    {
        public static string PlayerPrefsPath = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        static Dictionary<string, object> values;

        static Dictionary<string, object> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, object>();
                    if (File.Exists(PlayerPrefsPath))
                    {
                        foreach (string[] l in File.ReadAllLines(PlayerPrefsPath).Select(l => l.Split('\t')).Where(l => l.Length == 3))
                        {
                            values[l[0]] = l[1] == "i" ? int.Parse(l[2]) : (object)l[2];
                        }
                    }
                }
                return values;
            }
        }

        public static int GetInt(string key) { return Values.TryGetValue(key, out object v) && v is int i ? i : 0; }
        public static string GetString(string key) { return Values.TryGetValue(key, out object v) && v is string s ? s : ""; }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }

        static void Set(string key, object value)
        {
            if (!Values.TryGetValue(key, out object old) || !old.Equals(value))
            {
                UnityHost.Trace?.Invoke("PlayerPrefs " + key + " = " + value);
            }
            Values[key] = value;
        }

        public static void Save()
        {
            File.WriteAllLines(PlayerPrefsPath, Values.Select(p => p.Key + "\t" + (p.Value is int ? "i" : "s") + "\t" + p.Value));
        }

        public static void DeleteAll()
        {
            values = new Dictionary<string, object>();
        }
    }

    public static class Application
    {
        public static string bundleIdentifier = "com.example.heartsurgery";
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

        public static int loadedLevel { get { return UnityHost.sceneIndex; } }
        public static string loadedLevelName { get { return UnityHost.sceneName; } }

        public static void LoadLevel(int index) { UnityHost.RequestLoad(index); }
        public static void LoadLevel(string name) { UnityHost.RequestLoad(name); }

        public static void OpenURL(string url)
        {
            UnityHost.OpenedURLs.Add(url);
            UnityHost.Trace?.Invoke("open URL " + url);
        }

        public static void Quit()
        {
            UnityHost.QuitRequested = true;
            UnityHost.Trace?.Invoke("quit");
        }
    }

    /// <summary>A GET started at once; a coroutine that yields it resumes when it has finished.</summary>
    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly Task<byte[]> task;
        byte[] data;
        string failure;

        public WWW(string url)
        {
            task = client.GetByteArrayAsync(url);
        }

        internal void Wait()
        {
            if (data != null || failure != null)
            {
                return;
            }
            try
            {
                data = task.GetAwaiter().GetResult();
            }
            catch (Exception e)
            {
                failure = e.Message;
                data = new byte[0];
            }
        }

        public string error { get { Wait(); return failure; } }
        internal byte[] bytes { get { Wait(); return data; } }
        public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }

        /// <summary>Gives the texture the size of a downloaded PNG; other data leaves it as it is.</summary>
        public void LoadImageIntoTexture(Texture2D tex)
        {
            byte[] b = bytes;
            if (b.Length >= 24 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G')
            {
                tex.width = (b[16] << 24) | (b[17] << 16) | (b[18] << 8) | b[19];
                tex.height = (b[20] << 24) | (b[21] << 16) | (b[22] << 8) | b[23];
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) { UnityHost.RequestLoad(sceneBuildIndex); }
        public static void LoadScene(string sceneName) { UnityHost.RequestLoad(sceneName); }
        public static Scene GetActiveScene() { return new Scene { name = UnityHost.sceneName }; }
    }
}
