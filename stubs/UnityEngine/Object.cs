// Stand-in for the game engine, which is not here and is not rebuilt: scene objects, scripts and
// the frame loop that calls them, with only what the scripts and the host (example/, tests/) use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public string name { get; set; }

    // Copies the object with its name, active state, transform values and children, not its scripts.
    public static T Instantiate<T>(T original) where T : Object
    {
        Transform copy = Copy(original as Transform ?? ((GameObject)(Object)original).transform, null);
        return original is Transform ? (T)(Object)copy : (T)(Object)copy.gameObject;
    }

    static Transform Copy(Transform original, Transform parent)
    {
        var copy = new GameObject(original.gameObject.name).transform;
        copy.parentTransform = parent;
        copy.localPosition = parent == null ? original.position : original.localPosition;
        copy.localEulerAngles = original.localEulerAngles;
        copy.localScale = original.localScale;
        for (int i = 0; i < original.childCount; i++)
            Copy(original.GetChild(i), copy);
        copy.gameObject.SetActive(original.gameObject.activeSelf);
        return copy;
    }
}

public class GameObject : Object
{
    internal readonly List<Component> components = new List<Component>();
    public Transform transform { get; }
    public bool activeSelf { get; private set; } = true;

    public GameObject(string name = null)
    {
        this.name = name;
        transform = new Transform { gameObject = this };
        components.Add(transform);
        Engine.objects.Add(this);
    }

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        // The engine's serializer leaves no public list null.
        foreach (var field in typeof(T).GetFields())
            if (field.FieldType.IsGenericType && field.FieldType.GetGenericTypeDefinition() == typeof(List<>) && field.GetValue(component) == null)
                field.SetValue(component, Activator.CreateInstance(field.FieldType));
        components.Add(component);
        if (activeSelf) Engine.Enable(component);
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public void SetActive(bool value)
    {
        if (activeSelf == value) return;
        activeSelf = value;
        if (value) foreach (var component in components.ToArray()) Engine.Enable(component);
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Transform : Component
{
    readonly List<Transform> children = new List<Transform>();
    Transform parentValue;

    public Vector3 localPosition { get; set; }
    public Vector3 localEulerAngles { get; set; }
    public Vector3 localScale { get; set; } = Vector3.one;
    // Rotation is not composed through parents.
    public Vector3 eulerAngles { get => localEulerAngles; set => localEulerAngles = value; }
    public Quaternion rotation { get => Quaternion.Euler(localEulerAngles); set => localEulerAngles = value.eulerAngles; }
    public int childCount => children.Count;
    public Transform GetChild(int index) => children[index];

    public Vector3 position
    {
        get => parent == null ? localPosition : parent.position + localPosition;
        set => localPosition = parent == null ? value : value - parent.position;
    }

    // Setting the parent keeps the world position.
    public Transform parent
    {
        get => parentValue;
        set { var world = position; parentTransform = value; position = world; }
    }

    internal Transform parentTransform
    {
        set { parentValue?.children.Remove(this); parentValue = value; value?.children.Add(this); }
    }
}

public class MonoBehaviour : Component
{
    internal bool awoken, started;

    public void StartCoroutine(IEnumerator routine) => Engine.Resume(new Engine.Routine { steps = routine });
    public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0);
    public void InvokeRepeating(string methodName, float time, float repeatRate) =>
        Engine.timers.Add(new Engine.Timer { owner = this, method = methodName, due = Time.time + time, repeat = repeatRate });
}

// The host's side: the example and the tests run frames and clear the scene through it.
public static class Engine
{
    internal class Routine { public IEnumerator steps; public float due; public int frame; }
    internal class Timer { public MonoBehaviour owner; public string method; public float due, repeat; }

    internal static readonly List<GameObject> objects = new List<GameObject>();
    internal static readonly List<Timer> timers = new List<Timer>();
    static readonly List<Routine> routines = new List<Routine>();
    static int frame;

    // Opens a new, empty scene.
    public static void Clear()
    {
        objects.Clear();
        timers.Clear();
        routines.Clear();
        Input.EndFrame();
    }

    // Runs one frame of the given length: Start, Update, due invokes, then due coroutines.
    public static void RunFrame(float seconds)
    {
        frame++;
        Time.deltaTime = seconds * Time.timeScale;
        Time.time += Time.deltaTime;
        var scripts = objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
        foreach (var script in scripts.Where(s => !s.started)) { script.started = true; Call(script, "Start"); }
        foreach (var script in scripts) Call(script, "Update");
        foreach (var timer in timers.Where(t => t.due <= Time.time).ToList())
        {
            if (timer.repeat > 0) timer.due += timer.repeat;
            else timers.Remove(timer);
            Call(timer.owner, timer.method);
        }
        foreach (var routine in routines.Where(r => r.frame < frame && r.due <= Time.time).ToList())
        {
            routines.Remove(routine);
            Resume(routine);
        }
        Input.EndFrame();
    }

    internal static void Enable(Component component)
    {
        if (!(component is MonoBehaviour script)) return;
        if (!script.awoken) { script.awoken = true; Call(script, "Awake"); }
        Call(script, "OnEnable");
    }

    // Runs a coroutine up to its next yield: 0 resumes next frame, WaitForSeconds after that long.
    internal static void Resume(Routine routine)
    {
        try { if (!routine.steps.MoveNext()) return; }
        catch (Exception e) { Debug.Log(e); return; }
        routine.frame = frame;
        routine.due = Time.time + ((routine.steps.Current as WaitForSeconds)?.seconds ?? 0);
        routines.Add(routine);
    }

    // As the engine does, an exception in a script is logged and the frame goes on.
    static void Call(MonoBehaviour script, string method)
    {
        try { script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, null); }
        catch (TargetInvocationException e) { Debug.Log(e.InnerException); }
    }
}
