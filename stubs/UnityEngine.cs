// Stand-in for the Unity engine: only what the game's scripts call, and the plain engine work
// they rely on (objects in one loaded scene, frames, coroutines, input set by the host).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public class Object
{
    public static T FindObjectOfType<T>() where T : Object =>
        Engine.Shown().SelectMany(o => o.components).OfType<T>().FirstOrDefault();

    /// <summary>
    /// Removes the object from the scene at once, while Unity waits until the end of the frame.
    /// Unity also destroys a component passed to it, which here does nothing.
    /// </summary>
    public static void Destroy(Object obj) => Engine.scene.Remove(obj as GameObject);

    /// <summary>
    /// Copies only the object's own components, shallowly, and none of its children, and ignores
    /// instantiateInWorldSpace. Unity clones the whole hierarchy.
    /// </summary>
    public static GameObject Instantiate(GameObject original, Transform parent, bool instantiateInWorldSpace)
    {
        var copy = new GameObject(original.name) { tag = original.tag };
        copy.transform.parent = parent;
        copy.transform.localPosition = original.transform.localPosition;
        foreach (var c in original.components.Skip(1)) copy.Add((Component)c.MemberwiseClone());
        return copy;
    }
}

public class GameObject : Object
{
    public string name, tag = "Untagged";
    public bool activeSelf = true;
    internal readonly List<Component> components = new();
    public readonly Transform transform;

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        Engine.scene.Add(this);
    }

    public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    public T AddComponent<T>() where T : Component, new() => (T)Add(new T());

    internal Component Add(Component component)
    {
        component.gameObject = this;
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public void SetActive(bool value) => activeSelf = value;

    /// <summary>
    /// An undefined tag gives an empty array here, while Unity throws.
    /// </summary>
    public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Shown().Where(o => o.tag == tag).ToArray();
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;
}

public class Transform : Component
{
    public Transform parent;
    public Vector3 localPosition;
    Vector3 angles;

    public Vector3 position => parent == null ? localPosition : parent.position + localPosition;

    public Vector3 eulerAngles
    {
        get => angles;
        set => angles = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z));
    }

    public void Rotate(Vector3 eulers) => eulerAngles = angles + eulers;

    static float Wrap(float angle) => (angle % 360 + 360) % 360;
}

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public static Vector3 left => new Vector3(-1, 0, 0);
    public static Vector3 up => new Vector3(0, 1, 0);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
}

public class MonoBehaviour : Component
{
    internal bool awoken, started;
    readonly Dictionary<IEnumerator, float> routines = new();

    // Runs to the first yield; then waits a frame, or the seconds of a WaitForSeconds.
    public void StartCoroutine(IEnumerator routine)
    {
        if (routine.MoveNext())
            routines[routine] = Engine.time + (routine.Current is WaitForSeconds wait ? wait.seconds : Time.deltaTime);
    }

    public void StopAllCoroutines() => routines.Clear();

    internal void Resume()
    {
        foreach (var (routine, at) in routines.ToList())
            if (at <= Engine.time + Time.deltaTime / 2 && routines.Remove(routine)) StartCoroutine(routine);
    }

    internal void Call(string method) =>
        GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
}

// The player loop: the loaded scene's objects, and one frame at a time.
public static class Engine
{
    public static readonly List<GameObject> scene = new();
    internal static float time;

    internal static IEnumerable<GameObject> Shown() => scene.Where(o => o.activeInHierarchy);

    static List<MonoBehaviour> Scripts() => Shown().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

    public static void Frame()
    {
        time += Time.deltaTime;
        Begin();
        foreach (var script in Scripts())
            if (script.gameObject.activeInHierarchy && scene.Contains(script.gameObject)) script.Call("Update");
        foreach (var script in Scripts()) script.Resume();
        Input.mouseDown = false;
        Input.axes.Clear();
        if (SceneManager.loading is string name)
        {
            SceneManager.loading = null;
            scene.Clear();
            SceneManager.builders[name]();
            Begin();
        }
    }

    // Awake, then Start, once for each script, in the order its objects were made.
    static void Begin()
    {
        var scripts = Scripts();
        foreach (var script in scripts.Where(s => !s.awoken)) { script.awoken = true; script.Call("Awake"); }
        foreach (var script in scripts.Where(s => !s.started)) { script.started = true; script.Call("Start"); }
    }
}

public static class Time
{
    /// <summary>
    /// A fixed 0.02 s every frame, where Unity measures the real time between frames.
    /// </summary>
    public static float deltaTime => 0.02f;
}

public static class Input
{
    public static bool mouseDown;
    public static Vector3 mousePosition;
    public static readonly Dictionary<string, float> axes = new();
    public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
    public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
}

public enum CursorLockMode { None, Locked }

public static class Cursor
{
    public static bool visible = true;
    public static CursorLockMode lockState;
}

public class Camera : Component
{
    /// <summary>
    /// Gives any shown camera, tagged or not, while Unity's gives the first enabled camera tagged
    /// MainCamera.
    /// </summary>
    public static Camera main => FindObjectOfType<Camera>();

    // The screen point is an offset from the camera; the ray looks along z.
    public Ray ScreenPointToRay(Vector3 pos) => new Ray { origin = transform.position + new Vector3(pos.x, pos.y, 0) };
}

public struct Ray { public Vector3 origin; }

public struct RaycastHit
{
    public Collider collider;
    public Transform transform => collider.transform;
}

public class Collider : Component { }

public static class Physics
{
    // The nearest active collider ahead within half a unit of the ray.
    public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
    {
        hitInfo = default;
        foreach (var collider in Engine.Shown().Select(o => o.GetComponent<Collider>()).Where(c => c != null))
        {
            Vector3 p = collider.transform.position;
            float distance = p.z - ray.origin.z;
            if (Math.Abs(p.x - ray.origin.x) <= 0.5f && Math.Abs(p.y - ray.origin.y) <= 0.5f && distance >= 0 && distance <= maxDistance)
            {
                maxDistance = distance;
                hitInfo.collider = collider;
            }
        }
        return hitInfo.collider != null;
    }
}

public class Animator : Component
{
    public readonly Dictionary<string, object> parameters = new();
    public void SetBool(string name, bool value) => parameters[name] = value;
    public void SetInteger(string name, int value) => parameters[name] = value;
}

public class AudioSource : Component
{
    public int plays;
    public void Play() => plays++;
}

public class ParticleSystem : Component
{
    public bool isEmitting;
    public EmissionModule emission => new EmissionModule { system = this };

    public struct EmissionModule
    {
        internal ParticleSystem system;
        public bool enabled { set => system.isEmitting = value; }
    }
}

public class Canvas : Component { }

public class WaitForSeconds
{
    internal readonly float seconds;
    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public static class Random
{
    static System.Random random = new();
    public static void InitState(int seed) => random = new System.Random(seed);
    public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public static class Application
{
    public static event Action quitting;
    public static void Quit() => quitting?.Invoke();
}

public class SerializeField : Attribute { }

public class TextAreaAttribute : Attribute
{
    public TextAreaAttribute(int minLines, int maxLines) { }
}
