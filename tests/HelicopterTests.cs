using System;
using UnityEngine;
using Xunit;

public class HelicopterTests : Play
{
    public HelicopterTests() => StartLevel();

    [Fact]
    public void CutsceneRunsItsStagesThenHandsBackControl()
    {
        Expect("-MainCamera", "-Controls", "HeliCamera");
        Do("enter cutscene", "wait 2.9");
        Expect("-FadeIn");
        Do("wait 0.1");
        Expect("FadeIn", "-HeliCamera");
        Do("wait 3");
        Expect("-FadeIn", "FadeOut");
        Do("wait 2");
        Expect("-FadeOut", "ShowCamera", "Caption1");
        Assert.False(Game.Live("helicopter").GetComponent<AudioSource>().enabled);
        Do("wait 5");
        Expect("-Caption1", "Caption2");
        Do("wait 4");
        Expect("-Caption2", "Caption3");
        Do("wait 3");
        Expect("-Caption3", "Caption4", "-MainCamera");
        Do("wait 4");
        Expect("-Caption4", "-ShowCamera", "MainCamera", "Controls");
    }

    [Fact]
    public void RotorsTurnAboutTheirOwnAxes()
    {
        Vector3 main = Game.Live("rotor").transform.eulerAngles, tail = Game.Live("tailrotor").transform.eulerAngles;
        Do("wait 1");
        Turned(main + new Vector3(0, 300, 0), Game.Live("rotor").transform.eulerAngles);
        Turned(tail + new Vector3(0, 0, 300), Game.Live("tailrotor").transform.eulerAngles);
    }

    static void Turned(Vector3 expected, Vector3 actual)
    {
        foreach (var d in new[] { actual.x - expected.x, actual.y - expected.y, actual.z - expected.z })
            Assert.InRange(((d % 360) + 540) % 360 - 180, -0.1, 0.1);
    }
}
