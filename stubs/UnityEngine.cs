// A plain stand-in for the Unity engine: only the members that the scripts in src/ call, and the engine's own part
// that they rely on (frames, messages, a plain physics step with collisions, prefabs, scenes). It draws nothing.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public string name;

    // Copies the object, its tag and its components with their field values, as from a prefab.
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        // The copy keeps the original name, while Unity's Instantiate adds "(Clone)".
        GameObject copy = new GameObject(original.name) { tag = original.tag, activeSelf = original.activeSelf };
        copy.components = original.components.Select(c => (Component)c.MemberwiseClone()).ToList();
        foreach (Component c in copy.components)
        {
            c.gameObject = copy;
        }
        copy.transform = copy.GetComponent<Transform>();
        copy.transform.position = position;
        return copy;
    }

    public static void Destroy(Object obj)
    {
        Engine.doomed.Add(obj);
    }
}

public class GameObject : Object
{
    public string tag;
    public bool activeSelf = true;
    public Transform transform;
    public List<Component> components = new List<Component>();

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        Engine.objects.Add(this);
    }

    // A UI object's transform is a RectTransform.
    public T AddComponent<T>() where T : Component, new()
    {
        T c = new T { gameObject = this };
        components.Add(c);
        if (c is UI.Graphic)
        {
            components[0] = transform = new RectTransform { gameObject = this };
        }
        return c;
    }

    public T GetComponent<T>()
    {
        return components.OfType<T>().FirstOrDefault();
    }

    public void SetActive(bool value)
    {
        // This only sets the flag, while Unity also calls OnEnable or OnDisable.
        activeSelf = value;
    }

    public bool CompareTag(string tag)
    {
        return this.tag == tag;
    }
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform { get { return gameObject.transform; } }

    public T GetComponent<T>()
    {
        return gameObject.GetComponent<T>();
    }
}

public class MonoBehaviour : Component
{
    internal bool started;
}

public class Transform : Component
{
    public Vector3 position, localScale;
}

public class RectTransform : Transform
{
}

// A position set here is applied at the next physics step.
public class Rigidbody2D : Component
{
    public Vector2 velocity;
    internal Vector2? next;
    public Vector2 position { set { next = value; } }
}

public class BoxCollider2D : Component
{
    public Vector2 size;
}

public class Collision2D
{
    public GameObject gameObject;
}

public class AudioSource : Component
{
    public float pitch;

    /// <summary>
    /// Plays nothing here.
    /// </summary>
    public void Play()
    {
    }
}

public class Camera : Component
{
    public Color backgroundColor;
}

public class SpriteRenderer : Component
{
    public Color color;
}

public struct Vector2
{
    public float x, y;
    public static Vector2 zero, up = new Vector2(0, 1), down = new Vector2(0, -1);

    public Vector2(float x, float y)
    {
        this.x = x;
        this.y = y;
    }

    public Vector2 normalized
    {
        get
        {
            float m = MathF.Sqrt(x * x + y * y);
            return m > 1e-5f ? new Vector2(x / m, y / m) : zero;
        }
    }

    public static Vector2 operator *(Vector2 v, float d)
    {
        return new Vector2(v.x * d, v.y * d);
    }

    public static Vector2 Lerp(Vector2 a, Vector2 b, float t)
    {
        t = Math.Clamp(t, 0, 1);
        return new Vector2(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t);
    }

    public static implicit operator Vector3(Vector2 v)
    {
        return new Vector3(v.x, v.y, 0);
    }

    public static implicit operator Vector2(Vector3 v)
    {
        return new Vector2(v.x, v.y);
    }
}

public struct Vector3
{
    public float x, y, z;
    public static Vector3 zero;

    public Vector3(float x, float y, float z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }
}

public struct Quaternion
{
    /// <summary>
    /// All zeros here, while Unity's identity is (0, 0, 0, 1).
    /// </summary>
    public static Quaternion identity;
}

public struct Color
{
    public float r, g, b, a;

    public Color(float r, float g, float b, float a = 1)
    {
        this.r = r;
        this.g = g;
        this.b = b;
        this.a = a;
    }
}

public static class Random
{
    static System.Random random = new System.Random();

    public static float Range(float min, float max)
    {
        // Max is never reached here, while Unity's float Range includes it.
        return min + (float)random.NextDouble() * (max - min);
    }
}

