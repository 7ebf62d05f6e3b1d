// Stand-in for the Unity engine's UnityEngine namespace, which can't be had here: only the members
// that the scripts and the start call, doing their work on the scene that Engine runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public string name { get; set; }
    internal bool destroyed;

    public static implicit operator bool(Object o) => o is not null && !(o is Component c ? c.gameObject : o).destroyed;

    /// <summary>Takes a scene object out at the end of the frame in which t seconds have passed.</summary>
    public static void Destroy(Object obj, float t = 0)
    {
        // Destroy on a component does nothing in this stub, unlike Unity, which removes that
        // component.
        if (obj is GameObject g && g) Engine.doomed.Add((g, Engine.time + t));
    }

    public static Object Instantiate(Object original)
    {
        var t = (original as GameObject)?.transform ?? ((Component)original).transform;
        return Instantiate(original, t.position, t.rotation);
    }

    /// <summary>A live copy named "name(Clone)" with the original's tag, children and components.</summary>
    public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
    {
        var copy = Copy(original as GameObject ?? ((Component)original).gameObject, null);
        copy.name += "(Clone)";
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        Engine.Sync();
        return original is GameObject ? copy : copy.transform;
    }

    static GameObject Copy(GameObject source, Transform parent)
    {
        var copy = new GameObject(source.name) { tag = source.tag, active = source.active };
        copy.transform.parent = parent;
        copy.transform.localPosition = source.transform.localPosition;
        copy.transform.localRotation = source.transform.localRotation;
        foreach (var c in source.components.Skip(1))
        {
            var k = (Component)c.MemberwiseClone();
            if (k is MonoBehaviour b) b.awoken = b.wasLive = b.started = false;
            copy.Add(k);
        }
        foreach (var child in source.transform.children) Copy(child.gameObject, copy.transform);
        return copy;
    }

    public static T FindObjectOfType<T>() where T : Object =>
        Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().FirstOrDefault();
}

public class GameObject : Object
{
    internal readonly List<Component> components = new();
    internal bool active = true;
    public string tag { get; set; } = "Untagged";
    public Transform transform { get; }

    public GameObject(string name)
    {
        this.name = name;
        transform = Add(new Transform());
        Engine.objects.Add(this);
    }

    public bool activeSelf => active;
    public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    public void SetActive(bool value)
    {
        active = value;
        Engine.Sync();
    }

    public bool CompareTag(string tag) => this.tag == tag;

    public T AddComponent<T>() where T : Component, new()
    {
        var c = Add(new T());
        Engine.Sync();
        return c;
    }

    internal T Add<T>(T c) where T : Component
    {
        c.gameObject = this;
        components.Add(c);
        return c;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    /// <summary>Calls the named method, private ones included, on each behaviour of this object.</summary>
    public void SendMessage(string methodName, object value)
    {
        // A message that no behaviour answers is ignored here, while Unity by default logs an
        // error when there is no receiver.
        foreach (var b in components.OfType<MonoBehaviour>().ToList()) Engine.Call(b, methodName, value);
    }

    /// <summary>
    /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
    /// </summary>
    public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.tag == tag);
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Transform : Component
{
    Transform up;
    internal readonly List<Transform> children = new();
    internal Quaternion localRotation = Quaternion.identity;
    public Vector3 localPosition { get; set; }

    public Transform parent
    {
        get => up;
        set { up?.children.Remove(this); up = value; value?.children.Add(this); }
    }

    public Vector3 position
    {
        get => up == null ? localPosition : up.position + up.rotation * localPosition;
        set => localPosition = up == null ? value : Quaternion.Inverse(up.rotation) * (value - up.position);
    }

    public Quaternion rotation
    {
        get => up == null ? localRotation : up.rotation * localRotation;
        set => localRotation = up == null ? value : Quaternion.Inverse(up.rotation) * value;
    }

    /// <summary>The rotation as angles about X, Y and Z in degrees from 0 to 360, for Z then X then Y.</summary>
    public Vector3 eulerAngles
    {
        get
        {
            var q = rotation;
            double x = Math.Asin(Math.Clamp(2 * (q.w * q.x - q.y * q.z), -1, 1));
            double y = Math.Atan2(2 * (q.x * q.z + q.w * q.y), 1 - 2 * (q.x * q.x + q.y * q.y));
            double z = Math.Atan2(2 * (q.x * q.y + q.w * q.z), 1 - 2 * (q.x * q.x + q.z * q.z));
            return new Vector3(Degrees(x), Degrees(y), Degrees(z));
        }
    }

    static float Degrees(double radians) => ((float)(radians * 180 / Math.PI) % 360 + 360) % 360;

    /// <summary>Turns about the object's own axes.</summary>
    public void Rotate(float xAngle, float yAngle, float zAngle) => localRotation *= Quaternion.Euler(xAngle, yAngle, zAngle);

    public Transform GetChild(int index) => children[index];
}

public class Behaviour : Component
{
    public bool enabled { get; set; } = true;
    internal bool live => enabled && gameObject.activeInHierarchy;
}

public class MonoBehaviour : Behaviour
{
    internal bool awoken, wasLive, started;

