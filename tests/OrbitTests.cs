/*
 * Checks the orbit cameras through the game's commands: each settles 10 units from its target
 * facing it and turns by fixed degrees per unit of drag.
 */
using UnityEngine;
using Xunit;

public class OrbitTests : Play
{
    [Fact]
    public void MenuCameraSettlesAndTurnsWithTheDrag()
    {
        Drags("MenuCamera", "ShowCar");
        Do("drag 0 -100", "wait 1");
        // At 2.4 degrees per unit, a linear turn would reach 242.4, so 80 expects the pitch to
        // stop there.
        Assert.Equal(80, Game.Live("MenuCamera").transform.eulerAngles.x, 2);
    }

    [Fact]
    public void LevelCameraTakesOverAfterTheCutsceneAndFollowsTheCar()
    {
        StartLevel();
        // Waits out the cutscene before the level camera is dragged.
        Do("enter cutscene", "wait 24");
        Drags("MainCamera", "car");
        Do("hit football", "wait 1");
        Orbits("MainCamera", "car");
        Near(At("football"), At("car"));
    }

    /// <summary>Left alone the camera settles on its target; a drag of (1, -1) turns it 5 degrees of yaw and 2.4 of pitch.</summary>
    void Drags(string camera, string target)
    {
        Do("wait 1");
        Orbits(camera, target);
        Do("drag 1 -1", "wait 1");
        var turn = Game.Live(camera).transform.eulerAngles;
        Assert.Equal(5, turn.y, 2);
        Assert.Equal(2.4, turn.x, 2);
        Orbits(camera, target);
    }
}
