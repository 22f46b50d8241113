/*
 * Schedules enemies for a solo level in three stages of one batch each, followed by a stage that
 * marks completion. Start sets the inherited spawn, sight, speed and retaliation fields, queues
 * ManageEnemies after 5 seconds and shows the level title. ManageEnemies launches a batch when
 * enemiesNumb is zero or below. Otherwise it adds one enemy at a time until phase equals
 * phaseFinal, a limit that grows from 10 to 15 to 17 across the stages. Each stage's wave 0 block
 * widens the type range and raises panic speeds.
 */
using System;
using System.Linq;
using UnityEngine.UI;

public class City_8b_snipersolo : LEVELCNTRL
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

        // These are squares: 2500 and 6400 match 50 and 80 units, and the group pair 3600 and
        // 10000 match 60 and 100.
        minSpawnDistanceSqr = 2500;
        maxSpawnDistanceSqr = 6400;

        minGroupSpawnDistSqr = 3600;
        maxGroupSpawnDistSqr = 10000;

        //The distance from the target that enemy must be at to be spawned
        speedMin = 1.0f;
        speedMax = 1.0f;

        panicSpeedMin = 1.0f;
        panicSpeedMax = 1.0f;

        minIdle = 1f;
        maxIdle = 0f;

        // Stage 1 widens this to 1100–1600 for enemies created after its setup.
        sightRangeMin = 700; //The min distance enemy will first see the player
        sightRangeMax = 1000; //The max distance enemy will first see the player

        escapeProb = 999999;
        fightProb = 1;
        huntProb = 1;

        //retaliation
        retaliationRad = 400;
        Invoke("ManageEnemies",5f);

		waveTxt.text = "Level 10";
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

                    // The wave 0 block sets the same 5.0 again, so the first enemy's delay is 5 +
                    // incr either way.
                    startTime = 5.0f;
                    if (wave == 0)
                    {

						waveTxt.text = "Wave 1";
						waveObj.SetActive(true);

                        maxEnemies = 4;
                        maxEnemyTypes = 6;

                        panicSpeedMin = 2f;
                        panicSpeedMax = 2.5f;

                        // Up to ten single enemies can follow this batch.
                        phaseFinal = 10;


                        // One batch, then stage 1.
                        waveFinal = 0;

                        enemyType = 5;
                        startTime = 5.0f;


                    }

                    StartCoroutine(GetSuitableLocs(startTime));


                    // Delays rise by incr per enemy, from 5 + incr to 5 + 4·incr. The types are 0
                    // to 5, since the int Random.Range excludes its upper bound.
                    for (int i = 0; i < maxEnemies; i++)
                    {
                        startTime += incr;
                        StartCoroutine(CreateEnemy(UnityEngine.Random.Range(0, maxEnemyTypes), startTime, 0, 0, 0, 0));
                    }

                    // Grows by the number of CreateEnemy coroutines started. phase resets so the
                    // single-enemy limit applies afresh.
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

                //Stage 1
                case (1):

                    startTime = 5.0f;
                    if (wave == 0)
                    {
						waveTxt.text = "Wave 2";
						waveObj.SetActive(true);

						

                        maxEnemies = 4;
                        maxEnemyTypes = 7;

						// These speed and sight values apply to enemies created from here on,
						// including stage 2's, because stage 2 does not reset them.
						speedMin = 1;
						speedMax = 1;

						sightRangeMin = 1100;
						sightRangeMax = 1600;

                        panicSpeedMin = 2.5f;
                        panicSpeedMax = 2.7f;

						phaseFinal = 15;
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
						waveTxt.text = "Final wave";
						waveObj.SetActive(true);

						maxEnemies = 5;
                        maxEnemyTypes = 8;

                        panicSpeedMin = 2.7f;
                        panicSpeedMax = 3f;

						// Up to 17 single enemies may follow this final batch.
						phaseFinal = 17;

                        waveFinal = 0;

						// -1 switches the single-enemy branch to random types, with a random int
						// mode and the values -0.5f and 2000.
						enemyType = -1;
                        startTime = 5.0f;


                    }

                    StartCoroutine(GetSuitableLocs(startTime));


                    for (int i = 0; i < maxEnemies; i++)
                    {
                        startTime += incr;
                        // Random.Range(-2, 3) yields an int from -2 to 2. The single-enemy branch
                        // uses Random.Range(-2, 2), which gives -2 to 1.
                        StartCoroutine(CreateEnemy(UnityEngine.Random.Range(0, maxEnemyTypes), startTime, UnityEngine.Random.Range(-2, 3), 0.5f, 2000, 0));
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
					waveTxt.text = "Level Completed";
					waveObj.SetActive(true);
                    // Reached when stage 2's enemies are gone; stage stays 3.
                    SetLevelCompleted();

                    break;

            }

        }
        else if (phase != phaseFinal && stage < finalStage)
        {
            GetSuitableLocs();


            // Only the -1 branch passes this delay; the random branch passes 0.
            startTime = 0.5f;

            // Taken from stage 2's setup onward. Stages 0 and 1 set enemyType to 5 and use the
            // else branch.
            if (enemyType == -1)
            {
                StartCoroutine(CreateEnemy(UnityEngine.Random.Range(0, maxEnemyTypes), startTime, UnityEngine.Random.Range(-2, 2), -0.5f, 2000,0));
            }

            else
            {
                StartCoroutine(CreateEnemy(UnityEngine.Random.Range(0, maxEnemyTypes), 0, 0, 0, 0, 0));
            }



            // One more enemy is counted and phase takes one step towards phaseFinal. phase starts
            // at 0 after each batch, so the branch stops exactly at the limit.
            enemiesNumb++;
            phase++;
        }
    }
}
