/*
 * Runs a scripted level as a stage machine on LEVELCNTRL fields. Start sets spawn, speed, sight
 * and probability tuning, sends an analytics event, gives the player grenades and puts weapon
 * setup off until the end of the frame. ManageEnemies starts the current stage's next wave when no
 * enemies are counted, and otherwise adds single enemies until phase reaches phaseFinal. Stage 0
 * runs one wave and then stays at -1 until WaypointReached sees waypoint 4 and sets stage 1; stage
 * 1 leads to 2 and then to 999, where the level is completed. The AIProtector on the first child
 * of friends[0] is held and released along the way.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Analytics;

using System.Collections;


public class First_NEW : LEVELCNTRL{

    /// <summary>
    /// Parameters for the analytics event in Start; only current_level is filled in.
    /// </summary>
    Dictionary<string, object> dict = new Dictionary<string, object>();

    void Start () 
    {        
        ammoProb = 9;
        stage = 0;      

        phaseFinal = 2;
        finalStage = 99;
        maxEnemies = 5;
        wave = 0;
        waveFinal = 2;

        speedAdj = true;

        maxEscapes = 0;

        healthMultiplier = 1.0f;
        minSpawnDistanceSqr = 400; 
        maxSpawnDistanceSqr = 99999;
        minGroupSpawnDistSqr = 3600; 
        maxGroupSpawnDistSqr = 10000;

        speedMin = 1.4f;
        speedMax = 1.4f; 
        panicSpeedMin = 1.0f;
        panicSpeedMax = 1.0f;

        minIdle = 1.0f;
        maxIdle = 0.0f;

        sightRangeMin = 600;
        sightRangeMax = 700;

        escapeProb = 999999;
        fightProb = 1;
        huntProb = 1;

        retaliationRad = 400;
        GetComponent<GameManager>().LevelCompleted(0, false);
        dict["current_level"] = 1;
        // Unity Analytics custom event, sent on each Start with current_level 1.
        Analytics.CustomEvent("FirstLevelStarted", dict);

        player.GetComponent<PlayerShoot>().grenadeAmmo = 3;

        StartCoroutine(ShowWep());
    }
    IEnumerator ShowWep()
    {       
        // Resumes at the end of the current frame, so the ammo flag, the death count and the first
        // weapon are set after this frame's other updates have run.
        yield return new WaitForEndOfFrame();

        giveAmmo = true;     
        enemyDeaths = 0;
        weapons [0].SetActive(true);        
    }

    void StartLevel()
    {    
        // Every access to the protector goes through child 0 of friends[0], so that hierarchy must
        // keep the AIProtector there.
        friends[0].transform.GetChild(0).gameObject.GetComponent<AIProtector>().enabled = true;
    }

    void ShowTask()
    {
        waveTxt.text = "Kill all zombies";
        waveObj.SetActive(true);
    }

    void ShowObjective() {                  
        
    }

    protected override void ManageEnemies()
    {       
        // A new wave starts only when enemiesNumb is zero or below; otherwise the else branch adds
        // one enemy per call.
        if (enemiesNumb <= 0)
        {
            switch(stage)
            {    
                // Stage -1 spawns nothing: it schedules InterruptWait on the protector after 2
                // seconds and sets its wait time to zero, and it stays at -1 until waypoint 4 sets
                // stage 1.
                case -1:
                    friends[0].transform.GetChild(0).gameObject.GetComponent<AIProtector>().Invoke("InterruptWait", 2.0f);
                    friends[0].transform.GetChild(0).gameObject.GetComponent<AIProtector>().SetWaitTime(0, 0);
                break;

                case 0: 

                // start
                startTime = 5.0f; 

                // Setup runs only on a stage's first wave; waveFinal 0 makes this the only wave,
                // so the check below moves stage to -1.
                if (wave == 0)
                {
                    waveTxt.text = "Wave 1";
                    waveObj.SetActive(true);

                    maxEnemies = 2;
                    maxEnemyTypes = 4;
                    speedMin = 1.8f;
                    speedMax = 1.8f;
                    panicSpeedMin = 1.0f;
                    panicSpeedMax = 1.1f;

                    waveFinal = 0;
                    startTime = 2.0f; 
                }
                
                StartCoroutine(GetSuitableLocs(startTime));            

                // Spawns are staggered: with startTime 2.0 and two enemies, the delays are 2+incr
                // and 2+2*incr.
                for (int i = 0; i < maxEnemies; i++)
                {
                    startTime = startTime + incr;
                    StartCoroutine(CreateEnemy(Random.Range(0, maxEnemyTypes), startTime, 0, 0, 0, 0)); 
                }

                // Counting the enemies before their delayed spawns happen keeps the next call out
                // of the new-wave branch.
                enemiesNumb += maxEnemies;
                                         
                // Resetting phase allows up to phaseFinal single extra enemies during this wave.
                phase = 0;

                if (wave == waveFinal) {wave = 0; stage = -1;}
                else {wave = wave + 1; }

                break;

                case 1:

                // start
                startTime = 5.0f; 

                if (wave == 0)
                {
                    waveTxt.text = "Wave 2";
                    waveObj.SetActive(true);
                                        
                    panicSpeedMin = 1.0f;
                    panicSpeedMax = 1.1f;


                    waveFinal = 0;

                    phase = 0;
                    // From here on, each wave allows four extra enemies.
                    phaseFinal = 4;
                    maxEnemies = 3;
                    startTime = 5.0f; 
                }
                
                StartCoroutine(GetSuitableLocs(startTime));            

                for (int i = 0; i < maxEnemies; i++)
                {
                    startTime = startTime + incr;
                    StartCoroutine(CreateEnemy(Random.Range(0, maxEnemyTypes), startTime, 0, 0, 0, 0));   
                }

                enemiesNumb += maxEnemies;
                                         
                phase = 0;

                if (wave == waveFinal) {wave = 0; stage++;}
                else {wave = wave + 1; }

                break;

                case 2:         

                // start
                startTime = 1.0f; 

                if (wave == 0)
                {
                    // Order matters: FindGameObjectsWithTag returns only active objects, so
                    // deactivating group 0 first leaves _locs with the Respawn objects that are
                    // still active, such as group 1's.
                    grouplocs[0].SetActive(false);
                    grouplocs[1].SetActive(true);
                    _locs = GameObject.FindGameObjectsWithTag("Respawn");

                    getPlayerMult = 0.5f;
                    getFriendMult = 2.0f;

                    waveTxt.text = "Final wave";
                    waveObj.SetActive(true);
                
                    minSpawnDistanceSqr = 1200; 
                    maxSpawnDistanceSqr = 99999;
                    
                    panicSpeedMin = 0.0f;
                    panicSpeedMax = 0.0f;
                    huntProb = 1;


                    waveFinal = 0;
                    
                    phase = phaseFinal;
                    maxEnemies = 1;

                    enemyType = 5;
                    startTime = 5.0f; 

                    healthMultiplier = 1.5f;

                    friends[0].transform.GetChild(0).gameObject.GetComponent<AIProtector>().rangeSq = 1600.0f;
                }          
                
                StartCoroutine(GetSuitableLocs(startTime));            

                for (int i = 0; i < maxEnemies; i++)
                {
                    startTime = startTime + incr;
                    StartCoroutine(CreateEnemy(enemyType, startTime, 1, 0.3f, 9999, 50));   
                }

                enemiesNumb += maxEnemies;
                                         
                phase = 0;

                // Stage 999 is above finalStage 99, so no extra enemies are added, and the next
                // call with enemiesNumb at zero or below reaches the completion case.
                if (wave == waveFinal) {wave = 0; stage = 999;}
                else {wave = wave + 1; }

                break;

                case 999:

                waveTxt.text = "Level Completed";
                waveObj.SetActive(true);

                
                SetLevelCompleted();

                break;                
            }                      
        }

        else 
        {
            // Each call while enemies remain adds one enemy after 0.5 seconds and raises both the
            // count and phase; with phaseFinal 4 that is four extra enemies per wave.
            if (phase != phaseFinal && stage < finalStage)
            {
                GetSuitableLocs();
                startTime = 0.5f;                

                // enemyType -1 means a random type from 0 to maxEnemyTypes-1, because Random.Range
                // excludes its upper bound for ints.
                if (enemyType == -1) StartCoroutine(CreateEnemy(Random.Range(0, maxEnemyTypes), startTime, 0, 0, 0, 0));
                else if (enemyType == 5) StartCoroutine(CreateEnemy(enemyType, startTime, 1, 0, 9999, 50)); 
                else StartCoroutine(CreateEnemy(enemyType, startTime, 0, 0, 0, 0)); 
                 
                enemiesNumb++;
                phase++;                                                            
            }             
        }                
    }

    public override void WaypointReached()
    {
        switch (currentWP) {
        
        case 1:
        // Waypoint 1 holds the protector with a 999 wait, then calls ManageEnemies so that stage 0
        // starts its first wave.
        friends[0].transform.GetChild(0).gameObject.GetComponent<AIProtector>().SetWaitTime(999, 999);
        
        ManageEnemies();
        // Invoke finds setSpeed by name, so renaming the method would quietly drop the speed
        // change that comes half a second later.
        Invoke("setSpeed", 0.5f);

        break;        

        case 4: //the end roof

        // stage must be 1 before ManageEnemies runs, or a call with no enemies counted would
        // repeat stage -1.
        stage = 1;
        friends[0].transform.GetChild(0).gameObject.GetComponent<AIProtector>().SetWaitTime(999, 999);

        grouplocs[0].SetActive(false);
        grouplocs[1].SetActive(true);
        _locs = GameObject.FindGameObjectsWithTag("Respawn");

        ManageEnemies();

        break;
        }        
    }

    void setSpeed()
    {
        friends[0].transform.GetChild(0).gameObject.GetComponent<AIProtector>().speed = 3.0f; 
    }
}
