using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the game afresh through the start and drives it with its commands.</summary>
public abstract class Play
{
    protected readonly StringWriter output = new();
    protected readonly Game game;

    protected Play()
    {
        Console.SetOut(output);
        game = new Game();
    }

    protected void Do(params string[] commands)
    {
        foreach (var command in commands) game.Run(command);
    }

    protected void StartLevel() => Do("click Play", "wait 3", "click 1", "wait 2");

    protected string[] Lines() => output.ToString().Split('\n', StringSplitOptions.TrimEntries);

    /// <summary>Each name is live, or with a leading '-' is not.</summary>
    protected static void Expect(params string[] names)
    {
        foreach (var name in names) Assert.True(Game.Live(name.TrimStart('-')) != null != name.StartsWith('-'), name);
    }

    /// <summary>The first name comes on only when the stage's seconds are up; then all are as named.</summary>
    protected void Stage(double seconds, params string[] names)
    {
        Do(FormattableString.Invariant($"wait {seconds - 0.1}"));
        Expect("-" + names[0]);
        Do("wait 0.1");
        Expect(names);
    }

    protected static GameObject Find(string name) => Engine.objects.First(o => o.name == name);

    protected static Vector3 At(string name, float up = 0) => Game.Live(name).transform.position + new Vector3(0, up, 0);

    protected static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.Equal(expected.x, actual.x, 0.01);
        Assert.Equal(expected.y, actual.y, 0.01);
        Assert.Equal(expected.z, actual.z, 0.01);
    }

    /// <summary>The camera stands 10 from the target and looks at it.</summary>
    protected static void Orbits(string camera, string target)
    {
        var t = Game.Live(camera).transform;
        Near(At(target), t.position + t.rotation * new Vector3(0, 0, 10));
    }
}
