// A stand-in for the Unity engine, written for this project: not Unity's code.
// It holds the members that the game's scripts call and the engine's part that runs them
// (frames, input, clicks, box physics, scene loads), driven by a host through Engine.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine;

// The engine's part: the host builds scenes, holds keys, moves the mouse, clicks and runs frames
public static class Engine
{
    public static Action<string> buildScene;
    public static HashSet<KeyCode> keys = new HashSet<KeyCode>();
    public static float mouseX, mouseY;
    internal static HashSet<KeyCode> lastKeys = new HashSet<KeyCode>();
    internal static List<GameObject> objects = new List<GameObject>();
    internal static string scene, nextScene;
    static List<(string key, string was, string now)> said = new List<(string, string, string)>();

    // What a player would see and hear, said at the frame's end: one line a change, none for a value set back
    internal static void Say(string key, string was, string now)
    {
        int i = said.FindIndex(s => s.key == key);
        if(i < 0)
        {
            said.Add((key, was, now));
        }
        else
        {
            said[i] = (key, said[i].was, now);
        }
    }

    // An action, such as a sound played, is said whatever came before
    internal static void Say(string line)
    {
        Say(line, null, "");
    }

    public static void Load(string name)
    {
        Console.WriteLine("scene " + name);
        scene = name;
        nextScene = null;
        if(buildScene != null)
        {
            objects.Clear();
            buildScene(name);
        }
        // What the host set up is not said
        said.Clear();
    }

    public static void Frame()
    {
        List<MonoBehaviour> live = objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(Live).ToList();
        foreach(MonoBehaviour b in live.Where(b => !b.started))
        {
            b.started = true;
            Send(b, "Start");
        }
        foreach(string message in new[] { "Update", "LateUpdate" })
        {
            foreach(MonoBehaviour b in live.Where(Live))
            {
                Send(b, message);
            }
        }
        lastKeys = new HashSet<KeyCode>(keys);
        mouseX = mouseY = 0;
        foreach(var (key, was, now) in said.Where(s => s.now != s.was))
        {
            Console.WriteLine(key + now);
        }
        said.Clear();
        if(nextScene != null)
        {
            Load(nextScene);
        }
    }

    public static void Click(GameObject clicked)
    {
        SendAll(clicked, "OnMouseDown");
    }

    static bool Live(MonoBehaviour b) => b.enabled && b.gameObject.activeSelf;

    // Messages are found by name, as Unity does: the scripts declare them private
    static void Send(Component c, string message, params object[] args)
    {
        c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, args);
    }

    internal static void SendAll(GameObject o, string message, params object[] args)
    {
        foreach(MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToList())
        {
            Send(b, message, args);
        }
    }
}

public enum KeyCode { Return, Escape, F9, W, A, S, D }

public static class Input
{
    public static bool GetKey(KeyCode key) => Engine.keys.Contains(key);
    public static bool GetKeyDown(KeyCode key) => GetKey(key) && !Engine.lastKeys.Contains(key);
    public static bool GetKeyUp(KeyCode key) => !GetKey(key) && Engine.lastKeys.Contains(key);

    /// <summary>
    /// Unity's default keyboard axes ease towards their values; here Horizontal and Vertical jump
    /// straight to -1, 0 or 1, and any axis name other than the first three reads the mouse's y
    /// value.
    /// </summary>
    public static float GetAxis(string axisName) => axisName switch
    {
        "Horizontal" => Axis(KeyCode.D, KeyCode.A),
        "Vertical" => Axis(KeyCode.W, KeyCode.S),
        "Mouse X" => Engine.mouseX,
        _ => Engine.mouseY
    };

    static float Axis(KeyCode plus, KeyCode minus) => (GetKey(plus) ? 1 : 0) - (GetKey(minus) ? 1 : 0);
}

public static class Debug
{
    public static void Log(object message)
    {
        Console.WriteLine(message);
    }
}

public static class Time
{
    /// <summary>
    /// Fixed at 0.02 s every frame, whereas Unity's deltaTime is the measured time of the last
    /// frame.
    /// </summary>
    public static float deltaTime => 0.02f;
}

public static class Mathf
{
    /// <summary>
    /// Math.Clamp throws ArgumentException when min is above max; Unity's Mathf.Clamp does not
    /// throw.
    /// </summary>
    public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
}

public static class Screen
{
    public static int width { get; private set; }
    public static int height { get; private set; }
    public static bool fullScreen { get; set; }

    /// <summary>
    /// Applied at once here; Unity applies a resolution change only after the current frame has
    /// finished.
    /// </summary>
    public static void SetResolution(int width, int height, bool fullscreen)
    {
        Screen.width = width;
        Screen.height = height;
        fullScreen = fullscreen;
        Engine.Say($"screen {width}x{height} " + (fullscreen ? "fullscreen" : "windowed"));
    }
}

public class Object
{
    public string name;
}

public class AudioClip : Object { }

public class Texture : Object { }

public class GameObject : Object
{
    public int layer;
    internal List<Component> components = new List<Component>();
    public Transform transform { get; }
    public bool activeSelf { get; private set; } = true;

    // A new object joins the current scene, active
    public GameObject(string name)
    {
        this.name = name;
        Engine.objects.Add(this);
        transform = AddComponent<Transform>();
    }

    public void SetActive(bool value)
    {
        // Unlike Unity, this sends no OnEnable or OnDisable message to the object's scripts.
        Engine.Say(name, Shown(activeSelf), Shown(value));
        activeSelf = value;
    }

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    static string Shown(bool active) => active ? " shown" : " hidden";

    public static GameObject Find(string name) => Engine.objects.Find(o => o.activeSelf && o.name == name);
}

