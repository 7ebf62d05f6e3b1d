/*
 * Feeds a scripted input into Game.Main and checks the printed menu scene listing and four refused
 * commands. It then uses the same game through Do to start level 1 and score a hit.
 */
using System;
using System.IO;
using Xunit;

public class StartTests : Play
{
    [Fact]
    public void LookShowsTheSceneAndOtherCommandsAreRefused()
    {
        Console.SetIn(new StringReader("click Play\nwait 3\nlook\nfly away\nclick Lock2\nhit football\nkey Space\n"));
        Game.Main();
        var lines = Lines();
        Assert.Contains("scene Menu", lines);
        Assert.Contains("LevelSelectionPanel (0.00, 0.00, 0.00)", lines);
        Assert.All(new[] { "1", "2", "3", "4", "5" }, b => Assert.Contains(b + " (0.00, 0.00, 0.00)", lines));
        // Counts refusals only: look prints the scene, so each of the four other commands must
        // print one.
        Assert.Equal(4, Array.FindAll(lines, l => l.StartsWith("can't do that here")).Length);
        Do("click 1", "wait 2", "hit bottle", "look");
        Assert.Contains("score 20", Lines());
        Assert.Contains("loaded scene Level1", Lines());
    }
}
