/*
 * Schedules a three-stage solo level with one batch per stage, followed by a completion stage.
 * Start seeds the inherited spawn, sight, speed and behaviour fields, queues ManageEnemies after 5
 * seconds and shows the title. Each ManageEnemies call starts the current stage's batch when
 * enemiesNumb is zero or below. Otherwise it adds a single random enemy while phase differs from
 * phaseFinal. The stage setups raise type ranges, sight range and panic speeds, and any setting a
 * stage does not replace carries into the next.
 */
using System;
using System.Linq;
using UnityEngine.UI;

public class City_Level1b_soloshotgun : LEVELCNTRL
{
    void Start()
    {
        ammoProb = 9;
        stage = 0;
        phaseFinal = 5;
        finalStage = 99;
        maxEnemies = 1;
        wave = 0;
        waveFinal = 2;
        getPlayerMult = 0.5f;
        getFriendMult = 3;

        speedAdj = true;
        maxEscapes = 0;

        healthMultiplier = 1; //Default enemy health multiplied by this amount

        // These are squares: 900 and 5000 match 30 and about 70.7 units, and the group pair 3600
        // and 10000 match 60 and 100.
        minSpawnDistanceSqr = 900;
        maxSpawnDistanceSqr = 5000;

        minGroupSpawnDistSqr = 3600;
        maxGroupSpawnDistSqr = 10000;

        //The distance from the target that enemy must be at to be spawned
        speedMin = 1.0f;
        speedMax = 1.0f;

        panicSpeedMin = 1.0f;
        panicSpeedMax = 1.0f;

        minIdle = 1f;
        maxIdle = 0f;

        sightRangeMin = 700; //The min distance enemy will first see the player
        sightRangeMax = 1000; //The max distance enemy will first see the player

        escapeProb = 999999;
        fightProb = 1;
        // Stage 1 lowers this to 1, and it stays there through stage 2.
        huntProb = 999;

        //retaliation
        retaliationRad = 400;
        Invoke("ManageEnemies",5f);
		waveTxt.text = "Level 3";
		waveObj.SetActive(true);

    }

    protected override void ManageEnemies()
    {
        if (enemiesNumb <= 0)
        {
            switch (stage)
            {
                //Stage 0
                case (0):

                    startTime = 5.0f;
                    if (wave == 0)
                    {
						waveTxt.text = "Wave 1";
						waveObj.SetActive(true);

                        maxEnemies = 4;
                        maxEnemyTypes = 6;

                        panicSpeedMin = 2f;
                        panicSpeedMax = 2.5f;

						// Turns on the first spawn group before the location search below starts.
						grouplocs[0].SetActive(true);

                        // At most ten single enemies follow this batch.
                        phaseFinal = 10;


                        // One batch, then stage 1.
                        waveFinal = 0;

                        enemyType = 5;
                        startTime = 5.0f;


                    }

                    StartCoroutine(GetSuitableLocs(startTime));


                    // Delays run from 5 + incr to 5 + 4·incr. The int Random.Range gives types 0
                    // to 5.
                    for (int i = 0; i < maxEnemies; i++)
                    {
                        startTime += incr;
                        StartCoroutine(CreateEnemy(UnityEngine.Random.Range(0, maxEnemyTypes), startTime, 0, 0, 0, 0));
                    }

                    // Counts the coroutines started. phase resets so the single-enemy limit
                    // applies afresh.
                    enemiesNumb += maxEnemies;
                    phase = 0;

                    // On the last wave, wave goes back to 0 so stage 1's setup runs on the next
                    // batch.
                    if (wave == waveFinal)
                    {
                        wave = 0;
                        stage++;
                    }
                    else
                    {
                        wave++;
                    }

                    break;

                //Stage 1
                case (1):

                    startTime = 5.0f;
                    if (wave == 0)
                    {
						waveTxt.text = "Wave 2";
						waveObj.SetActive(true);

						
						maxEnemies = 4;
                        maxEnemyTypes = 7;

						// These speed and sight values stay in force through stage 2, which does
						// not reset them.
						speedMin = 1;
						speedMax = 1;
						sightRangeMin = 1100;
						sightRangeMax = 1600;

						panicSpeedMin = 2.5f;
                        panicSpeedMax = 3f;

						// At most ten single enemies again.
						phaseFinal = 10;

						huntProb = 1;


                        waveFinal = 0;

                        enemyType = 5;
                        startTime = 5.0f;

                    }

                    StartCoroutine(GetSuitableLocs(startTime));


                    for (int i = 0; i < maxEnemies; i++)
                    {
                        startTime += incr;
                        StartCoroutine(CreateEnemy(UnityEngine.Random.Range(0, maxEnemyTypes), startTime, 0, 0, 0, 0));
                    }

                    enemiesNumb += maxEnemies;
                    phase = 0;

                    if (wave == waveFinal)
                    {
                        wave = 0;
                        stage++;
                    }
                    else
                    {
                        wave++;
                    }

                    break;

                //Stage 2
                case (2):

                    startTime = 5.0f;
                    if (wave == 0)
                    {
						waveTxt.text = "Wave 3";
						waveObj.SetActive(true);

						maxEnemies = 4;
                        maxEnemyTypes = 7;

                        panicSpeedMin = 2.2f;
                        panicSpeedMax = 2.5f;

						// Up to 17 single enemies may follow this last batch. enemyType stays 5
						// from stage 1, so they take random types 0 to 6.
						phaseFinal = 17;


                        waveFinal = 0;

                        startTime = 5.0f;


                    }

                    StartCoroutine(GetSuitableLocs(startTime));


                    for (int i = 0; i < maxEnemies; i++)
                    {
                        startTime += incr;
                        StartCoroutine(CreateEnemy(UnityEngine.Random.Range(0, maxEnemyTypes), startTime, 0, 0, 0, 0));
                    }

                    enemiesNumb += maxEnemies;
                    phase = 0;

                    if (wave == waveFinal)
                    {
                        wave = 0;
                        stage++;
                    }
                    else
                    {
                        wave++;
                    }

                    break;

                //Stage 3

                case (3):
					// Runs once stage 2's enemies are gone; stage is left at 3.
					waveTxt.text = "Level Completed";
					waveObj.SetActive(true);
                    SetLevelCompleted();

                    break;

            }

        }
        else if (phase != phaseFinal && stage < finalStage)
        {
            GetSuitableLocs();


            // This delay is passed only in the -1 branch; the other branch passes 0.
            startTime = 0.5f;

            if (enemyType == -1)
            {
                StartCoroutine(CreateEnemy(UnityEngine.Random.Range(0, maxEnemyTypes), startTime, UnityEngine.Random.Range(-2, 2), -0.5f, 900,0));
            }

            else
            {
                StartCoroutine(CreateEnemy(UnityEngine.Random.Range(0, maxEnemyTypes), 0, 0, 0, 0, 0));
            }



            // Adds the one enemy to the count and steps phase towards phaseFinal; phase restarts
            // at 0 after each batch.
            enemiesNumb++;
            phase++;
        }
    }
}
