/*
 * Runs the second level as a stage machine on LEVELCNTRL fields. Start tunes spawning and enemy
 * behaviour, shows the level banner and calls ManageEnemies at once. When no enemies are counted,
 * a call starts the current stage's next wave; when enemies remain, it adds one enemy until phase
 * reaches phaseFinal. Stages 0 and 1 set waveFinal to 99, so they move on mostly through
 * WaypointReached at waypoints 4 and 6, which raise stage and reset wave. Stage 2 is a single
 * final wave of type-5 enemies, after which stage 3 marks the level complete.
 */
using UnityEngine;

public class Forest_First : LEVELCNTRL{

	void Start () 
    {        
        ammoProb = 10;
        stage = 0;      
        phaseFinal = 3;

        finalStage = 99;
        maxEnemies = 5;
        wave = 0;
        waveFinal = 2;

        speedAdj = true;

        maxEscapes = 0;

        healthMultiplier = 1.0f;
        minSpawnDistanceSqr = 1200; 
        maxSpawnDistanceSqr = 4000;
        minGroupSpawnDistSqr = 3600; 
        maxGroupSpawnDistSqr = 10000;

        speedMin = 1.0f;
        speedMax = 1.0f; 
        panicSpeedMin = 1.0f;
        panicSpeedMax = 1.0f;

        minIdle = 1.0f;
        maxIdle = 0.0f;

        sightRangeMin = 900;
        sightRangeMax = 1200;

        escapeProb = 999999;
        fightProb = 2;
        huntProb = 9999;

        retaliationRad = 400;


        // ManageEnemies is called directly, so the first wave is scheduled during Start rather
        // than after a delay.
        ManageEnemies();

        waveTxt.text = "Level 2";
        waveObj.SetActive(true);
    }

    protected override void ManageEnemies()
    {       
        
        if (enemiesNumb <= 0)
        {
            switch( stage)
            {        
                case 0:

                if (wave == 0)
                {
                    maxEnemies = 3;
                    maxEnemyTypes = 4;
                    speedMin = 1.5f;
                    speedMax = 1.6f;
                    panicSpeedMin = 1.0f;
                    panicSpeedMax = 1.2f;

                    // With waveFinal 99, this stage needs 100 waves to move on by itself; waypoint
                    // 4 can move it on sooner.
                    waveFinal = 99;
                }
                
                StartCoroutine(GetSuitableLocs(startTime));            
                // GetSuitableLocs is started with whatever startTime held before this line; the
                // enemies then get delays of 4+incr, 4+2*incr and 4+3*incr.
                startTime = 4.0f; 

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

                case 1:

                // start
                startTime = 5.0f; 

                if (wave == 0)
                {
                    // InterruptWait is found by name and scheduled 40 seconds later, alongside a
                    // wait time of 6.
                    friends[0].transform.GetChild(0).gameObject.GetComponent<AIProtector>().Invoke("InterruptWait", 40.0f);
                    friends[0].transform.GetChild(0).gameObject.GetComponent<AIProtector>().SetWaitTime(6, 6);
                    huntProb = 1;         
                    speedMin = 1.0f;
                    speedMax = 1.0f;
                    panicSpeedMin = 1.7f;
                    panicSpeedMax = 1.7f;

                    waveFinal = 99;

                    phase = 0;
                    // From here on, each wave allows five extra enemies.
                    phaseFinal = 5;
                    maxEnemies = 4;
                    startTime = 3.0f; 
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
                    waveTxt.text = "Final wave";
                    waveObj.SetActive(true);

                    getPlayerMult = 0.5f;
                    getFriendMult = 2.0f;
                    // waveFinal 0 gives a single final wave, after which stage 3 completes the
                    // level.
                    waveFinal = 0;
                    panicSpeedMin = 1.8f;
                    panicSpeedMax = 1.8f;
                    phaseFinal = 3;
                    maxEnemies = 3;

                    enemyType = 5;
                    startTime = 5.0f; 
                    maxEnemyTypes = 6;

                    healthMultiplier = 1.5f;
                }                   
               
                StartCoroutine(GetSuitableLocs(startTime));            

                for (int i = 0; i < maxEnemies; i++)
                {
                    startTime = startTime + incr;
                    // Every enemy in this wave uses enemyType 5 rather than a random type.
                    StartCoroutine(CreateEnemy(enemyType, startTime, 0, 0, 0, 0));
                }

                enemiesNumb += maxEnemies;
                
                phase = 0;

                if (wave == waveFinal) {wave = 0; stage++;}
                else {wave = wave + 1; }

                break;

                case 3:
                waveTxt.text = "Level Completed";
                waveObj.SetActive(true);

                
                SetLevelCompleted();

                break;                
            }                      
        }

        else 
        {
            // While enemies remain, each call adds one enemy after 0.5 seconds until phase equals
            // phaseFinal; stage never reaches finalStage 99 in this level.
            if (phase != phaseFinal && stage < finalStage)
            {
                GetSuitableLocs();
                startTime = 0.5f;                

                // The type is random below maxEnemyTypes when enemyType is -1; otherwise enemyType
                // itself is used.
                if (enemyType == -1) StartCoroutine(CreateEnemy(Random.Range(0, maxEnemyTypes), startTime, 0, 0, 0, 0));
                else if (enemyType == 5) StartCoroutine(CreateEnemy(enemyType, startTime, 0, 0, 0, 0)); 
                else StartCoroutine(CreateEnemy(enemyType, startTime, 0, 0, 0, 0)); 
                 
                enemiesNumb++;
                phase++;                                                            
            }             
        }                
    }

    public override void WaypointReached()
    {
        switch (currentWP) {
        
            case 3: //after the fence
            enemyDeaths = 0;
            giveAmmo = true; 
            break;

            case 4: //end of stairs
            // Holds the protector with a 999 wait. Setting phase to phaseFinal stops extra enemies
            // for the running wave, and stage++ with wave reset to 0 makes the next call with no
            // enemies counted run the next stage's setup.
            friends[0].transform.GetChild(0).gameObject.GetComponent<AIProtector>().SetWaitTime(999, 999);
            phase = phaseFinal;
            stage++;
            wave = 0;

            break;

            case 6:
            // If waypoint 4 has already moved stage to 1, this moves it on to the final-wave stage
            // 2.
            stage++;
            wave = 0;

        break;

        }
    }
}
