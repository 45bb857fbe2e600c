// Stand-in for Unity's application services and built-in components (Unity is not on these machines): the log,
// the data folder and PlayerPrefs file, blank placeholder resources, sprites, colliders, the animator, lines,
// the camera, and audio that prints what would be heard.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Engine.Out.WriteLine(message);
    }

    public static class Application
    {
        static string dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "BoatGame");

        public static string version = "1.0";

        /// <summary>A folder under the user's local application data; a host may point it elsewhere.</summary>
        public static string persistentDataPath
        {
            get => Directory.CreateDirectory(dataPath).FullName;
            set => dataPath = value;
        }

        public static void OpenURL(string url) => Engine.Out.WriteLine("open " + url);
    }

    /// <summary>Integer preferences, kept in a file in the data folder.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, int> values;
        static string loadedFrom;

        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        static Dictionary<string, int> Values
        {
            get
            {
                if (loadedFrom == FilePath) return values;
                loadedFrom = FilePath;
                values = File.Exists(FilePath) ? File.ReadAllLines(FilePath).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
                return values;
            }
        }

        public static int GetInt(string key) => Values.TryGetValue(key, out int value) ? value : 0;

        public static void SetInt(string key, int value) => Values[key] = value;

        public static void Save() => File.WriteAllLines(FilePath, Values.Select(p => p.Key + "\t" + p.Value));
    }

    /// <summary>There is no art: each path gives one blank placeholder of that name.</summary>
    public static class Resources
    {
        static readonly Dictionary<(string, Type), Object> loaded = new Dictionary<(string, Type), Object>();

        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));

        public static Object Load(string path, Type type)
        {
            if (loaded.TryGetValue((path, type), out Object asset)) return asset;
            if (typeof(Component).IsAssignableFrom(type)) asset = Engine.Prefab(new GameObject(path)).AddComponent(type);
            else asset = (Object)Activator.CreateInstance(type);
            asset.name = path;
            return loaded[(path, type)] = asset;
        }
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;

        /// <summary>A blank placeholder sprite is one unit square.</summary>
        public Bounds bounds => new Bounds { size = sprite == null ? new Vector3() : new Vector3(1, 1) };
    }

    public class Collider2D : Component
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size;
    }

    public class PolygonCollider2D : Collider2D { }

    public class Animator : Component
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void SetInteger(string name, int value) => parameters[name] = value;

        public void SetBool(string name, bool value) => parameters[name] = value;
    }

    public class LineRenderer : Component
    {
        readonly Vector3[] points = new Vector3[2];
        public int sortingOrder;

        public void SetPosition(int index, Vector3 position) => points[index] = position;

        public Vector3 GetPosition(int index) => points[index];
    }

    public class Camera : Component
    {
        public static Camera main => Engine.Scene().Where(go => go.CompareTag("MainCamera")).Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        /// <summary>No renderer: screen and world units are the same.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public class AudioSource : Component
    {
        public bool playOnAwake = true;

        public bool isPlaying { get; private set; }

        void Start()
        {
            if (playOnAwake) Play();
        }

        public void Play()
        {
            isPlaying = true;
            Engine.Out.WriteLine("music starts");
        }

        public void Stop()
        {
            if (isPlaying) Engine.Out.WriteLine("music stops");
            isPlaying = false;
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) => Engine.Out.WriteLine("sound " + clip?.name);
    }
}