public static class Time
{
    public static float timeScale = 1;
    /// <summary>
    /// This is fixed per frame here, while in Unity, Update sees the real frame time.
    /// </summary>
    public static float deltaTime { get { return 0.02f * timeScale; } }
}

public static class Input
{
    public static HashSet<string> keys = new HashSet<string>();

    public static bool GetKey(string name)
    {
        return keys.Contains(name);
    }
}

// A level loads at the end of the frame; level 0 is the first of Engine.scenes.
public static class Application
{
    public static string loadedLevelName;

    public static void LoadLevel(int index)
    {
        Engine.next = index;
    }

    public static void LoadLevel(string name)
    {
        Engine.next = Array.FindIndex(Engine.scenes, s => s.name == name);
    }
}

// The engine's loop: the scenes that can be loaded, the objects of the loaded one, and the frames.
public static class Engine
{
    public static (string name, Action build)[] scenes;
    public static List<GameObject> objects = new List<GameObject>();
    internal static List<Object> doomed = new List<Object>();
    internal static int next = -1;
    static List<(GameObject, GameObject)> touching = new List<(GameObject, GameObject)>();

    public static void Load(int index)
    {
        next = -1;
        objects.Clear();
        Application.loadedLevelName = scenes[index].name;
        scenes[index].build();
        Send("Awake");
    }

    // One frame of 0.02 s: FixedUpdate and the physics step (none while timeScale is 0), Update, then what it destroyed and loaded.
    public static void Frame()
    {
        if (Time.timeScale > 0)
        {
            Send("FixedUpdate");
            Step();
        }
        Send("Update");
        foreach (Object o in doomed)
        {
            objects.Remove(o as GameObject);
            (o as Component)?.gameObject.components.Remove((Component)o);
        }
        doomed.Clear();
        if (next >= 0)
        {
            Load(next);
        }
    }

    static void Send(string message)
    {
        foreach (GameObject o in objects.Where(o => o.activeSelf).ToArray())
        {
            Send(o, message);
        }
    }

    // Calls the message, private ones too, on each behaviour of the object, after its Start if that has not run yet
    // (a loaded scene's behaviours start with Awake, before the scene is first shown).
    static void Send(GameObject o, string message, params object[] args)
    {
        foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>())
        {
            BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            if (!b.started)
            {
                b.started = true;
                b.GetType().GetMethod("Start", flags)?.Invoke(b, null);
            }
            b.GetType().GetMethod(message, flags)?.Invoke(b, args);
        }
    }

    // Moves each body by its velocity; each pair of boxes that begin to touch gets OnCollisionEnter2D on both objects.
    static void Step()
    {
        GameObject[] active = objects.Where(o => o.activeSelf).ToArray();
        // Velocity alone moves a body here, while Unity's dynamic Rigidbody2D also falls under
        // gravity by default.
        foreach (Rigidbody2D rb in active.Select(o => o.GetComponent<Rigidbody2D>()).Where(rb => rb != null))
        {
            Vector2 p = rb.next ?? rb.transform.position;
            rb.transform.position = new Vector2(p.x + rb.velocity.x * Time.deltaTime, p.y + rb.velocity.y * Time.deltaTime);
            rb.next = null;
        }
        GameObject[] boxes = active.Where(o => o.GetComponent<BoxCollider2D>() != null).ToArray();
        List<(GameObject, GameObject)> now = new List<(GameObject, GameObject)>();
        foreach (GameObject a in boxes)
        {
            foreach (GameObject b in boxes.Skip(Array.IndexOf(boxes, a) + 1))
            {
                Vector2 sa = a.GetComponent<BoxCollider2D>().size, sb = b.GetComponent<BoxCollider2D>().size;
                Vector3 pa = a.transform.position, pb = b.transform.position;
                // Overlapping bodies pass through each other here, while Unity's physics pushes
                // dynamic ones apart.
                if (Math.Abs(pa.x - pb.x) * 2 < sa.x + sb.x && Math.Abs(pa.y - pb.y) * 2 < sa.y + sb.y)
                {
                    now.Add((a, b));
                    if (!touching.Contains((a, b)))
                    {
                        Send(a, "OnCollisionEnter2D", new Collision2D { gameObject = b });
                        Send(b, "OnCollisionEnter2D", new Collision2D { gameObject = a });
                    }
                }
            }
        }
        touching = now;
    }
}
