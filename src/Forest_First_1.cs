/*
 * Runs a level as a stage machine on LEVELCNTRL fields. It has no waypoint handler of its own, so
 * stages move on here only through wave counts. Start tunes spawning and enemy behaviour, stocks
 * the player's grenades and gun ammo, shows the banner and first calls ManageEnemies five seconds
 * later. Each call with no enemies counted starts a wave, and calls with enemies remaining add
 * single enemies until phase reaches phaseFinal. Stage 0 runs six waves and stage 1 runs one;
 * stage 2 switches spawn groups and runs one wave with a single type-5 enemy, and stage 999
 * completes the level.
 */
using UnityEngine;

public class Forest_First_1 : LEVELCNTRL
{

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
        minSpawnDistanceSqr = 900; 
        maxSpawnDistanceSqr = 4400;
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
        huntProb = 9999;

        retaliationRad = 400;


        // Invoke calls methods by name, so ShowTask and ManageEnemies must keep their names; the
        // first wave waits five seconds.
        Invoke("ShowTask", 0.0f);
        Invoke("ManageEnemies", 5.0f);

        player.GetComponent<PlayerShoot>().grenadeAmmo = 15;
        player.GetComponent<PlayerShoot>().ak47TotAmmo = 9999;
        player.GetComponent<PlayerShoot>().shotgunTotAmmo = 9999;
    }    

    void ShowTask()
    {
        waveTxt.text = "Level 1";
        waveObj.SetActive(true);
    }

    protected override void ManageEnemies()
    {       
        
        if (enemiesNumb <= 0)
        {
            switch( stage)
            {  

                // start
                case 0:

                // start
                startTime = 5.0f; 

                // Setup runs only on wave 0; with waveFinal 5 the counter runs from 0 through 5,
                // so stage 0 gives six waves before stage 1.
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

                    waveFinal = 5;
                    // Only wave 0 starts from 2.0; waves 1 to 5 keep the 5.0 set above, so their
                    // two enemies come at 5+incr and 5+2*incr.
                    startTime = 2.0f; 
                }
                
                StartCoroutine(GetSuitableLocs(startTime));            

                for (int i = 0; i < maxEnemies; i++)
                {
                    startTime = startTime + incr;
                    StartCoroutine(CreateEnemy(Random.Range(0, maxEnemyTypes), startTime, 0, 0, 0, 0)); 
                }

                // Counting the enemies before their delayed spawns keeps the next call out of the
                // new-wave branch.
                enemiesNumb += maxEnemies;
                                         
                // Resetting phase allows phaseFinal extra enemies, which is two in stages 0 and 1.
                phase = 0;

                if (wave == waveFinal) {wave = 0; stage++;}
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


                    // One wave only, so the check below moves on to stage 2.
                    waveFinal = 0;

                    phase = 0;
                    phaseFinal = 2;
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

                // Stage 999 is above finalStage 99, so no extra enemies are added and the next
                // call with no enemies counted completes the level.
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
            // Each call while enemies remain adds one enemy after 0.5 seconds, raising the count
            // and phase together until phase equals phaseFinal.
            if (phase != phaseFinal && stage < finalStage)
            {
                GetSuitableLocs();
                startTime = 0.5f;                

                // With enemyType -1 the type is random from 0 to maxEnemyTypes-1, because
                // Random.Range excludes its upper bound for ints.
                if (enemyType == -1) StartCoroutine(CreateEnemy(Random.Range(0, maxEnemyTypes), startTime, 0, 0, 0, 0));
                else if (enemyType == 5) StartCoroutine(CreateEnemy(enemyType, startTime, 1, 0, 9999, 50)); 
                else StartCoroutine(CreateEnemy(enemyType, startTime, 0, 0, 0, 0)); 
                 
                enemiesNumb++;
                phase++;                                                            
            }             
        }                
    }
}
