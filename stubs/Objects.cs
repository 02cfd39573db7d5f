// A plain stand-in for the Unity engine, not a rebuild: objects, messages, coroutines, physics and the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class GameObject
{
    public string name;
    public string tag = "Untagged";
    internal readonly List<Component> components = new List<Component>();

    public GameObject(string name) => this.name = name;

    public Transform transform { get; } = new Transform();
    public bool activeSelf { get; private set; } = true;

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T { gameObject = this };
        components.Add(component);
        // Unity sends Awake and then OnEnable when a component is added to an active object; this
        // stub never sends Awake.
        if (activeSelf)
        {
            (component as MonoBehaviour)?.Send("OnEnable");
        }
        return component;
    }

    /// <summary>
    /// Deactivating sends nothing here, while Unity sends OnDisable.
    /// </summary>
    public void SetActive(bool value)
    {
        bool enabling = value && !activeSelf;
        activeSelf = value;
        if (enabling)
        {
            SendMessage("OnEnable");
        }
    }

    public void SendMessage(string methodName, object value = null)
    {
        foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
        {
            behaviour.Send(methodName, value);
        }
    }
}

public class Transform
{
    public Vector3 position;
    public Quaternion rotation = Quaternion.Euler(0, 0, 0);
}

public class Component
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;

    public T GetComponent<T>() => gameObject.components.OfType<T>().FirstOrDefault();
}

public class Camera : Component
{
}

public class Collider : Component
{
}

public enum ForceMode
{
    Acceleration
}

public class Rigidbody : Component
{
    public Vector3 velocity;
    public bool useGravity = true;

    public void AddForce(Vector3 force, ForceMode mode) => velocity += Time.fixedDeltaTime * force;

    internal void Step()
    {
        if (useGravity)
        {
            velocity += Time.fixedDeltaTime * new Vector3(0, -9.81f, 0);
        }
        transform.position += Time.fixedDeltaTime * velocity;
    }
}

public class Animator : Component
{
    readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();

    /// <summary>
    /// The trigger stays true here until SetBool clears it; in Unity a trigger is cleared when a
    /// transition uses it.
    /// </summary>
    public void SetTrigger(string name) => parameters[name] = true;

    public void SetBool(string name, bool value) => parameters[name] = value;

    public bool GetBool(string name) => parameters.GetValueOrDefault(name);
}

public class WaitForSeconds
{
    internal readonly float seconds;

    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public class MonoBehaviour : Component
{
    // Each running coroutine, with the seconds before it resumes.
    readonly Dictionary<IEnumerator, float> routines = new Dictionary<IEnumerator, float>();
    bool started;

    internal object Send(string methodName, object value = null)
    {
        MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
        return method?.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
    }

    public void StartCoroutine(string methodName) => Resume((IEnumerator)Send(methodName));

    void Resume(IEnumerator routine)
    {
        if (routine.MoveNext())
        {
            routines[routine] = (routine.Current as WaitForSeconds)?.seconds ?? 0;
        }
        else
        {
            routines.Remove(routine);
        }
    }

    internal void StartOnce()
    {
        if (!started)
        {
            started = true;
            Send("Start");
        }
    }

    // Resumes each coroutine on the frame nearest to the end of its wait.
    internal void RunCoroutines()
    {
        foreach (IEnumerator routine in routines.Keys.ToList())
        {
            if ((routines[routine] -= Time.deltaTime) < Time.deltaTime / 2)
            {
                Resume(routine);
            }
        }
    }
}

public static class Time
{
    public static float fixedDeltaTime => 0.02f;
    /// <summary>
    /// Unity's deltaTime is the length of the last frame and varies; here every frame lasts exactly
    /// fixedDeltaTime, 0.02 s.
    /// </summary>
    public static float deltaTime => fixedDeltaTime;

    // The host's frame loop: runs the scene's active objects for whole frames of fixedDeltaTime.
    public static void Run(float seconds, params GameObject[] scene)
    {
        for (int frame = 0; frame < Math.Round(seconds / fixedDeltaTime); frame++)
        {
            ForEach<MonoBehaviour>(scene, behaviour => behaviour.StartOnce());
            ForEach<MonoBehaviour>(scene, behaviour => behaviour.Send("FixedUpdate"));
            ForEach<Rigidbody>(scene, body => body.Step());
            ForEach<MonoBehaviour>(scene, behaviour => behaviour.Send("Update"));
            ForEach<MonoBehaviour>(scene, behaviour => behaviour.RunCoroutines());
        }
    }

    static void ForEach<T>(GameObject[] scene, Action<T> action)
    {
        foreach (T component in scene.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<T>()).ToList())
        {
            action(component);
        }
    }
}
