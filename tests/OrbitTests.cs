using UnityEngine;
using Xunit;

public class OrbitTests : Play
{
    [Fact]
    public void MenuCameraSettlesAndTurnsWithTheDrag()
    {
        Do("wait 1");
        Orbits("MenuCamera", "ShowCar");
        Do("drag 1 -1", "wait 1");
        var turn = Game.Live("MenuCamera").transform.eulerAngles;
        Assert.Equal(5, turn.y, 2);
        Assert.Equal(2.4, turn.x, 2);
        Orbits("MenuCamera", "ShowCar");
        Do("drag 0 -100", "wait 1");
        Assert.Equal(80, Game.Live("MenuCamera").transform.eulerAngles.x, 2);
    }

    [Fact]
    public void LevelCameraTakesOverAfterTheCutsceneAndFollowsTheCar()
    {
        StartLevel();
        Do("enter cutscene", "wait 25");
        Orbits("MainCamera", "car");
        Do("drag 1 0", "wait 1");
        Assert.Equal(5, Game.Live("MainCamera").transform.eulerAngles.y, 2);
        Do("hit football", "wait 1");
        Orbits("MainCamera", "car");
        Near(At("football"), At("car"));
    }
}
