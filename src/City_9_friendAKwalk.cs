/*
 * Runs an escort level whose stages advance on waypoints rather than on wave counts. Start sets
 * the inherited fields and calls ManageEnemies at once, so stage 0's first batch is queued before
 * the title is set. Stages 0 and 1 repeat their batches because waveFinal is 999. WaypointReached
 * moves stage on when waypoint 3 is reached and again at waypoint 7. Each time it resets wave, so
 * the next batch runs the new stage's setup. Stage 1 setup switches the active spawn group,
 * refreshes _locs and releases the friend that waypoint 3 held.
 */
using System;
using System.Linq;
using UnityEngine.UI;
using UnityEngine;

public class City_9_friendAKwalk : LEVELCNTRL
{
    void Start()
    {
        ammoProb = 10;
        stage = 0;
        wave = 0;
        phaseFinal = 5;
        finalStage = 99;
        maxEnemies = 1;
        waveFinal = 2;
        speedAdj = true;
        maxEscapes = 0;

        healthMultiplier = 1; //Default enemy health multiplied by this amount

        minSpawnDistanceSqr = 1600;
        maxSpawnDistanceSqr = 4000;

        minGroupSpawnDistSqr = 3600;
        maxGroupSpawnDistSqr = 10000;

        //The distance from the target that enemy must be at to be spawned
        speedMin = 1f;
        speedMax = 1.0f;

        panicSpeedMin = 1.0f;
        panicSpeedMax = 1.0f;

        minIdle = 1f;
        maxIdle = 0f;

        sightRangeMin = 1200; //The min distance enemy will first see the player
        sightRangeMax = 1200; //The max distance enemy will first see the player

        escapeProb = 999999;
        fightProb = 1;
        huntProb = 1;

        //retaliation
        retaliationRad = 900;
        // Called directly rather than through Invoke, so stage 0's batch starts without the
        // 5-second wait.
        ManageEnemies();
		waveTxt.text = "Level 11";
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

                    // Used on waves after the first; wave 0 resets it to 0.
                    startTime = 6.0f;
                    if (wave == 0)
                    {

                        maxEnemies = 5;
                        maxEnemyTypes = 5;

                        panicSpeedMin = 2.0f;
                        panicSpeedMax = 2.3f;

                        // 999 keeps the wave check from matching in practice, so batches repeat
                        // until WaypointReached advances stage.
                        waveFinal = 999;

                        enemyType = 5;
                        startTime = 0.0f;


                    }

                    StartCoroutine(GetSuitableLocs(startTime));


                    for (int i = 0; i < maxEnemies; i++)
                    {
                        startTime += incr;
                        StartCoroutine(CreateEnemy(UnityEngine.Random.Range(0, maxEnemyTypes), startTime, 0, 0, 0, 0));
                    }

                    // Counts the CreateEnemy coroutines just started. phase resets so up to
                    // phaseFinal, 5, single enemies can follow.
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

                    startTime = 4.0f;
                    if (wave == 0)
                    {

                        maxEnemies = 5;
                        maxEnemyTypes = 6;

                        panicSpeedMin = 2.3f;
                        panicSpeedMax = 2.3f;

                        waveFinal = 999;

                        enemyType = 5;
                        startTime = 0.0f;

                        // Swap the active spawn group, then search. FindGameObjectsWithTag returns
                        // only active objects, so searching after the swap gives _locs the set
                        // that is active now.
                        grouplocs[0].SetActive(false);
                        grouplocs[1].SetActive(true);
                        _locs = GameObject.FindGameObjectsWithTag("Respawn");

                        // Undoes the 999 wait set at waypoint 3. The friend gets a zero wait time,
                        // and InterruptWait runs on it after 2 seconds.
                        friends[0].transform.GetChild(0).gameObject.GetComponent<AIProtector>().Invoke("InterruptWait",2);
                        friends[0].transform.GetChild(0).gameObject.GetComponent<AIProtector>().SetWaitTime(0, 0);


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
             
                // Reached after waypoint 7 moves stage to 2 and the count drops to zero or below.
                case (2):
					waveTxt.text = "Level Completed";
					waveObj.SetActive(true);
                    SetLevelCompleted();

                    break;

            }

        }
        else if (phase != phaseFinal && stage < finalStage)
        {
            StartCoroutine(GetSuitableLocs(startTime));

            startTime = 0.5f;

            // enemyType is 5 in both stages here, so single enemies take the last branch, with a
            // random type and 0 for the other arguments.
            if (enemyType == 3)
            {
                StartCoroutine(CreateEnemy(enemyType, startTime, 0, 0, 0, 0));
            }
            else if (enemyType == -2)
            {
                StartCoroutine(CreateEnemy(7, startTime, 666, 0.1f, 9999,40));
            }
            else
            {
                StartCoroutine(CreateEnemy(UnityEngine.Random.Range(0, maxEnemyTypes), 0, 0, 0, 0, 0));
            }



            enemiesNumb++;
            phase++;
        }




    }

    /// <summary>
    /// currentWP selects the response; indices other than 3 and 7 change nothing.
    /// </summary>
    public override void WaypointReached()
    {

        switch (currentWP)
        {
            //When saved friend reaches waypoint 3
            case (3):

                // Holds the friend at waypoint 3 with a 999 wait until stage 1's setup sets it to
                // zero. wave = 0 makes that setup run on the next batch.
                friends[0].transform.GetChild(0).gameObject.GetComponent<AIProtector>().SetWaitTime(999, 999);
                wave = 0;
                stage++;
                break;

           



            // Moves stage from 1 to 2, so the next batch call shows completion.
            case (7):
                stage++;
                break;
        }




    }
}
