// Stand-in for the Unity engine (not the engine): the log, the application, PlayerPrefs kept in a
// file, JsonUtility and the scene manager.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        /// <summary>Draws nothing: there is no renderer.</summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public static class Application
    {
        public static string persistentDataPath { get { return Path.Combine(AppContext.BaseDirectory, "persistent"); } }

        /// <summary>No browser here: prints the address.</summary>
        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL: " + url);
        }
    }

    /// <summary>Kept in a file under persistentDataPath by Save, so that a later run reads them.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }
        static Dictionary<string, string> Values
        {
            get { return values ??= File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>(); }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out string value) && int.TryParse(value, out int number) ? number : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value.ToString();
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Values.GetValueOrDefault(key, defaultValue);
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value;
        }

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
        }

        public static void DeleteAll()
        {
            values = new Dictionary<string, string>();
            if (File.Exists(FilePath))
            {
                File.Delete(FilePath);
            }
        }

        /// <summary>Forgets what was read, as a new run would.</summary>
        internal static void Forget()
        {
            values = null;
        }
    }

    /// <summary>Public fields, through System.Text.Json.</summary>
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions fields = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj)
        {
            return JsonSerializer.Serialize(obj, obj.GetType(), fields);
        }

        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, fields);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public enum LoadSceneMode { Single, Additive }

    /// <summary>
    /// A load happens at the next frame: what DontDestroyOnLoad does not keep is destroyed, the
    /// scene becomes active and sceneLoaded is raised, where the program builds the scene's objects.
    /// </summary>
    public static class SceneManager
    {
        static Scene active = new Scene { name = "" };
        static string pending;
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene()
        {
            return active;
        }

        public static void LoadScene(string sceneName)
        {
            pending = sceneName;
        }

        public static void LoadSceneAsync(string sceneName)
        {
            pending = sceneName;
        }

        internal static void LoadPending()
        {
            if (pending != null)
            {
                foreach (GameObject g in Engine.objects.ToArray())
                {
                    if (!g.transform.parent && !g.kept)
                    {
                        Engine.DestroyNow(g);
                    }
                }
                active = new Scene { name = pending };
                pending = null;
                sceneLoaded?.Invoke(active, LoadSceneMode.Single);
            }
        }

        internal static void Reset()
        {
            active = new Scene { name = "" };
            pending = null;
            sceneLoaded = null;
        }
    }
}
