// A stand-in for the Unity engine, not the engine itself: only the members that the game's scripts,
// the example and the tests call. Engine plays the engine's player loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UnityEngine;

public class Object
{
    public string name;

    /// <summary>Copies serialized fields; those into the original's tree point into the copy's.</summary>
    public static GameObject Instantiate(GameObject original, Transform parent)
    {
        var map = new Dictionary<object, object>();
        GameObject copy = Copy(original, parent, map);
        copy.name = original.name + "(Clone)";
        foreach (KeyValuePair<object, object> pair in map.Where(p => p.Key is Component and not Transform))
        {
            foreach (FieldInfo field in pair.Key.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (field.IsPublic || field.IsDefined(typeof(SerializeField)))
                    field.SetValue(pair.Value, Remap(field.GetValue(pair.Key), map));
            }
        }
        Engine.Wake();
        return copy;
    }

    static GameObject Copy(GameObject original, Transform parent, Dictionary<object, object> map)
    {
        var copy = new GameObject(original.name) { activeSelf = original.activeSelf };
        copy.transform.position = original.transform.position;
        copy.transform.SetParent(parent);
        map[original] = copy;
        map[original.transform] = copy.transform;
        foreach (Component component in original.components.Skip(1))
            map[component] = copy.Attach((Component)Activator.CreateInstance(component.GetType()));
        foreach (Transform child in original.transform.children)
            Copy(child.gameObject, copy.transform, map);
        return copy;
    }

    static object Remap(object value, Dictionary<object, object> map)
    {
        if (value is UnityEvent unityEvent)
        {
            var copy = new UnityEvent();
            foreach (UnityAction call in unityEvent.calls)
                copy.AddListener(call.Target != null && map.TryGetValue(call.Target, out object target)
                    ? (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), target, call.Method) : call);
            return copy;
        }
        return value != null && map.TryGetValue(value, out object mapped) ? mapped : value;
    }

    /// <summary>
    /// Here the copy keeps the original's name and shares its reference fields, such as lists;
    /// Unity appends (Clone) to the name and copies serialized fields.
    /// </summary>
    public static T Instantiate<T>(T original) where T : Object => (T)original.MemberwiseClone();

    /// <summary>Takes effect at the end of the frame.</summary>
    public static void Destroy(Object obj) => Engine.destroyed.Add((GameObject)obj);

    /// <summary>
    /// Only a GameObject is accepted here, whereas Unity also takes a component and keeps that
    /// component's object.
    /// </summary>
    public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;

    public static T FindObjectOfType<T>() where T : Object => Engine.Live<T>().FirstOrDefault();
}

public class GameObject : Object
{
    internal readonly List<Component> components = new();
    internal bool kept;

    public GameObject(string name)
    {
        this.name = name;
        Attach(new Transform());
        Engine.objects.Add(this);
    }

    public Transform transform => (Transform)components[0];
    public bool activeSelf { get; internal set; } = true;
    public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public T AddComponent<T>() where T : Component, new() => (T)Attach(new T());

    /// <summary>Calls OnDisable, or Awake and OnEnable, of the behaviours under it at once.</summary>
    public void SetActive(bool value)
    {
        bool was = activeInHierarchy;
        activeSelf = value;
        if (was && !activeInHierarchy)
        {
            foreach (MonoBehaviour behaviour in Tree().SelectMany(o => o.components).OfType<MonoBehaviour>())
                behaviour.Disable();
        }
        Engine.Wake();
    }

    internal Component Attach(Component component)
    {
        component.gameObject = this;
        components.Add(component);
        return component;
    }

    internal IEnumerable<GameObject> Tree() => transform.children.SelectMany(child => child.gameObject.Tree()).Prepend(this);
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;

    public T GetComponent<T>() => gameObject.GetComponent<T>();

    /// <summary>Includes this object's own components.</summary>
    public T[] GetComponentsInChildren<T>() => gameObject.Tree().SelectMany(o => o.components).OfType<T>().ToArray();
}

public class Transform : Component
{
    internal readonly List<Transform> children = new();
    public Vector3 position;
    public Transform parent { get; private set; }
    public int childCount => children.Count;

    public Transform GetChild(int index) => children[index];

    public void SetParent(Transform newParent)
    {
        parent?.children.Remove(this);
        parent = newParent;
        newParent?.children.Add(this);
    }
}

public class MonoBehaviour : Component
{
    internal bool awoken, enabled, started;
    readonly List<(string name, IEnumerator routine)> routines = new();

    /// <summary>Runs the method up to its first yield, then once a frame.</summary>
    public void StartCoroutine(string methodName)
    {
        var routine = (IEnumerator)Call(methodName);
        if (routine.MoveNext())
            routines.Add((methodName, routine));
    }

    public void StopCoroutine(string methodName) => routines.RemoveAll(r => r.name == methodName);

    /// <summary>Calls a message by name, whatever its access, as the engine does.</summary>
    internal object Call(string message) => GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
        ?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);

    /// <summary>
    /// Any yielded value, WaitForEndOfFrame included, resumes the routine in the next frame's
    /// resume pass; Unity waits as the yielded instruction says, which for WaitForEndOfFrame is
    /// after rendering.
    /// </summary>
    internal void Resume() => routines.RemoveAll(r => !r.routine.MoveNext());

    internal void Disable()
    {
        if (enabled)
        {
            enabled = false;
            Call("OnDisable");
        }
    }
}

public class ScriptableObject : Object
{
    /// <summary>
    /// Unity logs a warning for a ScriptableObject made with new rather than throwing.
    /// </summary>
    protected ScriptableObject() => throw new InvalidOperationException("not made by the engine");

