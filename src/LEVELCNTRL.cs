using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Base of every level. The levels set these fields and override ManageEnemies, which runs again
/// each time an enemy dies; the enemy-behaviour settings are read by the enemies themselves.
/// </summary>
public class LEVELCNTRL : MonoBehaviour
{
    // Set in the scene
    public int levelNumber;
    public bool cityLevel;
    public Text waveTxt;
    public GameObject waveObj;
    public GameObject player;
    public GameObject friend;
    public GameObject[] friends;
    public GameObject[] weapons;
    public GameObject[] grouplocs;
    public GameObject[] enemyPrefabs;

    // Waves and stages
    public int stage;
    public int finalStage;
    public int phase;
    public int phaseFinal;
    public int wave;
    public int waveFinal;
    public int maxEnemies;
    public int maxEnemyTypes;
    public int enemyType = -1; // -1: no fixed type
    public float startTime;
    public float incr = 1.0f; // seconds between spawns
    public int enemiesNumb;
    public int enemyDeaths;
    public int ammoProb;
    public bool giveAmmo;
    public int currentWP;

    // Spawn points: squared distances from the player
    public float minSpawnDistanceSqr;
    public float maxSpawnDistanceSqr;
    public GameObject[] _locs;

    // Enemy behaviour
    public bool speedAdj;
    public int maxEscapes;
    public float healthMultiplier;
    public float minGroupSpawnDistSqr;
    public float maxGroupSpawnDistSqr;
    public float speedMin;
    public float speedMax;
    public float panicSpeedMin;
    public float panicSpeedMax;
    public float minIdle;
    public float maxIdle;
    public float sightRangeMin;
    public float sightRangeMax;
    public float escapeProb;
    public float fightProb;
    public float huntProb;
    public float retaliationRad;
    public float getPlayerMult;
    public float getFriendMult;

    List<GameObject> suitableLocs = new List<GameObject>();

    void Awake()
    {
        _locs = GameObject.FindGameObjectsWithTag("Respawn");
    }

    protected virtual void ManageEnemies()
    {
    }

    public virtual void WaypointReached()
    {
    }

    // Keeps the spawn points that lie in the ring between the min and max distance from the player
    protected void GetSuitableLocs()
    {
        suitableLocs.Clear();
        foreach (GameObject loc in _locs)
        {
            float distSqr = (loc.transform.position - player.transform.position).sqrMagnitude;
            if (distSqr >= minSpawnDistanceSqr && distSqr <= maxSpawnDistanceSqr) suitableLocs.Add(loc);
        }
    }

    protected IEnumerator GetSuitableLocs(float delay)
    {
        yield return new WaitForSeconds(delay);
        GetSuitableLocs();
    }

    // The last four arguments are for the enemy's own behaviour, which this source does not hold.
    protected IEnumerator CreateEnemy(int type, float delay, int mode, float offset, float rangeSqr, int amount)
    {
        yield return new WaitForSeconds(delay);

        GameObject loc = suitableLocs[Random.Range(0, suitableLocs.Count)];
        Instantiate(enemyPrefabs[type], loc.transform.position, Quaternion.identity).SetActive(true);
    }

    /// <summary>
    /// Called by the enemies and the player's gun when an enemy dies; hands out ammo every
    /// ammoProb deaths while giveAmmo is on, then lets the level spawn more or start a wave.
    /// </summary>
    public void EnemyKilled(GameObject enemy)
    {
        Destroy(enemy);
        enemiesNumb--;
        enemyDeaths++;

        if (giveAmmo && enemyDeaths >= ammoProb)
        {
            PlayerShoot gun = player.GetComponent<PlayerShoot>();
            gun.ak47TotAmmo += 10;
            gun.shotgunTotAmmo += 10;
            gun.sniperTotAmmo += 10;
            enemyDeaths = 0;
        }

        ManageEnemies();
    }

    protected void SetLevelCompleted()
    {
        GetComponent<GameManager>().LevelCompleted(levelNumber, cityLevel);
    }
}
