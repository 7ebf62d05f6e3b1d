/*
 * Checks the helicopter level: entering the cutscene must step through its fades, cameras and
 * captions stretch by stretch, with the helicopter's AudioSource disabled on the way. One second
 * of frames must turn the main rotor a further 300 degrees about Y and the tail rotor a further
 * 300 about Z.
 */
using UnityEngine;
using Xunit;

public class HelicopterTests : Play
{
    public HelicopterTests() => StartLevel();

    [Fact]
    public void CutsceneRunsItsStagesThenHandsBackControl()
    {
        Expect("-MainCamera", "-Controls", "HeliCamera");
        Do("enter cutscene");
        Stage(3, "FadeIn", "-HeliCamera");
        Stage(3, "FadeOut", "-FadeIn");
        Stage(2, "ShowCamera", "Caption1", "-FadeOut");
        Assert.False(Game.Live("helicopter").GetComponent<AudioSource>().enabled);
        Stage(5, "Caption2", "-Caption1");
        Stage(4, "Caption3", "-Caption2");
        Stage(3, "Caption4", "-Caption3", "-MainCamera");
        Stage(4, "MainCamera", "Controls", "-Caption4", "-ShowCamera");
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