    /// <summary>Runs no constructor, as when the engine loads an asset.</summary>
    public static T CreateInstance<T>() where T : ScriptableObject => (T)RuntimeHelpers.GetUninitializedObject(typeof(T));
}

public class Sprite : Object { }

public class Canvas : Component { }

public class Rigidbody2D : Component
{
    public Vector2 velocity;
}

public class Animator : Component
{
    public HashSet<string> triggers { get; } = new();

    /// <summary>
    /// Triggers are only recorded here and are never consumed or reset, unlike Unity, where a
    /// transition consumes a trigger.
    /// </summary>
    public void SetTrigger(string name) => triggers.Add(name);
}

public struct Vector2(float x, float y)
{
    public float x = x, y = y;
}

public struct Vector3(float x, float y, float z)
{
    public float x = x, y = y, z = z;
}

public struct Color(float r, float g, float b, float a)
{
    public float r = r, g = g, b = b, a = a;
}

public static class Mathf
{
    public static int RoundToInt(float f) => (int)Math.Round(f);
}

public static class Random
{
    static readonly System.Random generator = new();

    /// <summary>
    /// This version never returns the maximum, because NextDouble is always below 1; Unity's float
    /// Range can return it.
    /// </summary>
    public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)generator.NextDouble() * (maxInclusive - minInclusive);
}

public static class Time
{
    /// <summary>
    /// This value is fixed and can be set here, whereas in Unity it is read-only and measured each
    /// frame.
    /// </summary>
    public static float deltaTime = 1f / 60f;
}

public static class Input
{
    /// <summary>Holds for one frame.</summary>
    public static bool anyKeyDown;
}

public static class Application
{
    public static bool quitAsked;

    /// <summary>
    /// This only sets the flag that the example and the tests read, whereas Unity closes the
    /// player.
    /// </summary>
    public static void Quit() => quitAsked = true;
}

public class WaitForEndOfFrame { }

public class SerializeField : Attribute { }

public class CreateAssetMenuAttribute : Attribute
{
    public string fileName, menuName;
}

/// <summary>The engine's part: the build's scenes, the frame in the engine's order, and clicks.</summary>
public static class Engine
{
    /// <summary>Every live object, in the order it was made.</summary>
    public static readonly List<GameObject> objects = new();
    internal static readonly List<GameObject> destroyed = new();
    internal static readonly List<(string name, Action build)> scenes = new();
    internal static int activeScene = -1, loading = -1;
    static bool building;

    /// <summary>Adds the next scene of the build order and the code that builds it.</summary>
    public static void AddScene(string name, Action build) => scenes.Add((name, build));

    /// <summary>A new engine: no objects, scenes, input or selection.</summary>
    public static void Reset()
    {
        objects.Clear();
        destroyed.Clear();
        scenes.Clear();
        activeScene = loading = -1;
        Input.anyKeyDown = Application.quitAsked = false;
        Time.deltaTime = 1f / 60f;
        EventSystem.current = new EventSystem();
    }

    /// <summary>Selects the object and clicks it: its Button, then its pointer-down handlers.</summary>
    public static void Click(GameObject target)
    {
        EventSystem.current.SetSelectedGameObject(target);
        target.GetComponent<Button>()?.onClick.Invoke();
        foreach (IPointerDownHandler handler in target.components.OfType<IPointerDownHandler>().ToArray())
            handler.OnPointerDown(new PointerEventData());
    }

    public static void Frame()
    {
        if (loading >= 0)
        {
            foreach (GameObject root in objects.Where(o => o.transform.parent == null && !o.kept).ToArray())
                Remove(root);
            activeScene = loading;
            loading = -1;
            building = true;
            scenes[activeScene].build();
            building = false;
        }
        Wake();
        for (bool any = true; any;)
        {
            any = false;
            foreach (MonoBehaviour behaviour in Live<MonoBehaviour>().Where(b => b.enabled && !b.started))
            {
                behaviour.started = any = true;
                behaviour.Call("Start");
            }
        }
        foreach (MonoBehaviour behaviour in Live<MonoBehaviour>().Where(b => b.enabled && b.started))
            behaviour.Call("Update");
        foreach (MonoBehaviour behaviour in Live<MonoBehaviour>().Where(b => b.enabled))
            behaviour.Resume();
        // Bodies move by their velocity alone, with no gravity or collisions, whereas Unity
        // applies gravity to a dynamic body by default.
        foreach (Rigidbody2D body in Live<Rigidbody2D>())
        {
            Vector3 p = body.transform.position;
            body.transform.position = new Vector3(p.x + body.velocity.x * Time.deltaTime, p.y + body.velocity.y * Time.deltaTime, p.z);
        }
        foreach (GameObject gone in destroyed.ToArray())
            Remove(gone);
        destroyed.Clear();
        Input.anyKeyDown = false;
    }

    /// <summary>Awake, once, and OnEnable for each behaviour that became active.</summary>
    internal static void Wake()
    {
        if (building)
            return;
        foreach (MonoBehaviour behaviour in Live<MonoBehaviour>().Where(b => !b.enabled))
        {
            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                behaviour.Call("Awake");
            }
            behaviour.enabled = true;
            behaviour.Call("OnEnable");
        }
    }

    internal static IEnumerable<T> Live<T>() => objects.ToArray().Where(o => o.activeInHierarchy).SelectMany(o => o.components.ToArray()).OfType<T>();

    static void Remove(GameObject root)
    {
        foreach (GameObject gone in root.Tree().ToArray())
        {
            foreach (MonoBehaviour behaviour in gone.components.OfType<MonoBehaviour>())
                behaviour.Disable();
            objects.Remove(gone);
        }
        root.transform.SetParent(null);
    }
}
