// A stand-in for the Unity engine, written from its callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;
using N = System.Numerics;

namespace UnityEngine;

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
    public static Vector3 up => new(0, 1, 0);
    public static Vector3 forward => new(0, 0, 1);
    public static implicit operator N.Vector3(Vector3 v) => new(v.x, v.y, v.z);
    public static implicit operator Vector3(N.Vector3 v) => new(v.X, v.Y, v.Z);
    public static Vector3 operator +(Vector3 a, Vector3 b) => (N.Vector3)a + (N.Vector3)b;
    public static Vector3 operator *(Vector3 a, float f) => (N.Vector3)a * f;
    public static Vector3 operator *(float f, Vector3 a) => a * f;
    public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => N.Vector3.Lerp(a, b, Math.Clamp(t, 0, 1));
    public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
}

public struct Vector4
{
    internal N.Vector4 v;
    public Vector4(float x, float y, float z, float w) => v = new(x, y, z, w);
    public static Vector4 Lerp(Vector4 a, Vector4 b, float t) => new() { v = N.Vector4.Lerp(a.v, b.v, Math.Clamp(t, 0, 1)) };
}

public struct Color
{
    internal N.Vector4 v;
    public Color(float r, float g, float b, float a) => v = new(r, g, b, a);
    public float a => v.W;
    public static implicit operator Vector4(Color c) => new() { v = c.v };
    public static implicit operator Color(Vector4 c) => new() { v = c.v };
    public static Color Lerp(Color a, Color b, float t) => Vector4.Lerp(a, b, t);
    public override string ToString() => $"RGBA({v.X:F2}, {v.Y:F2}, {v.Z:F2}, {v.W:F2})";
}

public struct Quaternion
{
    internal N.Quaternion q;
}

public static class Mathf { public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max); }

public static class Time
{
    /// <summary>
    /// This value is fixed at 0.02 s per frame, where Unity's deltaTime varies, so Time.time is
    /// frameCount × 0.02.
    /// </summary>
    public const float deltaTime = 0.02f;
    internal static int frameCount;
    public static float time => frameCount * deltaTime;
}

public static class Random { static readonly System.Random random = new(); public static int Range(int min, int max) => random.Next(min, max); }

/// <summary>
/// Quit only sets the flag that the command loop checks, whereas Unity closes the player.
/// </summary>
public static class Application { public static bool quitting; public static void Quit() => quitting = true; }

public static class Input
{
    public static HashSet<string> held = new();
    internal static HashSet<string> last = new();
    public static Dictionary<string, float> axes = new();
    public static bool GetButton(string name) => held.Contains(name);
    public static bool GetButtonDown(string name) => held.Contains(name) && !last.Contains(name);
    public static bool GetButtonUp(string name) => !held.Contains(name) && last.Contains(name);
    /// <summary>
    /// This returns the raw value that was set, with no smoothing, and 0 for an unknown axis, where
    /// Unity throws.
    /// </summary>
    public static float GetAxis(string name) => axes.GetValueOrDefault(name);
    public static float GetAxisRaw(string name) => GetAxis(name);
}

public class GameObject
{
    public string name, tag;
    public int layer;
    public bool activeSelf = true;
    public Transform transform;
    internal List<Component> components = new();
    public GameObject(string name)
    {
        this.name = name;
        transform = new() { gameObject = this };
        SceneManager.objects.Add(this);
    }
    public void SetActive(bool value) => activeSelf = value;
    public bool CompareTag(string value) => tag == value;
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public T AddComponent<T>() where T : Component, new()
    {
        // Unlike Unity, adding a component runs no Awake or OnEnable; Frame later sends OnEnable
        // and Start, and never sends Awake.
        components.Add(new T { gameObject = this });
        return (T)components.Last();
    }
    /// <summary>
    /// This also finds inactive objects, which Unity's Find skips.
    /// </summary>
    public static GameObject Find(string name) => SceneManager.objects.Find(g => g.name == name);
}

public class Component
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Transform : Component
{
    const float Radians = MathF.PI / 180;
    public Transform parent;
    public Vector3 localPosition;
    internal N.Quaternion local = N.Quaternion.Identity;
    N.Quaternion world => parent == null ? local : parent.world * local;
    public Quaternion localRotation => new() { q = local };
    public Vector3 position => parent == null ? localPosition : parent.position + parent.TransformDirection(localPosition);
    public Vector3 forward => TransformDirection(Vector3.forward);
    public Vector3 right => TransformDirection(new(1, 0, 0));
    public Vector3 up => TransformDirection(Vector3.up);
    public Vector3 TransformDirection(Vector3 direction) => N.Vector3.Transform(direction, world);
    public void Rotate(Vector3 eulers) => local *= Euler(eulers);
    public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));
    static N.Quaternion Euler(Vector3 e) => N.Quaternion.CreateFromYawPitchRoll(e.y * Radians, e.x * Radians, e.z * Radians);
    static float Degrees(float radians) => (radians / Radians + 360) % 360;
    public Vector3 localEulerAngles
    {
        get
        {
            var m = N.Matrix4x4.CreateFromQuaternion(local);
            return new(Degrees(MathF.Asin(-m.M32)), Degrees(MathF.Atan2(m.M31, m.M33)), Degrees(MathF.Atan2(m.M12, m.M22)));
        }
        set => local = Euler(value);
    }
}