public class Component
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Behaviour : Component
{
    bool on = true;

    public bool enabled
    {
        get => on;
        set
        {
            // Unity also calls OnEnable or OnDisable on a MonoBehaviour whose enabled value
            // changes; this stub sends neither.
            Engine.Say($"{GetType().Name} on {gameObject.name}", on ? " enabled" : " disabled", value ? " enabled" : " disabled");
            on = value;
        }
    }
}

public class MonoBehaviour : Behaviour
{
    internal bool started;
}

public class Transform : Component
{
    public Vector3 position;
    public Quaternion rotation = Quaternion.identity;
    public Vector3 forward => rotation * new Vector3(0, 0, 1);
    public Vector3 right => rotation * new Vector3(1, 0, 0);

    public void Rotate(Vector3 eulers)
    {
        rotation = N.Quaternion.Multiply(rotation, Quaternion.Euler(eulers.x, eulers.y, eulers.z));
    }

    // Forward points at the target, up kept up
    public void LookAt(Vector3 worldPosition)
    {
        Vector3 d = worldPosition - position;
        rotation = N.Quaternion.CreateFromYawPitchRoll(MathF.Atan2(d.x, d.z), -MathF.Atan2(d.y, MathF.Sqrt(d.x * d.x + d.z * d.z)), 0);
    }
}

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public static Vector3 up => new Vector3(0, 1, 0);
    public float magnitude => ((N.Vector3)this).Length();

    public static implicit operator N.Vector3(Vector3 v) => new N.Vector3(v.x, v.y, v.z);
    public static implicit operator Vector3(N.Vector3 v) => new Vector3(v.X, v.Y, v.Z);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
}

// System.Numerics does the math: its yaw, pitch and roll turn in Unity's order, z, then x, then y
public struct Quaternion
{
    const float Rad = MathF.PI / 180;
    public float x, y, z, w;

    public static Quaternion identity => N.Quaternion.Identity;

    public static implicit operator N.Quaternion(Quaternion q) => new N.Quaternion(q.x, q.y, q.z, q.w);
    public static implicit operator Quaternion(N.Quaternion q) => new Quaternion { x = q.X, y = q.Y, z = q.Z, w = q.W };
    public static Quaternion Euler(float x, float y, float z) => N.Quaternion.CreateFromYawPitchRoll(y * Rad, x * Rad, z * Rad);
    public static Quaternion Lerp(Quaternion a, Quaternion b, float t) => N.Quaternion.Lerp(a, b, t);
    public static Vector3 operator *(Quaternion rotation, Vector3 point) => N.Vector3.Transform(point, rotation);
}

public struct LayerMask
{
    public int value;
    public static implicit operator int(LayerMask mask) => mask.value;
    public static implicit operator LayerMask(int value) => new LayerMask { value = value };
}

public struct RaycastHit
{
    public Vector3 point;
}

// A box of a size around its transform's position
public class Collider : Component
{
    public Vector3 size = new Vector3(1, 1, 1);
    public bool isTrigger;
    internal N.Vector3 Min => transform.position - size * 0.5f;
    internal N.Vector3 Max => transform.position + size * 0.5f;

    internal bool Overlaps(Collider other)
    {
        N.Vector3 low = N.Vector3.Max(Min, other.Min), high = N.Vector3.Min(Max, other.Max);
        return low.X < high.X && low.Y < high.Y && low.Z < high.Z;
    }
}

public class CharacterController : Collider
{
    List<Collider> touching = new List<Collider>();

    // Moves with no blocking; a trigger newly overlapped gets OnTriggerEnter sent to this object's scripts
    public void Move(Vector3 motion)
    {
        // Unity's Move returns CollisionFlags and slides along the colliders it meets; this one
        // returns nothing.
        transform.position = transform.position + motion;
        List<Collider> now = Physics.Active(true).Where(Overlaps).ToList();
        foreach(Collider c in now.Except(touching))
        {
            Engine.SendAll(gameObject, "OnTriggerEnter", c);
        }
        touching = now;
    }
}

public static class Physics
{
    internal static IEnumerable<Collider> Active(bool triggers) =>
        Engine.objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<Collider>()).Where(c => c.isTrigger == triggers);

    // The nearest box on the ray within maxDistance; a ray that starts inside a box does not hit it
    public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
    {
        N.Vector3 from = origin, along = N.Vector3.Normalize(direction);
        bool hit = false;
        hitInfo = default;
        // Only non-trigger colliders are tested, while Unity's raycasts also hit triggers when
        // Physics.queriesHitTriggers is true, its default.
        foreach(Collider c in Active(false).Where(c => (layerMask & 1 << c.gameObject.layer) != 0))
        {
            N.Vector3 a = (c.Min - from) / along, b = (c.Max - from) / along;
            N.Vector3 near = N.Vector3.Min(a, b), far = N.Vector3.Max(a, b);
            float enter = Math.Max(near.X, Math.Max(near.Y, near.Z));
            if(enter > 0 && enter <= Math.Min(far.X, Math.Min(far.Y, far.Z)) && enter <= maxDistance)
            {
                maxDistance = enter;
                hitInfo.point = from + along * enter;
                hit = true;
            }
        }
        return hit;
    }
}

public class AudioSource : Behaviour
{
    public AudioClip clip;
    public bool playOnAwake = true;
    public bool isPlaying { get; private set; }

    public void Play()
    {
        PlayDelayed(0);
    }

    public void PlayDelayed(float delay)
    {
        // isPlaying stays true until Stop, and no sound is made; in Unity it turns false when the
        // clip ends.
        isPlaying = true;
        Engine.Say($"{gameObject.name} plays {clip?.name}" + (delay > 0 ? $" in {delay} s" : ""));
    }

    public void Stop()
    {
        isPlaying = false;
        Engine.Say(gameObject.name + " stops");
    }
}
