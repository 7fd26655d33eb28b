// A plain stand-in for the Unity engine, not Unity's code: the members that src/ calls, a frame
// loop that sends the scripts their messages, and simple box physics.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public class Object
{
    /// <summary>
    /// Only this object's own components are copied, shallowly, and each animator starts empty;
    /// Unity also clones child objects and repoints references inside the copied hierarchy, while
    /// here children and fields such as an attack point still refer to the original's objects.
    /// </summary>
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        GameObject copy = (GameObject)original.MemberwiseClone();
        copy.components = original.components.Select(c => c is Animator ? new Animator() : (Component)c.MemberwiseClone()).ToList();
        copy.components.ForEach(c => c.gameObject = copy);
        copy.transform = copy.GetComponent<Transform>();
        copy.transform.parent = null;
        copy.transform.position = position;
        GameObject.all.Add(copy);
        return copy;
    }
}

public class GameObject : Object
{
    public static List<GameObject> all = new(); // the scene
    public string tag = "Untagged";
    public int layer;
    public bool activeSelf = true;
    public Transform transform;
    internal List<Component> components = new();

    /// <summary>
    /// The name is ignored here; Unity stores it as the object's name.
    /// </summary>
    public GameObject(string name)
    {
        transform = AddComponent<Transform>();
        all.Add(this);
    }

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public void SetActive(bool value) => activeSelf = value;
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;

    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Behaviour : Component
{
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
    /// <summary>
    /// Writes to the console, where Unity's print logs through Debug.Log.
    /// </summary>
    public static void print(object message) => Console.WriteLine(message);
}

public class Transform : Component
{
    public Transform parent;
    public Vector3 localPosition;

    public Vector3 position
    {
        get => parent == null ? localPosition : (Vector2)parent.position + localPosition;
        set => localPosition = parent == null ? value : (Vector2)value - parent.position;
    }
}

public struct Vector2
{
    public float x, y;

    public Vector2(float x, float y)
    {
        this.x = x;
        this.y = y;
    }

    public static Vector2 up => new Vector2(0, 1);
    public static Vector2 down => new Vector2(0, -1);

    public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
    public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
    public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
    public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    public static implicit operator Vector3(Vector2 v) => new Vector3 { x = v.x, y = v.y };
}

public struct Vector3
{
    public float x, y, z;
}

public struct Quaternion
{
    public static Quaternion identity;
}

public enum ForceMode2D
{
    Impulse
}

public class Rigidbody2D : Component
{
    public Vector2 velocity;

    public void AddForce(Vector2 force, ForceMode2D mode) => velocity += force; // an impulse on a mass of 1
}

public class SpriteRenderer : Component
{
    public bool flipX;
}

public class Animator : Behaviour
{
    Dictionary<string, bool> bools = new();
    internal HashSet<string> triggers = new();

    public void SetBool(string name, bool value) => bools[name] = value;
    public bool GetBool(string name) => triggers.Contains(name) || bools.GetValueOrDefault(name);
    public void SetTrigger(string name) => triggers.Add(name);
}

public class Collider2D : Behaviour
{
    public bool isTrigger;
}

public class BoxCollider2D : Collider2D
{
    public Vector2 size = new Vector2(1, 1);

    // The distance to a box of this centre and size: 0 where they touch, below 0 where they overlap.
    internal float Distance(Vector2 center, Vector2 otherSize)
    {
        Vector2 p = transform.position;
        float x = Math.Abs(p.x - center.x) - (size.x + otherSize.x) / 2, y = Math.Abs(p.y - center.y) - (size.y + otherSize.y) / 2;
        return x < 0 && y < 0 ? Math.Max(x, y) : MathF.Sqrt(MathF.Pow(Math.Max(x, 0), 2) + MathF.Pow(Math.Max(y, 0), 2));
    }
}

public struct RaycastHit2D
{
    public Collider2D collider;

    public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
}

public struct LayerMask
{
    public int value;

    public static implicit operator int(LayerMask mask) => mask.value;
}

public static class Physics2D
{
    /// <summary>
    /// Returns the first live box the segment touches, in scene order, where Unity returns the
    /// nearest hit along the ray.
    /// </summary>
    public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
    {
        // The box the segment spans: exact for a ray along an axis.
        Vector2 size = new Vector2(Math.Abs(direction.x), Math.Abs(direction.y)) * distance;
        Vector2 center = origin + direction * (distance / 2);
        return new() { collider = Engine.Live<BoxCollider2D>().FirstOrDefault(c => c.Distance(center, size) <= 0) };
    }

