/*
 * Runs the third level as a stage machine on LEVELCNTRL fields. Start tunes spawning and
 * behaviour, shows the banner and first calls ManageEnemies after five seconds. Stages 0, 1 and 2
 * each run one wave, because waveFinal is 0, with three, four and four random-type enemies. While
 * enemies are still alive, each call adds one more until phase reaches that stage's phaseFinal of
 * 10, 8 or 7. Stage 3 marks the level complete.
 */
using UnityEngine;

public class Forest_First_b_shotgunsolo : LEVELCNTRL{

	void Start () 
    {        
        ammoProb = 9;
        stage = 0;      

        phaseFinal = 5;
        finalStage = 99;
        maxEnemies = 1;
        wave = 0;
        waveFinal = 2; 

        getPlayerMult = 0.5f;
        getFriendMult = 3.0f;     

        speedAdj = true;

        maxEscapes = 0;

        healthMultiplier = 1.0f;
        minSpawnDistanceSqr = 900; 
        maxSpawnDistanceSqr = 5000;
        minGroupSpawnDistSqr = 3600; 
        maxGroupSpawnDistSqr = 10000;

        speedMin = 1.0f;
        speedMax = 1.0f; 
        panicSpeedMin = 1.0f;
        panicSpeedMax = 1.0f;

        minIdle = 1.0f;
        maxIdle = 0.0f;

        sightRangeMin = 700;
        sightRangeMax = 1000;

        escapeProb = 999999;
        fightProb = 1;
        huntProb = 1;

        retaliationRad = 400;

        // Invoke calls the method by name, so it must keep that name; the first wave comes five
        // seconds in.
        Invoke("ManageEnemies", 5.0f);

        waveTxt.text = "Level 3";
        waveObj.SetActive(true);
    }

    protected override void ManageEnemies()
    {       
        if (enemiesNumb <= 0)
        {
            switch( stage)
            {                      
                case 0:

                // start
                startTime = 5.0f; 

                if (wave == 0)
                {
                    waveTxt.text = "Wave 1";
                    waveObj.SetActive(true);                    

                    maxEnemies = 3;
                    maxEnemyTypes = 4;
                    panicSpeedMin = 1.7f;
                    panicSpeedMax = 2.1f;

                    // Up to ten extra enemies are allowed while this wave's enemies remain.
                    phaseFinal = 10;
                    waveFinal = 0;

                    // enemyType 5 does not choose this wave's types, which the loop draws from 0
                    // to 3; it only sends the extra-enemy calls to the else branch below.
                    enemyType = 5;
                    startTime = 5.0f; 
                }
                
                StartCoroutine(GetSuitableLocs(startTime));            

                for (int i = 0; i < maxEnemies; i++)
                {
                    startTime = startTime + incr;
                    // Delays are staggered as 5+incr, 5+2*incr and 5+3*incr for three enemies.
                    StartCoroutine(CreateEnemy(Random.Range(0, maxEnemyTypes), startTime, 0, 0, 0, 0)); 
                }

                enemiesNumb += maxEnemies;
                                         
                phase = 0;

                // waveFinal 0 means one wave per stage: wave 0 already equals it, so stage moves
                // on right away.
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

                    maxEnemies = 4;
                    maxEnemyTypes = 4;
                    speedMin = 1.0f;
                    speedMax = 1.0f;
                    // These sight and hunt values carry into stage 2, which does not reset them.
                    sightRangeMin = 1100;
                    sightRangeMax = 1600;
                    panicSpeedMin = 2.0f;
                    panicSpeedMax = 2.2f;

                    phaseFinal = 8;
                    huntProb = 1;
                    waveFinal = 0;

                    enemyType = 5;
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
                startTime = 5.0f; 

                if (wave == 0)
                {
                    waveTxt.text = "Final wave";
                    waveObj.SetActive(true);

                    maxEnemies = 4;
                    // Random types now span 0 to 4.
                    maxEnemyTypes = 5;
                    panicSpeedMin = 2.0f;
                    panicSpeedMax = 2.2f;

                    phaseFinal = 7;

                    waveFinal = 0;
                    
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

                // Reached on the first call with no enemies counted after stage 2's wave.
                case 3:
                waveTxt.text = "Level Completed";
                waveObj.SetActive(true);

                
                SetLevelCompleted();

                break;                
            }                      
        }

        else 
        {
            // While enemies remain, each call adds one enemy until phase reaches the stage's
            // phaseFinal; the count and phase rise together.
            if (phase != phaseFinal && stage < finalStage)
            {
                GetSuitableLocs();
                startTime = 0.5f;                

                // Only enemyType -1 uses the extra arguments, with Random.Range(-2, 2) giving -2
                // to 1. Any other value, including the 5 set in stages 0 and 1, passes 0 instead
                // of startTime as the second argument and still draws a random type.
                if (enemyType == -1) StartCoroutine(CreateEnemy(Random.Range(0, maxEnemyTypes), startTime, Random.Range(-2, 2), -0.5f, 1600, 0));
                else StartCoroutine(CreateEnemy(Random.Range(0, maxEnemyTypes), 0, 0, 0, 0, 0)); 
                 
                enemiesNumb++;
                phase++;                                                            
            }             
        }                
    }
}
