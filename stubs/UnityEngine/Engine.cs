// Stand-in for the game engine, which is not here and is not rebuilt: time, input, saved values,
// logging and the parts a scene holds (camera, animations, sound device, achievements service),
// with only what the scripts and the host use. Nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public static class Time
{
    public static float deltaTime { get; internal set; }
    public static float time { get; internal set; }
    public static float timeScale { get; set; } = 1;
}

public static class Debug
{
    public static void Log(object message) => Console.Error.WriteLine(message);
    public static void Log(object message, Object context) => Log(message);
}

public static class Gizmos
{
    public static Color color { get; set; }
    public static void DrawSphere(Vector3 center, float radius) { }
}

public class HeaderAttribute : Attribute
{
    public HeaderAttribute(string header) { }
}

public enum KeyCode { A, D }
public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

public struct Touch
{
    public Vector2 position;
    public TouchPhase phase;
}

public static class Input
{
    static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
    static readonly List<Touch> touches = new List<Touch>();

    public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
    public static int touchCount => touches.Count;
    public static Touch GetTouch(int index) => touches[index];

    // The host's side: a key held down, or a touch given, for the next frame.
    public static void PressKey(KeyCode key) => keys.Add(key);
    public static void AddTouch(Touch touch) => touches.Add(touch);

    internal static void EndFrame()
    {
        keys.Clear();
        touches.Clear();
    }
}

// Saved values, kept in memory; a missing key reads 0.
public static class PlayerPrefs
{
    static readonly Dictionary<string, int> values = new Dictionary<string, int>();
    public static int GetInt(string key) => values.GetValueOrDefault(key);
    public static void SetInt(string key, int value) => values[key] = value;
}

public class WaitForSeconds
{
    internal readonly float seconds;
    public WaitForSeconds(float seconds) { this.seconds = seconds; }
}

// The achievements service: prints what is reported and accepts it.
public static class Social
{
    public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
    {
        Console.WriteLine("achievement " + achievementID + " " + progress);
        callback(true);
    }
}

public class Camera : Component
{
    public Color backgroundColor { get; set; }
}

public class Animation : Component
{
    public void Play() { }
}

public class Animator : Component
{
    // The host reads which animation was last triggered.
    public string lastTrigger { get; private set; }
    public void SetTrigger(string trigger) => lastTrigger = trigger;
}

public class AudioClip : Object { }

// The sound device: prints the clip's name.
public class AudioSource : Component
{
    public void PlayOneShot(AudioClip clip) => Console.WriteLine("sound " + clip.name);
}
