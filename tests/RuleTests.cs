/*
 * Drives LEVELCNTRL directly: a level is built and run for one frame, then its public fields
 * (phase, stage, enemiesNumb, ammoProb, giveAmmo and the spawn bounds) are overwritten, and
 * EnemyKilled is called to check the rule each field controls. PlayUntil then moves game time
 * forward wherever a rule needs frames to act. GameManager is checked on its own against the saved
 * progress keys.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The rules the levels rest on: extra spawns, ammo handouts, the spawn ring, the friend's waits
/// and the saved progress.
/// </summary>
public class RuleTests : SceneTest
{
    /// <summary>
    /// Plays exactly one frame of LevelScene.frameTime, so the fields the tests write are set after
    /// the level's first frame.
    /// </summary>
    static LevelScene Started(string className)
    {
        LevelScene scene = LevelScene.Build(className);
        Engine.PlayFrame(LevelScene.frameTime);
        return scene;
    }

    /// <summary>
    /// Each death is reported with a fresh object named "Shot". A count of 0 reports nothing.
    /// </summary>
    static void Kill(LEVELCNTRL level, int count)
    {
        for (int i = 0; i < count; i++) level.EnemyKilled(new GameObject("Shot"));
    }

    [Fact]
    public void ExtraEnemiesStopAtPhaseFinalAndAfterTheFinalStage()
    {
        LEVELCNTRL level = Started("Forest_First_1").level;
        level.enemiesNumb = 3;
        level.phase = 0;
        level.phaseFinal = 2;

        // Worked case: 3 enemies and 3 kills from phase 0 with phaseFinal 2. After half a second
        // the test expects phase 2 and two live enemies tagged Enemy.
        Kill(level, 3);
        PlayUntil(1.5f);

        Assert.Equal(2, level.phase);
        Assert.Equal(2, level.enemiesNumb);
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Enemy").Length);

        level.phase = 0;
        // A stage far past the last one: one kill only lowers enemiesNumb from 2 to 1 and leaves
        // phase at 0.
        level.stage = 999;
        Kill(level, 1);
        Assert.Equal(0, level.phase);
        Assert.Equal(1, level.enemiesNumb);
    }

    [Fact]
    public void AmmoComesAtEveryAmmoProbthDeathOnlyWhileGiveAmmoIsOn()
    {
        LevelScene scene = Started("Forest_mazesurvival");
        LEVELCNTRL level = scene.level;
        level.stage = 999;
        level.enemiesNumb = 99;
        level.ammoProb = 3;

        // With giveAmmo still off, three deaths at ammoProb 3 must give no ammo.
        Kill(level, 3);
        Assert.Equal(0, scene.gun.ak47TotAmmo);

        level.giveAmmo = true;
        level.enemyDeaths = 0;
        Kill(level, 2);
        Assert.Equal(0, scene.gun.ak47TotAmmo);
        // Counting from 0, deaths 3 and 6 are multiples of ammoProb, so two handouts together give
        // the expected 20 rounds per gun.
        Kill(level, 1);
        Kill(level, 3);
        Assert.Equal(20, scene.gun.ak47TotAmmo);
        Assert.Equal(20, scene.gun.shotgunTotAmmo);
        Assert.Equal(20, scene.gun.sniperTotAmmo);
    }

    [Fact]
    public void EnemiesSpawnOnlyAtPointsInTheDistanceRing()
    {
        // The level's first wave picks its points after the first frame; the ring holds the
        // points 50 units from the player only
        LEVELCNTRL level = Started("City_9_friendAKwalk").level;
        // The bounds are squared distances, 2304 and 2704, which make a ring 48 to 52 units from
        // the player.
        level.minSpawnDistanceSqr = 48 * 48;
        level.maxSpawnDistanceSqr = 52 * 52;

        PlayUntil(6.0f);

        GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
        Assert.Equal(5, enemies.Length);
        foreach (GameObject enemy in enemies)
        {
            // The 49.9 to 50.1 range allows for float rounding around the expected 50 units.
            Assert.InRange((enemy.transform.position - level.player.transform.position).magnitude, 49.9f, 50.1f);
        }
    }

    [Fact]
    public void FriendHoldsAtAWaypointUntilItsWaitIsInterrupted()
    {
        LevelScene scene = LevelScene.Build("Forest_mazesurvival");
        // Both wait values are far beyond the 30 seconds played, so only InterruptWait can release
        // the friend.
        scene.friend.SetWaitTime(999, 999);

        PlayUntil(30.0f);
        // Vector3 == counts positions as equal when their squared distance is below 1e-10.
        Assert.True(scene.friend.transform.position == scene.waypoints[0].position);

        scene.friend.InterruptWait();
        PlayUntil(31.0f);
        Assert.False(scene.friend.transform.position == scene.waypoints[0].position);
        PlayUntil(60.0f);
        Assert.True(scene.friend.transform.position == scene.waypoints[1].position);
    }

    [Fact]
    public void GameManagerKeepsTheHighestLevelOfEachMap()
    {
        GameManager manager = LevelScene.Build("Forest_mazesurvival").level.GetComponent<GameManager>();

        // Level 0 still creates the Forest key.
        manager.LevelCompleted(0, false);
        Assert.True(PlayerPrefs.HasKey("ForestLevelsCompleted"));
        manager.LevelCompleted(5, false);
        manager.LevelCompleted(3, false);
        // The second argument set to true records to the City key. 5 then 3 must keep 5, and 2
        // then 1 must keep 2.
        manager.LevelCompleted(2, true);
        manager.LevelCompleted(1, true);

        Assert.Equal(5, PlayerPrefs.GetInt("ForestLevelsCompleted"));
        Assert.Equal(2, PlayerPrefs.GetInt("CityLevelsCompleted"));
    }
}