    public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask)
    {
        return Engine.Live<BoxCollider2D>().Where(c => (layerMask & 1 << c.gameObject.layer) != 0 && c.Distance(point, new Vector2()) <= radius).ToArray();
    }
}

public enum KeyCode
{
    Space,
    W
}

public static class Input
{
    public static HashSet<string> keys = new(); // set by the host each frame

    public static bool GetKeyDown(string name) => keys.Contains(name);
    public static bool GetKeyDown(KeyCode key) => keys.Contains(key.ToString().ToLower());
    /// <summary>
    /// The axis name is ignored: d and a give 1 and -1 for any axis, while Unity reads the named
    /// axis from its input settings.
    /// </summary>
    public static float GetAxisRaw(string axisName) => (keys.Contains("d") ? 1 : 0) - (keys.Contains("a") ? 1 : 0);
}

public static class Time
{
    public static float deltaTime = 0.02f, fixedDeltaTime = 0.02f;
}

public static class Application
{
    public static bool quitRequested; // the host ends its run

    public static void Quit() => quitRequested = true;
}

public class RangeAttribute : Attribute
{
    /// <summary>
    /// The bounds are dropped; Unity's attribute keeps them as min and max for the inspector.
    /// </summary>
    public RangeAttribute(float min, float max)
    {
    }
}

public class SerializeField : Attribute
{
}

// The frame loop: the host calls Frame, shows the scene, then EndFrame.
public static class Engine
{
    static HashSet<MonoBehaviour> awoken = new(), started = new();
    static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new();

    internal static IEnumerable<T> Live<T>() where T : Component => GameObject.all.ToList().Where(g => g.activeSelf).SelectMany(g => g.components.OfType<T>()).Where(c => !(c is Behaviour b) || b.enabled);

    static void Send(IEnumerable<MonoBehaviour> behaviours, string message, params object[] args)
    {
        foreach (MonoBehaviour behaviour in behaviours)
        {
            behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, args);
        }
    }

    public static void Frame()
    {
        Send(Live<MonoBehaviour>().Where(awoken.Add), "Awake");
        Send(Live<MonoBehaviour>().Where(started.Add), "Start");
        Send(Live<MonoBehaviour>(), "FixedUpdate");
        Step();
        Send(Live<MonoBehaviour>(), "Update");
    }

    static void Step()
    {
        foreach (Rigidbody2D body in Live<Rigidbody2D>())
        {
            BoxCollider2D own = body.GetComponent<BoxCollider2D>();
            body.velocity.y -= 9.81f * Time.fixedDeltaTime;
            Vector2 last = body.transform.position, next = last + body.velocity * Time.fixedDeltaTime;
            if (Live<BoxCollider2D>().Any(c => c != own && !c.isTrigger && c.Distance(next, own.size) < 0))
            {
                next.y = last.y;
                body.velocity.y = 0;
            }
            body.transform.position = next;
        }
        List<BoxCollider2D> colliders = Live<BoxCollider2D>().ToList();
        HashSet<(BoxCollider2D, BoxCollider2D)> now = colliders.SelectMany((a, i) => colliders.Skip(i + 1)
            .Where(b => (a.isTrigger || b.isTrigger) && a.Distance(b.transform.position, b.size) < 0).Select(b => (a, b))).ToHashSet();
        foreach ((BoxCollider2D a, BoxCollider2D b) in now.Except(touching))
        {
            Send(Live<MonoBehaviour>().Where(m => m.gameObject == a.gameObject), "OnTriggerEnter2D", b);
            Send(Live<MonoBehaviour>().Where(m => m.gameObject == b.gameObject), "OnTriggerEnter2D", a);
        }
        touching = now;
    }

    public static void EndFrame()
    {
        foreach (Animator animator in Live<Animator>())
        {
            animator.triggers.Clear();
        }
        if (SceneManager.loadedScene >= 0)
        {
            GameObject.all.Clear();
        }
    }
}
