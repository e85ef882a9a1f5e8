// Stand-in for the Unity engine's small types and services that the game's scripts call:
// transforms and vectors, time, random numbers, resources, PlayerPrefs (kept in a file),
// sprites and the animator (nothing is drawn), audio (a line is printed, nothing is heard),
// and the application (a URL is printed, not opened).
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.Json;

namespace UnityEngine {
    /// <summary>Enumerates its direct children.</summary>
    public class Transform : Component, IEnumerable {
        internal Transform parent;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 position {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        /// <summary>Keeps the world position, as Unity does.</summary>
        public void SetParent(Transform p) {
            var world = position;
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
            position = world;
        }

        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
    }

    public struct Vector2 {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new Vector2(0, 0);
        public static Vector2 one => new Vector2(1, 1);
        public static Vector2 up => new Vector2(0, 1);
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3 {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    public struct Quaternion {
        public static Quaternion identity => new Quaternion();
    }

    public struct Color {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public struct LayerMask {
        public int value;
        public static implicit operator int(LayerMask m) => m.value;
        public static implicit operator LayerMask(int v) => new LayerMask { value = v };
    }

    public static class Mathf {
        public static int RoundToInt(float f) => (int)System.Math.Round(f);
    }

    public static class Random {
        static readonly System.Random random = new System.Random();
        /// <summary>max is excluded.</summary>
        public static int Range(int min, int max) => random.Next(min, max);
        /// <summary>max is included.</summary>
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    public static class Time {
        public static float timeScale = 1;
        public static float deltaTime => timeScale / Application.targetFrameRate;
    }

    public static class Application {
        public static int targetFrameRate = 30;
        /// <summary>The scene loads at the end of the frame.</summary>
        public static void LoadLevel(string name) { Engine.pendingScene = name; }
        public static void OpenURL(string url) { System.Console.WriteLine("open URL: " + url); }
    }

    public static class QualitySettings {
        public static int vSyncCount;
    }

    public static class Debug {
        public static void Log(object message) { System.Console.WriteLine(message); }
        public static void LogError(object message) { System.Console.WriteLine("error: " + message); }
    }

    public static class WWW {
        public static string EscapeURL(string s) => WebUtility.UrlEncode(s);
    }

    public static class Resources {
        public static Object Load(string path) => Engine.resources.TryGetValue(path, out var o) ? o : null;

        /// <summary>A sprite is a blank placeholder named by its path.</summary>
        public static T Load<T>(string path) where T : Object => (T)(Object)new Sprite { name = path };
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Component {
        public Sprite sprite;
    }

    /// <summary>No animation is played: the scripts only switch it on and set its parameters.</summary>
    public class Animator : Behaviour {
        public void SetBool(string name, bool value) { }
    }

    /// <summary>Values are written to the file playerprefs.json in the working directory at each change.</summary>
    public static class PlayerPrefs {
        const string FileName = "playerprefs.json";
        static Dictionary<string, object> values;

        static Dictionary<string, object> Values => values ??= File.Exists(FileName)
            ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FileName)).ToDictionary(
                e => e.Key, e => e.Value.ValueKind == JsonValueKind.Number ? (object)e.Value.GetInt32() : e.Value.GetString())
            : new Dictionary<string, object>();

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static string GetString(string key) => Values.TryGetValue(key, out var v) && v is string s ? s : "";
        public static void SetInt(string key, int value) { Values[key] = value; Save(); }
        public static void SetString(string key, string value) { Values[key] = value; Save(); }
        public static void DeleteAll() { Values.Clear(); Save(); }
        public static void Save() { File.WriteAllText(FileName, JsonSerializer.Serialize(Values)); }
    }

    public class AudioClip : Object {
        public float length;
    }

    /// <summary>Play prints the clip's name; a clip without loop plays for its length of unscaled time.</summary>
    public class AudioSource : Behaviour {
        public AudioClip clip;
        public bool loop, mute;
        public float volume = 1;
        bool playing;
        float end;

        public bool isPlaying => playing && (loop || Engine.clock < end);

        public void Play() {
            playing = true;
            end = Engine.clock + clip.length;
            System.Console.WriteLine("sound: " + clip.name);
        }

        public void Stop() { playing = false; }
    }
}
