/*
 * Checks the car's work in the level: which contacts score, which helper objects show and then go,
 * where pickups leave copies and particles, and that the debris lasts two seconds.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : Play
{
    /// <summary>
    /// Must match Game's list, since each entry is looked up as a live object, along with its
    /// "&lt;tag&gt;Item(Clone)".
    /// </summary>
    static readonly string[] PropTags = { "speed10", "speed20", "barrier2", "billboard3", "folding1", "billboard2", "billboard1",
        "folding5", "Cart1", "bench1", "booth2", "booth1", "warning", "detour" };

    public LevelTests() => StartLevel();

    static int Score => GetPoints.instance.score;

    [Fact]
    public void BallAndBottleScoreOnce()
    {
        Do("hit football");
        Assert.Equal(10, Score);
        Expect("foot", "-tri");
        Near(At("football", 0.3f), At("hitParticle"));
        Do("hit football", "hit bottle");
        Assert.Equal(30, Score);
        Expect("tri");
        Do("wait 1");
        Expect("-foot", "-tri", "-hitParticle");
    }

    [Fact]
    public void PointPickupScoresAndLeavesAPrefabCopy()
    {
        var place = At("point");
        Do("enter point");
        Assert.Equal(20, Score);
        Expect("tri", "-point");
        Near(place, At("pointPrefab(Clone)"));
    }

    [Fact]
    public void EachPropSwapsForItsOwnItem()
    {
        foreach (var tag in PropTags)
        {
            var prop = Game.Live(tag).transform;
            Vector3 place = prop.position, turn = prop.eulerAngles, above = At(tag, 0.2f);
            Do("enter " + tag);
            Expect("-" + tag);
            var copy = Game.Live(tag + "Item(Clone)").transform;
            Near(place, copy.position);
            Near(turn, copy.eulerAngles);
            var particle = Assert.Single(GetPoints.instance.itemparticles, p => p.activeInHierarchy);
            Near(above, particle.transform.position);
            Do("wait 1");
            Assert.False(particle.activeSelf);
        }
        // None of the 14 props changes the score.
        Assert.Equal(0, Score);
    }

    [Fact]
    public void ItemParticleGoesAfterASecondThoughAHitPicksAnotherIndex()
    {
        Do("enter speed10", "wait 0.5", "hit football", "hit bottle", "wait 1");
        Assert.DoesNotContain(GetPoints.instance.itemparticles, p => p.activeSelf);
    }

    [Fact]
    public void DebrisGoesTwoSecondsIn()
    {
        // The debris is still there after 114 frames and gone after 120, which is two seconds at
        // 60 frames a second.
        Do("wait 1.9");
        Expect("debris");
        Do("wait 0.1");
        Expect("-debris");
    }
}