    /// <summary>
    /// Returns nothing here, while Unity's StartCoroutine returns a Coroutine handle.
    /// </summary>
    public void StartCoroutine(IEnumerator routine) => Engine.Run(this, routine, null);

    public void StartCoroutine(string methodName) =>
        Engine.Run(this, (IEnumerator)GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(this, null), methodName);

    public void StopCoroutine(IEnumerator routine) => Engine.routines.RemoveAll(r => r.it == routine);

    public void StopCoroutine(string methodName) => Engine.routines.RemoveAll(r => r.owner == this && r.name == methodName);
}

public class Camera : Behaviour { }
public class AudioSource : Behaviour { }
public class Collider : Component { }
public class Rigidbody : Component { public bool freezeRotation { get; set; } }

public class Collision
{
    /// <summary>
    /// Holds only the other object here; Unity's Collision also carries contacts, impulse and
    /// relative velocity.
    /// </summary>
    public Collision(GameObject other) => gameObject = other;
    public GameObject gameObject { get; }
    public Transform transform => gameObject.transform;
}

public class WaitForSeconds
{
    internal readonly float seconds;
    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

    public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp(t, 0, 1);

    public override string ToString() => FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})");
}

public struct Quaternion
{
    public float x, y, z, w;
    public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
    public static Quaternion identity => new Quaternion(0, 0, 0, 1);

    /// <summary>Degrees applied about Z, then X, then Y.</summary>
    public static Quaternion Euler(float x, float y, float z) => Axis(0, 1, 0, y) * Axis(1, 0, 0, x) * Axis(0, 0, 1, z);

    static Quaternion Axis(float ax, float ay, float az, float degrees)
    {
        float half = degrees * MathF.PI / 360, s = MathF.Sin(half);
        return new Quaternion(ax * s, ay * s, az * s, MathF.Cos(half));
    }

    public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

    public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
        a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
        a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
        a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
        a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

    public static Vector3 operator *(Quaternion q, Vector3 v)
    {
        var u = new Vector3(q.x, q.y, q.z);
        var t = Cross(u, v) * 2;
        return v + t * q.w + Cross(u, t);
    }

    static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);

    /// <summary>The shorter way from a to b, t clamped to 0..1, normalized.</summary>
    public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
    {
        t = Mathf.Clamp(t, 0, 1);
        float s = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w < 0 ? -1 : 1;
        var r = new Quaternion(a.x + (s * b.x - a.x) * t, a.y + (s * b.y - a.y) * t, a.z + (s * b.z - a.z) * t, a.w + (s * b.w - a.w) * t);
        float n = MathF.Sqrt(r.x * r.x + r.y * r.y + r.z * r.z + r.w * r.w);
        return new Quaternion(r.x / n, r.y / n, r.z / n, r.w / n);
    }
}

public static class Mathf
{
    public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
}

public static class Random
{
    static readonly System.Random random = new();
    public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
}

public static class Time
{
    public static float deltaTime { get; internal set; }
    public static float timeScale { get; set; } = 1;
}

public static class PlayerPrefs
{
    public static int GetInt(string key, int defaultValue = 0) => Engine.prefs.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
    public static void SetInt(string key, int value) => Engine.prefs[key] = value;
    public static void SetString(string key, string value) => Engine.prefs[key] = value;
}

/// <summary>
/// Only Escape exists here; Unity's KeyCode names every key.
/// </summary>
public enum KeyCode { Escape = 27 }

public static class Input
{
    public static bool GetKey(KeyCode key) => Engine.keys.Contains(key);
    /// <summary>
    /// An axis name that was never set gives 0 here, while Unity throws for an axis that isn't set
    /// up in its input settings.
    /// </summary>
    public static float GetAxis(string axisName) => Engine.axes.TryGetValue(axisName, out var v) ? v : 0;
}

public static class Screen
{
    public static int sleepTimeout { get; set; }
}

public static class SleepTimeout
{
    public const int NeverSleep = -1;
}

public static class Application
{
    /// <summary>There is no browser here, so the address is printed.</summary>
    public static void OpenURL(string url) => Console.WriteLine("open " + url);

    public static void Quit()
    {
        Console.WriteLine("quit");
        Engine.quit = true;
    }
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public class HideInInspector : Attribute { }
public class Event { }
public struct Ray { }
public struct RaycastHit { }
