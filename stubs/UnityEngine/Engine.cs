// Stand-in for the Unity engine, which can't be had here: the host's side of it. The start builds
// scenes through Boot, runs frames and feeds input; this class sends the behaviours their messages,
// runs coroutines, destroys objects and loads scenes as the engine would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public static class Engine
{
    const double Eps = 1e-4;
    public static readonly List<GameObject> objects = new();
    public static readonly HashSet<KeyCode> keys = new();
    public static readonly Dictionary<string, float> axes = new();
    public static string scene;
    public static bool quit;
    internal static double time;
    internal static readonly Dictionary<string, object> prefs = new();
    internal static readonly List<Routine> routines = new();
    internal static readonly List<(GameObject obj, double at)> doomed = new();
    static Action<string> build;
    static string pending;
    static int frame;
    static bool building, syncing, again;

    internal class Routine { public MonoBehaviour owner; public IEnumerator it; public string name; public double until; public int frame; }

    /// <summary>Starts a fresh run: no prefs, no time, and the first scene built by builder.</summary>
    public static void Boot(Action<string> builder, string first)
    {
        build = builder;
        prefs.Clear(); keys.Clear(); axes.Clear();
        time = 0; frame = 0; quit = false; Time.timeScale = 1;
        Load(first);
    }

    internal static void LoadLater(string name) => pending = name;

    static void Load(string name)
    {
        foreach (var o in objects) o.destroyed = true;
        objects.Clear(); routines.Clear(); doomed.Clear();
        pending = null; scene = name;
        Console.WriteLine("loaded scene " + name);
        building = true;
        try { build(name); } finally { building = false; }
        Sync();
    }

    /// <summary>One frame of dt seconds: Start, Update, coroutines, then destroys and scene loads.</summary>
    public static void Frame(float dt)
    {
        frame++;
        Time.deltaTime = dt * Time.timeScale;
        time += Time.deltaTime;
        foreach (var b in Behaviours())
            if (b.live && !b.started) { b.started = true; Call(b, "Start"); }
        foreach (var b in Behaviours())
            if (b.live && b.started) Call(b, "Update");
        foreach (var r in routines.ToList())
            if (routines.Contains(r) && r.frame < frame && time >= r.until - Eps) Step(r);
        foreach (var d in doomed.Where(d => d.at <= time + Eps).ToList())
        {
            doomed.Remove(d);
            Remove(d.obj);
        }
        if (pending != null) Load(pending);
    }

    static void Remove(GameObject g)
    {
        foreach (var child in g.transform.children.ToList()) Remove(child.gameObject);
        g.transform.parent = null;
        g.destroyed = true;
        objects.Remove(g);
    }

    static List<MonoBehaviour> Behaviours() => objects.ToList().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

    /// <summary>Sends Awake and OnEnable to behaviours that have become live; nested calls repeat the pass.</summary>
    internal static void Sync()
    {
        if (building) return;
        if (syncing) { again = true; return; }
        syncing = true;
        try
        {
            do
            {
                again = false;
                foreach (var b in Behaviours())
                {
                    if (!b.gameObject.activeInHierarchy) { b.wasLive = false; continue; }
                    if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
                    if (!b.wasLive && b.gameObject.activeInHierarchy) { b.wasLive = true; Call(b, "OnEnable"); }
                }
            } while (again);
        }
        finally { syncing = false; }
    }

    internal static void Call(MonoBehaviour b, string name, object arg = null)
    {
        var m = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        m?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { arg }, null);
    }

    internal static void Run(MonoBehaviour owner, IEnumerator it, string name)
    {
        var r = new Routine { owner = owner, it = it, name = name };
        routines.Add(r);
        Step(r);
    }

    static void Step(Routine r)
    {
        r.frame = frame;
        if (!r.it.MoveNext()) { routines.Remove(r); return; }
        r.until = time + (r.it.Current is WaitForSeconds w ? w.seconds : 0);
    }
}
