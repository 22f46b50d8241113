/*
 * Plays named levels through SceneTest.Play and checks the log lines each scene gathers in
 * scene.lines, along with the progress left in PlayerPrefs. Ordering checks use AssertInOrder,
 * which looks for each fragment only after the previous match, and counts use CountBetween over
 * the range from one IndexOf result up to, but not including, another. SceneTest's constructor
 * empties the scene and PlayerPrefs before each test, so every saved level number here comes from
 * the one level just played.
 */
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// Each level played by the example, from its start to its end or the time limit.
/// </summary>
public class LevelTests : SceneTest
{
    [Fact]
    public void FirstNewFollowsTheFriendToLevelCompleted()
    {
        // Console output is captured only while the level plays, and the finally block puts back
        // the original writer even if Play throws, so later tests still write to the real console.
        TextWriter console = System.Console.Out;
        StringWriter output = new StringWriter();
        System.Console.SetOut(output);
        LevelScene scene;
        try
        {
            scene = Play("First_NEW");
        }
        finally
        {
            System.Console.SetOut(console);
        }

        // The analytics line is read from the captured console text, not from scene.lines.
        Assert.Contains("Analytics event FirstLevelStarted: current_level=1", output.ToString());
        AssertInOrder(scene.lines, "banner: Kill all zombies", "friend reached waypoint 0", "friend reached waypoint 1", "banner: Wave 1",
            "friend reached waypoint 4", "banner: Wave 2", "banner: Final wave", "banner: Level Completed");
        Assert.Equal(1, PlayerPrefs.GetInt("ForestLevelsCompleted"));
    }

    [Fact]
    public void ForestFirst1RunsSixWavesOfStageZero()
    {
        LevelScene scene = Play("Forest_First_1");

        AssertInOrder(scene.lines, "banner: Level 1", "banner: Wave 1", "banner: Wave 2", "banner: Final wave", "banner: Level Completed");
        // Counts the "wave cleared" lines from the Wave 1 banner up to the Wave 2 banner. If
        // either banner is missing, IndexOf gives -1 and GetRange throws
        // ArgumentOutOfRangeException, which also fails the test.
        Assert.Equal(6, CountBetween(scene.lines, "wave cleared", IndexOf(scene.lines, "banner: Wave 1"), IndexOf(scene.lines, "banner: Wave 2")));
        Assert.Equal(1, PlayerPrefs.GetInt("ForestLevelsCompleted"));
    }

    [Fact]
    public void ForestFirstRepeatsWavesUntilTheFriendMovesItOn()
    {
        LevelScene scene = Play("Forest_First");

        int waypoint3 = IndexOf(scene.lines, "friend reached waypoint 3");
        int waypoint4 = IndexOf(scene.lines, "friend reached waypoint 4");
        int waypoint6 = IndexOf(scene.lines, "friend reached waypoint 6");
        // More than one clear before waypoint 4 means waves repeat while the friend is still on
        // its way.
        Assert.True(CountBetween(scene.lines, "wave cleared", 0, waypoint4) > 1);
        Assert.True(CountBetween(scene.lines, "wave cleared", waypoint4, waypoint6) > 1);
        // The ammo line only has to come after waypoint 3. Any later position passes.
        Assert.True(IndexOf(scene.lines, "ammo handed out") > waypoint3);
        AssertInOrder(scene.lines, "friend reached waypoint 6", "banner: Final wave", "banner: Level Completed");
        Assert.Equal(2, PlayerPrefs.GetInt("ForestLevelsCompleted"));
    }

    /// <summary>
    /// Each InlineData row fills className, key and level, and every value after those goes into
    /// the params array fragments.
    /// </summary>
    [Theory]
    [InlineData("Forest_First_b_shotgunsolo", "ForestLevelsCompleted", 3, "banner: Level 3", "banner: Wave 1", "banner: Wave 2", "banner: Final wave")]
    [InlineData("Forest_friendsurvival_b_akdef", "ForestLevelsCompleted", 11, "banner: Wave 1", "banner: Wave 2", "banner: Wave 3", "banner: Final wave")]
    [InlineData("Forest_mazesurvival", "ForestLevelsCompleted", 13, "banner: Wave 1", "banner: Wave 2", "banner: Wave 3", "banner: Final wave")]
    [InlineData("City_Level1b_soloshotgun", "CityLevelsCompleted", 3, "banner: Wave 1", "banner: Wave 2", "banner: Wave 3")]
    [InlineData("City_Level3_survive", "CityLevelsCompleted", 4, "banner: Wave 1", "banner: Final wave", "friend reached waypoint 4")]
    [InlineData("City_7_sniperfriendhunt", "CityLevelsCompleted", 8, "sniper 24", "banner: Wave 1", "banner: Wave 2", "banner: Wave 3", "banner: Final wave")]
    [InlineData("City_8b_snipersolo", "CityLevelsCompleted", 10, "banner: Wave 1", "banner: Wave 2", "banner: Final wave")]
    public void LevelPlaysItsWavesToLevelCompleted(string className, string key, int level, params string[] fragments)
    {
        LevelScene scene = Play(className);

        AssertInOrder(scene.lines, fragments);
        // The last fragment of each row must itself be followed by the completion banner.
        AssertInOrder(scene.lines, fragments[fragments.Length - 1], "banner: Level Completed");
        // The expected value is the level number, read from the Forest or City key given in the
        // row.
        Assert.Equal(level, PlayerPrefs.GetInt(key));
    }