public class MonoBehaviour : Component
{
    internal bool started;
    internal static List<(IEnumerator routine, float due)> routines = new();
    public void StartCoroutine(IEnumerator routine) => Run(routine);
    internal static void Run(IEnumerator routine)
    {
        // A routine that yields null resumes later in the same Frame, where Unity waits for the
        // next frame.
        if (routine.MoveNext()) { routines.Add((routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0))); }
    }
    internal void Send(string message, params object[] args) =>
        GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
    /// <summary>
    /// This makes a bare object with the clone name and no components, whereas Unity copies the
    /// original's components.
    /// </summary>
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) =>
        new(original.name + "(Clone)") { transform = { localPosition = position, local = rotation.q } };
    /// <summary>
    /// The delay t is ignored; the object is removed at the end of the current Frame.
    /// </summary>
    public static void Destroy(GameObject obj, float t = 0) => SceneManager.doomed.Add(obj);
}

public record WaitForSeconds(float seconds);

public record Collision(GameObject gameObject);

public class Camera : Component { }

public class AudioClip { public string name; public float length; }

public class AudioSource : Component
{
    public AudioClip clip;
    /// <summary>
    /// This writes a line to the console instead of playing a sound.
    /// </summary>
    public void Play() => Console.WriteLine($"{gameObject.name} plays {clip.name}");
}

public enum ForceMode { Force, Acceleration }

// Mass 1: force and acceleration alike.
public class Rigidbody : Component
{
    public Vector3 velocity;
    /// <summary>
    /// Nothing here applies gravity, whatever this flag is set to; Unity adds gravity when it is
    /// true.
    /// </summary>
    public bool useGravity = true;
    public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) => velocity += force * Time.deltaTime;
}

public class Collider : Component
{
    public Vector3 size = new(1, 1, 1);
    public bool isTrigger;
    internal N.Vector3 Low => (N.Vector3)transform.position - (N.Vector3)size / 2;
    internal N.Vector3 High => Low + (N.Vector3)size;
    internal bool Touches(Collider o) => N.Vector3.LessThanOrEqualAll(N.Vector3.Max(Low - o.High, o.Low - High), new(0.01f));
}

public struct RaycastHit { public Transform transform; }

public static class Physics
{
    internal static HashSet<(Collider a, Collider b)> contacts = new();

    internal static void Step()
    {
        var boxes = SceneManager.Live<Collider>().ToList();
        foreach (var body in SceneManager.Live<Rigidbody>())
        {
            var box = body.GetComponent<Collider>();
            var bottom = box?.Low.Y;
            body.transform.localPosition += body.velocity * Time.deltaTime;
            foreach (var o in boxes.Where(o => body.velocity.y < 0 && !o.isTrigger && o != box && bottom >= o.High.Y - 0.01f && box.Touches(o)))
            {
                body.transform.localPosition.y += o.High.Y - box.Low.Y;
                body.velocity.y = 0;
            }
        }
        var now = (from a in boxes from b in boxes where a != b && (a.GetComponent<Rigidbody>() ?? b.GetComponent<Rigidbody>()) != null && a.Touches(b) select (a, b)).ToHashSet();
        foreach (var (a, b) in now.Except(contacts)) { Tell(a, b, a.isTrigger || b.isTrigger ? "OnTriggerEnter" : "OnCollisionEnter"); }
        foreach (var (a, b) in contacts.Except(now)) { Tell(a, b, a.isTrigger || b.isTrigger ? "OnTriggerExit" : "OnCollisionExit"); }
        contacts = now;
    }

    static void Tell(Collider a, Collider b, string message)
    {
        foreach (var s in a.gameObject.components.OfType<MonoBehaviour>().ToList())
        {
            s.Send(message, message.Contains("Trigger") ? b : new Collision(b.gameObject));
        }
    }

    public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask)
    {
        hit = default;
        foreach (var box in SceneManager.Live<Collider>().Where(c => (layerMask >> c.gameObject.layer & 1) != 0))
        {
            N.Vector3 t1 = (box.Low - origin) / direction, t2 = (box.High - origin) / direction, near = N.Vector3.Min(t1, t2), far = N.Vector3.Max(t1, t2);
            // Entry is clamped to 0, so a box that contains the origin is hit at distance 0, where
            // Unity's Raycast ignores colliders the ray starts inside.
            var enter = new[] { 0, near.X, near.Y, near.Z }.Max();
            if (enter <= new[] { maxDistance, far.X, far.Y, far.Z }.Min())
            {
                (maxDistance, hit.transform) = (enter, box.transform);
            }
        }
        return hit.transform != null;
    }
}
