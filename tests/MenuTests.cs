/*
 * Checks the menu scene: what Play shows while loading and afterwards, that the four links print
 * different addresses, and that Escape opens an exit dialog whose Yes ends Main. The level picker
 * must load only unlocked levels, whether by number or through Select and Next.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
    static readonly string[] Buttons = { "Play", "RateUs", "MoreApps", "InHouse", "Facebook" };

    [Fact]
    public void PlayLoadsThenOpensTheLevelPicker()
    {
        Do("click Play");
        Expect(Buttons.Select(b => "-" + b).Append("Loading").Append("LoadingText").ToArray());
        Stage(3, "LevelSelectionPanel", "levelSelectionScript", "-MainMenuPanel", "-mainmenuscript", "-Loading", "-LoadingText");
        Assert.All(Buttons, b => Assert.True(Find(b).activeSelf));
    }

    [Fact]
    public void EscapeAsksAndYesEndsTheProgram()
    {
        Do("key Escape");
        Expect("ExitDialog", "Yes", "No");
        Do("click No");
        Expect("-ExitDialog");
        // Main reads these lines from Console; "click Yes" sets the quit flag, which the loop
        // checks before reading again, so "look" never runs and "scene Menu" is never printed.
        Console.SetIn(new StringReader("key Escape\nclick Yes\nlook\n"));
        Game.Main();
        Assert.Contains("quit", Lines());
        Assert.DoesNotContain("scene Menu", Lines());
    }

    [Fact]
    public void EachLinkOpensItsOwnAddress()
    {
        Do("click RateUs", "click MoreApps", "click InHouse", "click Facebook");
        var opened = Lines().Where(l => l.StartsWith("open ")).ToArray();
        // Four opened lines, all different, one for each link in click order.
        Assert.Equal(4, opened.Distinct().Count());
        Assert.Contains("details?id=YOUR_APP_ID", opened[0]);
        Assert.Contains("dev?id=", opened[1]);
        Assert.Contains("INHOUSE", opened[2]);
        Assert.Contains("facebook.com", opened[3]);
    }

    [Fact]
    public void OnlyUnlockedLevelsLoad()
    {
        Do("click Play", "wait 3");
        Expect("-Lock1", "Lock2", "Lock3", "Lock4", "Lock5");
        Do("click 3", "wait 2");
        Expect("LockDialog");
        Assert.Equal("Menu", Engine.scene);
        Do("click Ok", "click Unlock");
        // One Unlock click opens only the next level: Lock2 goes and Lock3 stays.
        Expect("-LockDialog", "-Lock2", "Lock3");
        Do("click 2");
        Expect("LoadingBG2", "LoadingText");
        Stage(2, "car");
        Assert.Equal("Level2", Engine.scene);
    }

    [Fact]
    public void SelectAndNextStartTheChosenLevel()
    {
        Do("click Play", "wait 3", "click Select", "wait 2");
        Assert.Equal("Level1", Engine.scene);
        // A second Game boots a fresh run from the menu with prefs cleared.
        new Game();
        Do("click Play", "wait 3", "click 4", "click Ok", "click Select", "wait 2");
        Expect("LockDialog");
        Do("click Ok", "click Unlock", "click Unlock", "click Unlock", "click Next", "wait 2");
        Assert.Equal("Level4", Engine.scene);
    }

    [Fact]
    public void BackReturnsToTheMainMenu()
    {
        Do("click Play", "wait 3", "click Back");
        Expect("LoadingBG1", "LoadingText", "LevelSelectionPanel");
        Stage(0.5, "mainmenuscript", "MainMenuPanel", "Play", "-levelSelectionScript", "-LevelSelectionPanel", "-LoadingText");
    }
}
