/*
 * Runs a protection level through a staged spawn script. Start fills the inherited spawn and
 * behaviour fields, shows the level title and schedules ManageEnemies after 5 seconds.
 * ManageEnemies launches the current stage's batch whenever enemiesNumb is zero or below.
 * Otherwise it adds single enemies until phase reaches phaseFinal. Stage 1 setup also turns on
 * ammo drops, clears the death counter and activates weapons[0]. Values set in one stage's wave 0
 * block carry into later stages unless replaced, and stage 4 reports the level completed.
 */
using System;
using System.Linq;
using UnityEngine.UI;

public class City_8_friendprotect : LEVELCNTRL
{
    void Start()
    {
        ammoProb = 8;
        stage = 0;
        // phaseFinal 5 is not replaced in stage 0, so up to 5 single enemies can follow the first
        // batch.
        phaseFinal = 5;
        finalStage = 99;
        maxEnemies = 1;
        wave = 0;
        waveFinal = 2;
        speedAdj = true;
        maxEscapes = 0;

        healthMultiplier = 1; //Default enemy health multiplied by this amount

        // These are squares: 1600 and 4000 match 40 and about 63.2 units, and the group pair 3600
        // and 10000 match 60 and 100.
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
        // Invoke runs ManageEnemies by name after 5 seconds; the title below is shown first.
        Invoke("ManageEnemies",5f);
		waveTxt.text = "Level 9";
		waveObj.SetActive(true);

    }

    protected override void ManageEnemies()
    {
        // A count of zero or below starts the current stage's batch; otherwise the else branch may
        // add one enemy.
        if (enemiesNumb <= 0)
        {
            switch (stage)
            {
                //Stage 0
                case (0):

                    startTime = 6.0f;
                    // First visit of the stage only. startTime is reset from 6 to 0, so the four
                    // enemies get delays incr, 2·incr, 3·incr and 4·incr.
                    if (wave == 0)
                    {
						waveTxt.text = "Wave 1";
						waveObj.SetActive(true);

                        maxEnemies = 4;
                        maxEnemyTypes = 5;

                        panicSpeedMin = 2.1f;
                        panicSpeedMax = 2.3f;

                        // With waveFinal 0 the check below matches at once, giving one batch and
                        // then stage 1.
                        waveFinal = 0;

                        enemyType = 5;
                        startTime = 0f;


                    }

                    StartCoroutine(GetSuitableLocs(startTime));


                    // The int Random.Range excludes its upper bound, so types 0 to 4 are drawn.
                    for (int i = 0; i < maxEnemies; i++)
                    {
                        startTime += incr;
                        StartCoroutine(CreateEnemy(UnityEngine.Random.Range(0, maxEnemyTypes), startTime, 0, 0, 0, 0));
                    }

                    // Raised by the number of CreateEnemy coroutines started above. phase resets
                    // so the single-enemy limit applies afresh.
                    enemiesNumb += maxEnemies;
                    phase = 0;

                    // On the stage's last wave, wave returns to 0 so the next stage's setup block
                    // runs on its first batch.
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
						
                        // -1 makes the single-enemy branch below spawn type 5 in mode 1, as this
                        // batch does, but it passes 1600 where this batch passes 1300.
                        enemyType = -1;

                        // At most five single enemies follow this batch.
                        phaseFinal = 5;
                        waveFinal = 0;
                        wave = 0;

                        // Ammo drops switch on here, and the death count restarts from 0 in the
                        // same step that activates weapons[0].
                        giveAmmo = true;
                        enemyDeaths = 0;
                        weapons[0].SetActive(true);
                    }

                    StartCoroutine(GetSuitableLocs(startTime));

                    // The three enemies share one delay, 5 + incr.
                    startTime += incr;
                    StartCoroutine(CreateEnemy(5, startTime, 1, 0.1f, 1300, 45));
                    StartCoroutine(CreateEnemy(5, startTime, 1, 0.1f, 1300, 45));
                    StartCoroutine(CreateEnemy(5, startTime, 1, 0.1f, 1300, 45));

                    // Three, matching the three CreateEnemy calls.
                    enemiesNumb += 3;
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

                    // This start time is used on wave 1. The wave 0 block resets it to 5, so the
                    // first batch starts from 5 and the second from 2.
                    startTime = 2.0f;
                    if (wave == 0)
                    {
                        waveTxt.text = "Wave 3";
                        waveObj.SetActive(true);

                        // Two batches: wave 0 runs this setup, and wave 1 reuses maxEnemies 5 and
                        // maxEnemyTypes 6.
                        waveFinal = 1;

                        maxEnemies = 5;
                        maxEnemyTypes = 6;

                        // 2 is not a special value in the else branch, so single enemies get a
                        // random type from 0 to 5. phaseFinal stays 5 from stage 1.
                        enemyType = 2;

                        panicSpeedMin = 2.5f;
                        panicSpeedMax = 2.8f;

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

                    startTime = 5.0f;
                    if (wave == 0)
                    {
						waveTxt.text = "Final wave";
						waveObj.SetActive(true);

                        waveFinal = 0;
                        // Only one single enemy follows this batch.
                        phaseFinal = 1;

                        maxEnemies = 2;

                        // -2 makes the single-enemy branch spawn type 7 with the same arguments as
                        // this batch.
                        enemyType = -2;
                        speedMin = 1.0f;
                        speedMax = 1.0f;

                        // Enemies created after this point get 1.25 times the default health.
                        healthMultiplier = 1.25f;

                    }

                    StartCoroutine(GetSuitableLocs(startTime));


                    for (int i = 0; i < maxEnemies; i++)
                    {
                        startTime += incr;
                        StartCoroutine(CreateEnemy(7, startTime, 666, 0.1f, 1600,45));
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
                    // Runs once the final batch has been cleared; stage is left at 4.
                    SetLevelCompleted();

                    break;

            }

        }
        else if (phase != phaseFinal && stage < finalStage)
        {
            // Each call adds one enemy and raises phase. Because phase restarts at 0 per batch and
            // rises by one, the branch stops exactly at phaseFinal. finalStage 99 keeps the stage
            // check true for stages 0 to 4.
            StartCoroutine(GetSuitableLocs(startTime));

            startTime = 0.5f;

            if (enemyType == -1)
            {
                StartCoroutine(CreateEnemy(5, startTime, 1, 0.1f, 1600,45));
            }
            else if (enemyType == -2)
            {
                StartCoroutine(CreateEnemy(7, startTime, 666, 0.1f, 1600,45));
            }
            else
            {
                StartCoroutine(CreateEnemy(UnityEngine.Random.Range(0, maxEnemyTypes), 0, 0, 0, 0, 0));
            }



            // Keeps the count matched to the one enemy just started.
            enemiesNumb++;
            phase++;
        }




    }
}