    [Fact]
    public void AkdefRefillsEachWaveOfWave3()
    {
        LevelScene scene = Play("Forest_friendsurvival_b_akdef");

        // Each of its two waves brings five enemies and ten refills
        int wave3 = IndexOf(scene.lines, "banner: Wave 3");
        int finalWave = IndexOf(scene.lines, "banner: Final wave");
        // The fragment includes the count, so only clears whose line reads "15 spawned" are
        // counted, and only between the Wave 3 and Final wave banners.
        Assert.Equal(2, CountBetween(scene.lines, "wave cleared: 15 spawned", wave3, finalWave));
    }

    [Fact]
    public void GrouphuntSpawnsTheFinalWave40To80UnitsAway()
    {
        LevelScene scene = Play("Forest_grouphunt_b_snipersolo");

        AssertInOrder(scene.lines, "banner: Level 5", "banner: Wave 1", "banner: Wave 2", "banner: Final wave", "banner: Level Completed");
        // Picks the first "wave cleared" line after the Final wave banner, which is taken to be
        // that wave's clear.
        string finalWave = scene.lines[IndexOf(scene.lines, "wave cleared", IndexOf(scene.lines, "banner: Final wave"))];
        // The two groups capture unsigned decimal numbers. With no match the groups are empty and
        // float.Parse throws FormatException.
        Match distances = Regex.Match(finalWave, @"spawned ([\d.]+) to ([\d.]+) units");
        // Parsing with InvariantCulture keeps "." as the decimal point on machines whose culture
        // uses a comma.
        Assert.InRange(float.Parse(distances.Groups[1].Value, CultureInfo.InvariantCulture), 40.0f, 80.0f);
        Assert.InRange(float.Parse(distances.Groups[2].Value, CultureInfo.InvariantCulture), 40.0f, 80.0f);
        Assert.Equal(5, PlayerPrefs.GetInt("ForestLevelsCompleted"));
    }

    [Fact]
    public void UphillSniperHuntBringsAWaveAtEachWaypoint()
    {
        LevelScene scene = Play("Forest_uphillSniperHunt");

        // Covers waypoints 1 through 6, pairing each one with the next, so waypoint 7 is checked
        // separately below.
        for (int wp = 1; wp < 7; wp++)
        {
            // The friend is held at each waypoint until its wave is cleared
            AssertInOrder(scene.lines, "friend reached waypoint " + wp, "wave cleared", "friend reached waypoint " + (wp + 1));
            // Exactly one clear between consecutive waypoints. A second wave at the same waypoint
            // fails this test.
            Assert.Equal(1, CountBetween(scene.lines, "wave cleared", IndexOf(scene.lines, "friend reached waypoint " + wp), IndexOf(scene.lines, "friend reached waypoint " + (wp + 1))));
        }
        AssertInOrder(scene.lines, "friend reached waypoint 7", "wave cleared", "banner: Level Completed");
        // Stage 2, from waypoint 7, runs two waves
        Assert.Equal(2, CountBetween(scene.lines, "wave cleared", IndexOf(scene.lines, "friend reached waypoint 7"), IndexOf(scene.lines, "banner: Level Completed")));
        Assert.Equal(12, PlayerPrefs.GetInt("ForestLevelsCompleted"));
    }

    [Fact]
    public void FriendgunSurvivalGoesOnToWave3AndNeverCompletes()
    {
        LevelScene scene = Play("Forest_friendgunsurvival");

        // The last expected line is the time-limit stop, so the level must still be running when
        // time runs out.
        AssertInOrder(scene.lines, "wave cleared", "banner: Wave 2", "wave cleared", "banner: Wave 3", "stopped at the time limit");
        Assert.False(scene.completed);
        // No key at all shows that nothing was saved. A key holding 0 would also fail this check.
        Assert.False(PlayerPrefs.HasKey("ForestLevelsCompleted"));
    }

    [Fact]
    public void FriendprotectShowsTheWeaponAndHandsOutAmmoFromWave2()
    {
        LevelScene scene = Play("City_8_friendprotect");

        int wave2 = IndexOf(scene.lines, "banner: Wave 2");
        Assert.True(wave2 > IndexOf(scene.lines, "banner: Wave 1"));
        Assert.True(IndexOf(scene.lines, "weapon pickup shown") > wave2);
        Assert.True(IndexOf(scene.lines, "ammo handed out") > wave2);
        AssertInOrder(scene.lines, "banner: Wave 3", "banner: Final wave", "banner: Level Completed");
        Assert.Equal(9, PlayerPrefs.GetInt("CityLevelsCompleted"));
    }

    [Fact]
    public void FriendAKwalkEndsWhenTheFriendReachesWaypoint7()
    {
        LevelScene scene = Play("City_9_friendAKwalk");

        Assert.True(CountBetween(scene.lines, "wave cleared", 0, IndexOf(scene.lines, "friend reached waypoint 3")) > 1);
        AssertInOrder(scene.lines, "friend reached waypoint 3", "wave cleared", "friend reached waypoint 4", "friend reached waypoint 7", "banner: Level Completed");
        // After the walk, the first group location is expected to be off and the second on.
        Assert.False(scene.level.grouplocs[0].activeSelf);
        Assert.True(scene.level.grouplocs[1].activeSelf);
        Assert.Equal(11, PlayerPrefs.GetInt("CityLevelsCompleted"));
    }
}
