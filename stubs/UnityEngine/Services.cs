// Stand-in for Unity, written for this project: scenes, saved preferences, the data folder, JSON
// (handed on to Newtonsoft.Json) and the Standard Assets' virtual buttons.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class Application
    {
        static string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Assembly-CSharp");

        /// <summary>The data folder; the host may set it. It exists whenever it is read.</summary>
        public static string persistentDataPath
        {
            get
            {
                Directory.CreateDirectory(path);
                return path;
            }
            set { path = value; }
        }
    }

    /// <summary>Kept in a file in the data folder, so the values outlive a run.</summary>
    public static class PlayerPrefs
    {
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        static Dictionary<string, int> Read()
        {
            return File.Exists(FilePath) ? JsonConvert.DeserializeObject<Dictionary<string, int>>(File.ReadAllText(FilePath)) : new Dictionary<string, int>();
        }

        public static bool HasKey(string key) => Read().ContainsKey(key);

        public static int GetInt(string key) => Read().TryGetValue(key, out int v) ? v : 0;

        public static void SetInt(string key, int value)
        {
            Dictionary<string, int> prefs = Read();
            prefs[key] = value;
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(prefs));
        }
    }

    public static class JsonUtility
    {
        public static string ToJson(object obj) => JsonConvert.SerializeObject(obj);

        public static void FromJsonOverwrite(string json, object objectToOverwrite) => JsonConvert.PopulateObject(json, objectToOverwrite);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
        public string name;
        public bool isLoaded;
    }

    /// <summary>A load takes effect at the end of the frame, as in Unity.</summary>
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Host.LoadLater(sceneBuildIndex);

        public static void LoadScene(string sceneName) => Host.LoadLater(sceneName);

        public static Scene GetActiveScene() => Host.activeScene;
    }
}

namespace UnityStandardAssets.CrossPlatformInput
{
    /// <summary>
    /// Virtual buttons: a press or release set between frames reads true for the whole next frame.
    /// </summary>
    public static class CrossPlatformInputManager
    {
        static HashSet<string> down = new HashSet<string>(), up = new HashSet<string>();
        static HashSet<string> nextDown = new HashSet<string>(), nextUp = new HashSet<string>();

        public static bool GetButtonDown(string name) => down.Contains(name);

        public static bool GetButtonUp(string name) => up.Contains(name);

        public static void SetButtonDown(string name) => nextDown.Add(name);

        public static void SetButtonUp(string name) => nextUp.Add(name);

        internal static void NextFrame()
        {
            (down, nextDown) = (nextDown, new HashSet<string>());
            (up, nextUp) = (nextUp, new HashSet<string>());
        }
    }
}
