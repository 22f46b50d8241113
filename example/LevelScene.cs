using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The engine's part for one level: builds the scene that the level's class expects, runs its
/// frames and plays the player, who shoots the enemies one at a time. Everything it shows is
/// printed with the game time and kept in lines.
/// </summary>
public class LevelScene
{
    public const float frameTime = 0.1f;
    // Forest_friendgunsurvival never completes: it is stopped here, after its "Wave 3"
    public const float timeLimit = 2100.0f;

    // Every level in play order, with the N of its "Level N" banner; the survival level has none
    public static readonly string[] levels =
    {
        "First_NEW", "Forest_First_1", "Forest_First", "Forest_First_b_shotgunsolo",
        "Forest_grouphunt_b_snipersolo", "Forest_friendsurvival_b_akdef", "Forest_uphillSniperHunt",
        "Forest_mazesurvival", "Forest_friendgunsurvival", "City_Level1b_soloshotgun", "City_Level3_survive",
        "City_7_sniperfriendhunt", "City_8_friendprotect", "City_8b_snipersolo", "City_9_friendAKwalk"
    };
    static readonly int[] levelNumbers = { 1, 1, 2, 3, 5, 11, 12, 13, 0, 3, 4, 8, 9, 10, 11 };

    public LEVELCNTRL level;
    public GameObject banner;
    public Text waveTxt;
    public PlayerShoot gun;
    public AIProtector friend;
    public Transform[] waypoints = new Transform[8];
    public GameObject weapon;
    public List<string> lines = new List<string>();
    public bool completed;

    readonly Dictionary<GameObject, float> enemiesSeen = new Dictionary<GameObject, float>();
    readonly List<GameObject> effects = new List<GameObject>();
    readonly bool[] reached = new bool[8];
    bool bannerShown, weaponShown;
    string bannerText;
    int spawned, shot, effectsRemoved;
    float nearest = float.MaxValue, farthest;

    /// <summary>
    /// Builds the level's scene inactive, wires it, then activates it as a loaded scene is.
    /// </summary>
    public static LevelScene Build(string className)
    {
        int index = Array.IndexOf(levels, className);
        LevelScene scene = new LevelScene();
        GameObject root = new GameObject("Scene");
        root.SetActive(false);

        GameObject levelObj = Child(root, "Level", 0, 0);
        LEVELCNTRL level = (LEVELCNTRL)levelObj.AddComponent(typeof(LEVELCNTRL).Assembly.GetType(className));
        levelObj.AddComponent<GameManager>();
        scene.level = level;
        level.levelNumber = levelNumbers[index];
        level.cityLevel = className.StartsWith("City_");

        scene.banner = Child(root, "WaveBanner", 0, 0);
        scene.banner.SetActive(false);
        scene.banner.AddComponent<FadeEffect>().time = 2.0f;
        scene.waveTxt = scene.banner.AddComponent<Text>();
        level.waveObj = scene.banner;
        level.waveTxt = scene.waveTxt;

        level.player = Child(root, "Player", 0, 0);
        scene.gun = level.player.AddComponent<PlayerShoot>();

        // The friend walks eight waypoints 10 units apart
        level.friend = Child(root, "Friend", -10, 5);
        level.friends = new GameObject[] { level.friend };
        scene.friend = Child(level.friend, "FriendBody", -10, 5).AddComponent<AIProtector>();
        for (int i = 0; i < scene.waypoints.Length; i++)
        {
            scene.waypoints[i] = Child(root, "Waypoint" + i, 10 * i, 5).transform;
        }
        scene.friend.waypoints = scene.waypoints;
        scene.friend.speed = 1.5f;
        scene.friend.level = level;
        // First_NEW's friend starts when the player presses start
        scene.friend.enabled = !(level is First_NEW);

        scene.weapon = Child(root, "WeaponPickup", 3, 3);
        scene.weapon.SetActive(false);
        level.weapons = new GameObject[] { scene.weapon };

        // Two groups of spawn points, 25 to 95 units from the player; the second starts inactive
        level.grouplocs = new GameObject[2];
        for (int g = 0; g < 2; g++)
        {
            level.grouplocs[g] = Child(root, "SpawnGroup" + g, 0, 0);
            for (int d = 25; d <= 95; d += 5)
            {
                double angle = g * Math.PI + d * 0.1;
                Child(level.grouplocs[g], "Spawn" + d, (float)(d * Math.Cos(angle)), (float)(d * Math.Sin(angle))).tag = "Respawn";
            }
        }
        level.grouplocs[1].SetActive(false);

        level.enemyPrefabs = new GameObject[8];
        for (int i = 0; i < level.enemyPrefabs.Length; i++)
        {
            level.enemyPrefabs[i] = Child(root, "Zombie" + i, 0, 0);
            level.enemyPrefabs[i].tag = "Enemy";
            level.enemyPrefabs[i].SetActive(false);
        }

        root.SetActive(true);

        if (level is First_NEW)
        {
            // Its scene's controls: the task panel, then the start button
            level.Invoke("ShowTask", 0.0f);
            level.Invoke("StartLevel", 2.0f);
        }
        return scene;
    }

