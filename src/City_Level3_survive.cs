/*
 * Runs a survival level of four spawning stages and a completion stage. Start seeds the inherited
 * spawn, speed, sight and behaviour fields, queues ManageEnemies after 5 seconds and shows the
 * title. ManageEnemies starts the current stage's batch when enemiesNumb is zero or below.
 * Otherwise it adds one enemy while phase differs from phaseFinal, which is 10 from stage 0 on.
 * WaypointReached holds the friend and moves stage on by one when waypoint 4 is reached. Settings
 * that a stage's setup leaves unchanged carry into the next stage.
 */
using System;
using System.Linq;
using UnityEngine.UI;

public class City_Level3_survive : LEVELCNTRL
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
        huntProb = 999;

        //retaliation
        retaliationRad = 400;
        // Invoke calls ManageEnemies by name after 5 seconds.
        Invoke("ManageEnemies",5f);
		waveTxt.text = "Level 4";
		waveObj.SetActive(true);

    }

    protected override void ManageEnemies()
    {
        // Zero or below starts the stage's batch; any other count goes to the single-enemy branch.
        if (enemiesNumb <= 0)
        {
            switch (stage)
            {
                //Stage 0
                case (0):

                    startTime = 5.0f;
                    // First visit only. startTime is reset to 0, so the four enemies get delays
                    // from incr up to 4·incr.
                    if (wave == 0)
                    {
						waveTxt.text = "Wave 1";
						waveObj.SetActive(true);

                        maxEnemies = 4;
                        maxEnemyTypes = 5;

                        panicSpeedMin = 1.5f;
                        panicSpeedMax = 2f;

                        phaseFinal = 10;


                        // The check below matches at once, giving one batch and then stage 1.
                        waveFinal = 0;

                        enemyType = 5;
                        startTime = 0.0f;


                    }

                    StartCoroutine(GetSuitableLocs(startTime));


                    // The int Random.Range excludes its top, so types 0 to 4 are drawn here.
                    for (int i = 0; i < maxEnemies; i++)
                    {
                        startTime += incr;
                        StartCoroutine(CreateEnemy(UnityEngine.Random.Range(0, maxEnemyTypes), startTime, 0, 0, 0, 0));
                    }

                    // Counts the coroutines just started. phase resets so up to ten single enemies
                    // can follow.
                    enemiesNumb += maxEnemies;
                    phase = 0;

                    // wave returns to 0 so the next stage's setup runs on its first batch.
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
                        maxEnemyTypes = 6;

                        panicSpeedMin = 2f;
                        panicSpeedMax = 2.5f;

						phaseFinal = 10;


                        waveFinal = 0;

                        enemyType = 5;
                        // This stage has only wave 0, so this 3.0 is the start time actually used,
                        // giving delays from 3 + incr to 3 + 4·incr.
                        startTime = 3.0f;

						// Set here and kept through the remaining stages.
						huntProb = 1;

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

                    startTime = 3.0f;
                    if (wave == 0)
                    {
						waveTxt.text = "Wave 3";
						waveObj.SetActive(true);

						
                        maxEnemies = 4;
                        maxEnemyTypes = 7;

						// Faster speed and wider sight apply to enemies created from here on, and
						// stage 3 keeps them.
						speedMin = 1.5f;
						speedMax = 1.5f;
						sightRangeMin = 1100;
						sightRangeMax = 1600;

						panicSpeedMin = 2.3f;
                        panicSpeedMax = 2.5f;

						phaseFinal = 10;


                        waveFinal = 0;

						enemyType = 5;
                        startTime = 3.0f;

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

                    startTime = 2.0f;
                    if (wave == 0)
                    {
						waveTxt.text = "Final wave";
						waveObj.SetActive(true);

						maxEnemies = 5;
                        maxEnemyTypes = 7;

                        panicSpeedMin = 2.2f;
                        panicSpeedMax = 2.5f;

						phaseFinal = 10;


                        // Two batches: wave 0 runs this setup with start 3.0, and wave 1 skips it
                        // and starts from the 2.0 above.
                        waveFinal = 1;

						// -1 makes the single enemies use the same random mode range and values as
						// this batch.
						enemyType = -1;
                        startTime = 3.0f;


                    }

                    StartCoroutine(GetSuitableLocs(startTime));


                    for (int i = 0; i < maxEnemies; i++)
                    {
                        startTime += incr;
                        // Random.Range(-2, 2) gives an int from -2 to 1.
                        StartCoroutine(CreateEnemy(UnityEngine.Random.Range(0, maxEnemyTypes), startTime, UnityEngine.Random.Range(-2, 2), -0.1f, 1200, 0));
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

                //Stage 4

                case (4):
					waveTxt.text = "Level Completed";
					waveObj.SetActive(true);
                    // Runs when the count is zero or below with stage at 4; stage stays 4.
                    SetLevelCompleted();

                    break;

            }

        }
        else if (phase != phaseFinal && stage < finalStage)
        {
            GetSuitableLocs();


            // Passed only by the -1 branch; the random branch passes 0.
            startTime = 0.5f;

            if (enemyType == -1)
            {
                StartCoroutine(CreateEnemy(UnityEngine.Random.Range(0, maxEnemyTypes), startTime, UnityEngine.Random.Range(-2, 2), -0.1f, 1200,0));
            }

            else
            {
                StartCoroutine(CreateEnemy(UnityEngine.Random.Range(0, maxEnemyTypes), 0, 0, 0, 0, 0));
            }



            // One more enemy is counted. phase climbs by one from 0 after each batch and stops at
            // phaseFinal.
            enemiesNumb++;
            phase++;
        }
    }

    /// <summary>
    /// currentWP selects the response: only 4 changes state, 5 does nothing and other indices fall
    /// through.
    /// </summary>
    public override void WaypointReached()
    {

        switch (currentWP)
        {
            //When saved friend reaches waypoint 4
            case (4):

                // Holds the friend with a 999 wait, then resets wave and advances stage. The next
                // batch therefore runs the next stage's setup even if the current stage has waves
                // left.
                friends[0].transform.GetChild(0).gameObject.GetComponent<AIProtector>().SetWaitTime(999, 999);
                wave = 0;
                stage++;
                break;

            case (5):
                break;
        }




    }
}
