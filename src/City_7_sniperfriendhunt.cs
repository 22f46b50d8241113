/*
 * Drives a level as a stage-by-stage spawn script. Start seeds the spawn, speed, sight and
 * behaviour fields inherited from LEVELCNTRL, fixes the sniper's ammo, shows the level title and
 * schedules the first ManageEnemies call after 5 seconds. Each ManageEnemies call does one of two
 * things. When enemiesNumb is zero or below, it launches the current stage's batch; otherwise it
 * adds one enemy while phase differs from phaseFinal. Values written in a stage's wave 0 setup
 * stay in the shared fields until a later stage replaces them. Stages 0 to 3 spawn enemies and
 * stage 4 marks the level completed.
 */
using System;
using System.Linq;
using UnityEngine.UI;

public class City_7_sniperfriendhunt : LEVELCNTRL
{
    void Start()
    {
        ammoProb = 9;
        stage = 0;
        phaseFinal = 5;
        finalStage = 99;
        // maxEnemies and waveFinal set here are replaced in stage 0's wave 0 block before they are
        // read. phaseFinal 5 is kept, so up to 5 single enemies can follow the first batch.
        maxEnemies = 1;
        wave = 0;
        waveFinal = 2;
        getPlayerMult = 0.5f;
        getFriendMult = 3;

        speedAdj = true;
        maxEscapes = 0;

        healthMultiplier = 1; //Default enemy health multiplied by this amount

        // These are squares: 1600 and 5000 match 40 and about 70.7 units, and the group pair 3600
        // and 10000 match 60 and 100.
        minSpawnDistanceSqr = 1600;
        maxSpawnDistanceSqr = 5000;

        minGroupSpawnDistSqr = 3600;
        maxGroupSpawnDistSqr = 10000;

        //The distance from the target that enemy must be at to be spawned
        speedMin = 1.5f;
        speedMax = 1.5f;

        panicSpeedMin = 1.0f;
        panicSpeedMax = 1.0f;

        minIdle = 1f;
        maxIdle = 0f;

        sightRangeMin = 1200; //The min distance enemy will first see the player
        sightRangeMax = 1200; //The max distance enemy will first see the player

        escapeProb = 999999;
        fightProb = 1;
        huntProb = 9999;

        //retaliation
        retaliationRad = 900;
        // Invoke calls ManageEnemies by name once, after 5 seconds; the level title set on the
        // next lines shows first.
        Invoke("ManageEnemies",5f);
		waveTxt.text = "Level 8";
		waveObj.SetActive(true);
        // Fixed sniper ammo for this level, written into the player's PlayerShoot component.
        player.GetComponent<PlayerShoot>().sniperTotAmmo = 24;

    }

    protected override void ManageEnemies()
    {
        // A count of zero or below starts the current stage's batch; any other count goes to the
        // single-enemy branch below.
        if (enemiesNumb <= 0)
        {
            switch (stage)
            {
                //Stage 0
                case (0):

                    startTime = 6.0f;
                    // The wave 0 block is one-time stage setup, and later waves of the same stage
                    // skip it and keep its values. Here it resets startTime from 6 to 0, so the
                    // five enemies get delays incr, 2·incr and so on up to 5·incr.
                    if (wave == 0)
                    {
						waveTxt.text = "Wave 1";
						waveObj.SetActive(true);

                        maxEnemies = 5;
                        maxEnemyTypes = 5;

                        panicSpeedMin = 2.0f;
                        panicSpeedMax = 2.3f;

                        // With waveFinal 0 the check below matches at once, so this stage runs a
                        // single batch and stage becomes 1.
                        waveFinal = 0;

                        enemyType = 5;
                        startTime = 0.0f;


                    }

                    StartCoroutine(GetSuitableLocs(startTime));


                    // Each enemy's delay grows by incr to stagger the spawns. The int overload of
                    // Random.Range excludes its upper bound, so maxEnemyTypes 5 draws types 0 to
                    // 4.
                    for (int i = 0; i < maxEnemies; i++)
                    {
                        startTime += incr;
                        StartCoroutine(CreateEnemy(UnityEngine.Random.Range(0, maxEnemyTypes), startTime, 0, 0, 0, 0));
                    }

                    // Raised by the number of CreateEnemy coroutines just started. phase resets to
                    // 0 so up to phaseFinal single enemies may follow this batch.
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

                        // -1 tells the trickle branch below to spawn type 5 in mode 2, as this
                        // stage does.
                        enemyType = -1;

                        waveFinal = 0;
                        // Allows up to 10 single enemies after this batch. Stage 2 sets no
                        // phaseFinal, so both of its waves keep this limit of 10.
                        phaseFinal = 10;
                        wave = 0;

                    }

                    StartCoroutine(GetSuitableLocs(startTime));

                    // All three enemies share the delay 5 + incr.
                    startTime += incr;
                    StartCoroutine(CreateEnemy(5, startTime, 2, 0.1f, 99999, 60));
                    StartCoroutine(CreateEnemy(5, startTime, 2, 0.1f, 99999, 60));
                    StartCoroutine(CreateEnemy(5, startTime, 2, 0.1f, 99999, 60));

                    // Three, matching the three CreateEnemy calls above.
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

                    startTime = 5.0f;
                    if (wave == 0)
                    {
                        waveTxt.text = "Wave 3";
                        waveObj.SetActive(true);

                        // waveFinal 1 gives this stage two batches. Wave 0 runs this setup, and
                        // wave 1 skips it, reusing maxEnemies 6 and the 5.0 start time set above.
                        waveFinal = 1;

                        maxEnemies = 6;
                        maxEnemyTypes = 7;

                        // 2 is neither -1 nor -2, so single enemies in this stage take the last
                        // branch, with a random type from 0 to 6.
                        enemyType = 2;

                        panicSpeedMin = 2.5f;
                        panicSpeedMax = 2.5f;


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
                        // Only three single enemies may follow this final batch.
                        phaseFinal = 3;

                        huntProb = 1;

                        maxEnemies = 2;

                        // -2 makes the trickle branch spawn type 7 with the 666 argument, as
                        // this stage does.
                        enemyType = -2;


                        speedMin = 1.0f;
                        speedMax = 1.0f;

                        // Enemies created from here on get 1.25 times the default health.
                        healthMultiplier = 1.25f;

                    }

                    StartCoroutine(GetSuitableLocs(startTime));


                    for (int i = 0; i < maxEnemies; i++)
                    {
                        startTime += incr;
                        StartCoroutine(CreateEnemy(7, startTime, 666, 0.1f, 99999,30));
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
                    SetLevelCompleted();

                    break;

            }

        }
        else if (phase != phaseFinal && stage < finalStage)
        {
            // Reached only while enemies remain. Each call adds one enemy and raises phase, and
            // phase starts at 0 after each batch, so the branch stops exactly when phase reaches
            // phaseFinal. finalStage 99 keeps the stage check true for every stage used here.
            StartCoroutine(GetSuitableLocs(startTime));

            // This delay is used by the -1 and -2 branches; the random branch passes 0 instead.
            startTime = 0.5f;

            if (enemyType == -1)
            {
                StartCoroutine(CreateEnemy(5, startTime, 2, 0.1f, 9999,50));
            }
            else if (enemyType == -2)
            {
                StartCoroutine(CreateEnemy(7, startTime, 666, 0.1f, 9999,30));
            }
            else
            {
                StartCoroutine(CreateEnemy(UnityEngine.Random.Range(0, maxEnemyTypes), 0, 0, 0, 0, 0));
            }



            // Keeps the count in step with the single CreateEnemy just started.
            enemiesNumb++;
            phase++;
        }




    }
}