    static GameObject Child(GameObject parent, string name, float x, float z)
    {
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        child.transform.position = new Vector3(x, 0, z);
        return child;
    }

    /// <summary>
    /// Plays frames until "Level Completed", or until the game time reaches the limit.
    /// </summary>
    public void Play()
    {
        Print(level.GetType().Name + ": level " + level.levelNumber + (level.cityLevel ? " of the city" : " of the forest"));
        do
        {
            Engine.PlayFrame(frameTime);
            if (Time.time <= frameTime) PrintAmmo("player ammo");
            Shoot();
            Watch();
        }
        while (!completed && Time.time < timeLimit);

        Print((completed ? "level ended" : "stopped at the time limit") + "; progress: " + Progress("ForestLevelsCompleted") + ", " + Progress("CityLevelsCompleted"));
    }

    // The player shoots the first enemy that has stood for a second, with a short hit effect
    void Shoot()
    {
        GameObject target = null;
        foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy"))
        {
            if (!enemiesSeen.ContainsKey(enemy))
            {
                enemiesSeen[enemy] = Time.time;
                float distance = (enemy.transform.position - level.player.transform.position).magnitude;
                nearest = Math.Min(nearest, distance);
                farthest = Math.Max(farthest, distance);
                spawned++;
            }
            else if (target == null && Time.time - enemiesSeen[enemy] >= 1.0f) target = enemy;
        }
        if (target == null) return;

        enemiesSeen.Remove(target);
        effects.Add(HitEffect(target.transform.position));

        bool lastOfWave = level.enemiesNumb <= 1;
        int ammo = gun.ak47TotAmmo;
        level.EnemyKilled(target);
        shot++;
        if (gun.ak47TotAmmo != ammo) PrintAmmo("ammo handed out");
        if (!lastOfWave) return;

        Print(string.Format("wave cleared: {0} spawned {1:F1} to {2:F1} units away, {3} shot, {4} effects removed", spawned, nearest, farthest, shot, effectsRemoved));
        spawned = shot = effectsRemoved = 0;
        nearest = float.MaxValue;
        farthest = 0;
    }

    /// <summary>The short-lived effect of a hit, gone after its deadTime of 1 second.</summary>
    public static GameObject HitEffect(Vector3 position)
    {
        GameObject effect = new GameObject("HitEffect");
        effect.SetActive(false);
        effect.transform.position = position;
        effect.AddComponent<FTEM_DeadTime>().deadTime = 1.0f;
        effect.SetActive(true);
        return effect;
    }

    void Watch()
    {
        for (int i = 0; i < waypoints.Length; i++)
        {
            if (reached[i] || friend.transform.position != waypoints[i].position) continue;
            reached[i] = true;
            Print("friend reached waypoint " + i);
        }
        if (banner.activeSelf && (!bannerShown || waveTxt.text != bannerText)) Print("banner: " + waveTxt.text);
        if (!banner.activeSelf && bannerShown) Print("banner hidden");
        bannerShown = banner.activeSelf;
        bannerText = waveTxt.text;
        completed = bannerShown && bannerText == "Level Completed";

        if (weapon.activeSelf && !weaponShown) Print("weapon pickup shown");
        weaponShown = weapon.activeSelf;
        effectsRemoved += effects.RemoveAll(e => e == null);
    }

    void PrintAmmo(string what)
    {
        Print(string.Format("{0}: grenades {1}, ak47 {2}, shotgun {3}, sniper {4}", what, gun.grenadeAmmo, gun.ak47TotAmmo, gun.shotgunTotAmmo, gun.sniperTotAmmo));
    }

    static string Progress(string key)
    {
        return key + (PlayerPrefs.HasKey(key) ? " " + PlayerPrefs.GetInt(key) : " not set");
    }

    void Print(string text)
    {
        string line = string.Format("{0,7:F1} s  {1}", Time.time, text);
        lines.Add(line);
        Console.WriteLine(line);
    }
}
