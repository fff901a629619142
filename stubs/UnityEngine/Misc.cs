// Stand-in for the Unity engine (UnityEngine), not the engine itself: PlayerPrefs, value-only
// physics, audio and camera, screen and device settings, and a no-op Android bridge.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine;

// Kept in memory: read from FilePath on first use, written there by Save. One line a key:
// type (i, f or s), key and value in base64, tab-separated.
public static class PlayerPrefs
{
    static string path;
    static Dictionary<string, object> store;

    // host/test: the store's file (default $UNITY_PLAYERPREFS, else playerprefs.txt); setting it drops the memory copy.
    public static string FilePath
    {
        get { return path ??= Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS") is string e && e != "" ? e : "playerprefs.txt"; }
        set
        {
            path = value;
            store = null;
        }
    }

    // host/test: drops the memory copy; the next use reads the file again.
    public static void Reload() => store = null;

    static Dictionary<string, object> Store => store ??= Read(FilePath);
    static string Enc(string s) => Convert.ToBase64String(Encoding.UTF8.GetBytes(s));
    static string Dec(string s) => Encoding.UTF8.GetString(Convert.FromBase64String(s));

    static Dictionary<string, object> Read(string file)
    {
        var d = new Dictionary<string, object>();
        foreach (var line in File.Exists(file) ? File.ReadAllLines(file) : new string[0])
        {
            string[] p = line.Split('\t');
            try
            {
                string k = Dec(p[1]), v = Dec(p[2]);
                d[k] = p[0] == "i" ? int.Parse(v, CultureInfo.InvariantCulture) : p[0] == "f" ? float.Parse(v, CultureInfo.InvariantCulture) : (object)v;
            }
            catch (Exception)
            {
                // a malformed line is skipped
            }
        }
        return d;
    }

    public static void Save()
    {
        var lines = new List<string>();
        foreach (var kv in Store)
            lines.Add((kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" + Enc(kv.Key) + "\t" + Enc(Convert.ToString(kv.Value, CultureInfo.InvariantCulture)));
        Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(FilePath)));
        File.WriteAllLines(FilePath, lines);
    }

    static T Get<T>(string key, T defaultValue) => Store.TryGetValue(key, out var v) && v is T t ? t : defaultValue;
    public static void SetString(string key, string value) => Store[key] = value ?? "";
    public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
    public static void SetInt(string key, int value) => Store[key] = value;
    public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
    public static void SetFloat(string key, float value) => Store[key] = value;
    public static float GetFloat(string key, float defaultValue = 0f) => Get(key, defaultValue);
    public static bool HasKey(string key) => Store.ContainsKey(key);
    public static void DeleteKey(string key) => Store.Remove(key);
}

public class Rigidbody : Component
{
    public Vector3 centerOfMass;
}

public class Collider : Component
{
    public bool isTrigger;
}

public class BoxCollider : Collider
{
}

public struct WheelHit
{
    public Collider collider;
}

public class WheelCollider : Collider
{
    public float motorTorque;
    public float brakeTorque;
    public float steerAngle;
    public float radius = 0.5f;
    public float rpm; // host/test: set by a test, standing in for the physics engine
    public Collider groundCollider; // host/test: what the wheel rests on (null: airborne)

    public bool GetGroundHit(out WheelHit hit)
    {
        hit = new WheelHit { collider = groundCollider };
        return groundCollider != null;
    }
}

public class Collision
{
    // host/test: a contact with other, to pass to OnCollisionEnter.
    public Collision(Collider other) => collider = other;

    public Collider collider { get; private set; }
    public GameObject gameObject => collider.gameObject;
    public Transform transform => collider.transform;
}

public class AudioClip : Object
{
}

// Records only: nothing is heard.
public class AudioSource : Behaviour
{
    public float volume = 1f;
    public List<AudioClip> playedOneShots = new List<AudioClip>(); // host/test: every PlayOneShot clip, in order

    public bool isPlaying { get; private set; }
    public void Play() => isPlaying = true;
    public void Stop() => isPlaying = false;
    public void Pause() => isPlaying = false;
    public void PlayOneShot(AudioClip clip) => playedOneShots.Add(clip);
}

public class Camera : Behaviour
{
    public float depth;
    public float fieldOfView = 60f;
    public bool isOrthoGraphic;
}

public static class Screen
{
    public static int width { get; set; } = 960; // host/test: settable
    public static int height { get; set; } = 540; // host/test: settable
    public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
}

public static class SleepTimeout
{
    public const int NeverSleep = -1;
    public const int SystemSetting = -2;
}

public static class QualitySettings
{
    static int level;
    public static void SetQualityLevel(int index) => level = index;
    public static int GetQualityLevel() => level;
}

public static class SystemInfo
{
    public static string deviceUniqueIdentifier => "host-device";
}

// This host is no Android player: calls are only noted, and Call<T> gives default(T).
public class AndroidJavaObject
{
    public static List<string> Calls = new List<string>(); // host/test: "method arg ..." per call, string[] args flattened

    internal AndroidJavaObject()
    {
    }

    public void Call(string methodName, params object[] args) => Note(methodName, args);

    public T Call<T>(string methodName, params object[] args)
    {
        Note(methodName, args);
        return default(T);
    }

    static void Note(string methodName, object[] args)
    {
        var parts = new List<object> { methodName };
        foreach (var a in args ?? new object[0])
            if (a is Array arr)
                foreach (var e in arr)
                    parts.Add(e);
            else
                parts.Add(a);
        Calls.Add(string.Join(" ", parts));
    }
}

public class AndroidJavaClass : AndroidJavaObject
{
    public AndroidJavaClass(string className)
    {
    }

    // An AndroidJavaObject field (the activity) gives an activity stand-in; anything else default(T).
    public T GetStatic<T>(string fieldName) => typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject() : default(T);
}
