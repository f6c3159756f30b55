// A plain stand-in for the Unity engine, which does not run here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

#pragma warning disable CS0660, CS0661, CS9113
public class Object
{
    bool destroyed;

    /// <summary>
    /// Takes effect at once, so == null turns true immediately; Unity destroys the object after the
    /// current Update loop.
    /// </summary>
    public static void Destroy(Object obj) => obj.destroyed = true;

    public static bool operator ==(Object a, Object b) => a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);

    public static bool operator !=(Object a, Object b) => !(a == b);
}

public class GameObject : Object
{
    /// <summary>
    /// Any tag is accepted here; Unity throws for an undefined tag.
    /// </summary>
    public string tag = "Untagged";
    public Transform transform;
    readonly List<Component> components = new();

    public GameObject() => transform = AddComponent<Transform>();

    public bool activeSelf { get; private set; } = true;

    public void SetActive(bool value) => activeSelf = value;

    public bool CompareTag(string value) => tag == value;

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T { gameObject = this };
        components.Add(component);
        Engine.Send(component, "Awake");
        return component;
    }

    public T GetComponent<T>() => GetComponents<T>().FirstOrDefault();

    public T[] GetComponents<T>() => components.OfType<T>().ToArray();
}

public class Component : Object
{
    public GameObject gameObject;

    public Transform transform => gameObject.transform;

    public T GetComponent<T>() => gameObject.GetComponent<T>();

    public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

    public T[] GetComponentsInChildren<T>() =>
        gameObject.GetComponents<T>().Concat(transform.children.SelectMany(child => child.GetComponentsInChildren<T>())).ToArray();
}

public class Transform : Component
{
    /// <summary>
    /// Zero by default here; Unity starts a new Transform at scale one.
    /// </summary>
    public Vector3 localScale;
    internal readonly List<Transform> children = new();

    /// <summary>
    /// Never detaches from a previous parent, unlike Unity.
    /// </summary>
    public void SetParent(Transform parent) => parent.children.Add(this);
}

public class Behaviour : Component
{
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
    internal bool started;
    internal readonly List<IEnumerator> routines = new();

    public void StartCoroutine(IEnumerator routine)
    {
        if (routine.MoveNext())
        {
            routines.Add(routine);
        }
    }
}

public class Collider2D : Behaviour;

public class Rigidbody2D : Component;

public class SpriteRenderer : Component
{
    public Color color = new(1, 1, 1, 1);
}

public class Collision2D
{
    public GameObject gameObject;
}

public class WaitForSeconds(float seconds)
{
    internal float seconds = seconds;
}

public class HeaderAttribute(string header) : Attribute;

public record struct Vector3(float x, float y, float z)
{
    public static Vector3 zero => default;
}

public record struct Color(float r, float g, float b, float a)
{
    public static Color clear => default;
}

public record struct Keyframe(float time, float value);

public class AnimationCurve(params Keyframe[] keys)
{
    public float Evaluate(float time)
    {
        for (int i = 0; i < keys.Length; i++)
        {
            if (time <= keys[i].time)
            {
                // Linear between keys here, unlike Unity's tangent-based curves: keys (0,1),(1,0)
                // give 0.75 at time 0.25.
                return i == 0 ? keys[0].value : keys[i - 1].value + (keys[i].value - keys[i - 1].value) * (time - keys[i - 1].time) / (keys[i].time - keys[i - 1].time);
            }
        }
        return keys[^1].value;
    }
}

public static class Mathf
{
    public static float Clamp01(float value) => Math.Clamp(value, 0f, 1f);
}

public static class Time
{
    public static float deltaTime;
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public static class Engine
{
    public static void Frame(float deltaTime, params GameObject[] objects)
    {
        Time.deltaTime = deltaTime;
        foreach (GameObject gameObject in objects.Where(gameObject => gameObject != null && gameObject.activeSelf))
        {
            foreach (MonoBehaviour behaviour in gameObject.GetComponents<MonoBehaviour>())
            {
                if (!behaviour.started)
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
                // Update runs even when the behaviour is disabled; Unity skips disabled
                // behaviours.
                Send(behaviour, "Update");
                foreach (IEnumerator routine in behaviour.routines.ToArray())
                {
                    if (!(routine.Current is WaitForSeconds wait && (wait.seconds -= deltaTime) > 0) && !routine.MoveNext())
                    {
                        behaviour.routines.Remove(routine);
                    }
                }
            }
        }
    }

    public static void Send(Component target, string message, object value = null) =>
        target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            ?.Invoke(target, value == null ? null : new[] { value });
}
