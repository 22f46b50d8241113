/*
 * Drives a five-stage survival level with a friend. Start sets the inherited tuning fields, shows
 * the level title and uses Invoke to schedule the first ManageEnemies call five seconds later.
 * Each call with no live enemies launches the current stage's wave of staggered CreateEnemy
 * coroutines, then advances wave and then stage. Calls made while enemies remain add single refill
 * enemies, capped per wave by phaseFinal, and stage 4 shows the completion text and calls
 * SetLevelCompleted.
 */
using UnityEngine;

public class Forest_friendsurvival_b_akdef : LEVELCNTRL 
{
	public GameObject sniperBuddy;
	
	// Sets general level parameters and starts level
	void Start () 
	{
		stage = 0;
		phaseFinal = 5;
		finalStage = 99;
		maxEnemies = 5;
		
		wave = 0;
		waveFinal = 2;
		
		speedAdj = true;
		maxEscapes = 0;
		healthMultiplier = 1.0f;
		
		minSpawnDistanceSqr = 30*30;
		maxSpawnDistanceSqr = 99999;
		minGroupSpawnDistSqr = 3600;
		maxGroupSpawnDistSqr = 10000;
		
		speedMin = 1.0f;
		speedMax = 1.0f;
		panicSpeedMin = 1.0f;
		panicSpeedMax = 1.0f;
		
		minIdle = 1.0f;
		maxIdle = 0.0f;
		sightRangeMin = 1200;
		sightRangeMax = 40*40;
		escapeProb = 999999;
		fightProb = 2;
		huntProb = 1;
		retaliationRad = 400;
		
		// Invoke finds the method by its string name, so this text must match ManageEnemies
		// exactly.
		Invoke("ManageEnemies", 5);
		
		waveTxt.text = "Level 11";
		waveObj.SetActive(true);
	}
	
	
	// Sets up enemies for each wave
	override protected void ManageEnemies()
	{
		if(enemiesNumb <= 0)
		{
			switch (stage)
			{
				case 0:
				{
					if (wave == 0) 
					{
						waveTxt.text = "Wave 1";
						waveObj.SetActive(true);
						phaseFinal = 6;
						maxEnemies = 5;
						GetSuitableLocs();
						
						maxEnemyTypes = 3;
						panicSpeedMin = 1.5f;
						panicSpeedMax = 2.2f;
						// waveFinal 0 makes this stage a single wave.
						waveFinal = 0;
					}
					
					startTime = 4.0f;
					// Here each enemy is started before incr is added, so the first spawns at
					// startTime itself: 4.0, then 4.0+incr, and so on.
					for (int i = 0; i < maxEnemies; i++)
					{
						StartCoroutine(CreateEnemy(Random.Range(0,maxEnemyTypes), startTime, 0, 0f, 0f, 0));
						startTime += incr;
					}
	
					enemiesNumb += maxEnemies;
					phase = 0;
					
					if (wave == waveFinal)
					{
						wave = 0;
						stage++;
					}
					else {wave++;}
				}
				break;
					
				case 1:
				{
					startTime = 6.0f;
					if (wave == 0) 
					{
						grouplocs[0].SetActive(false);
						grouplocs[1].SetActive(true);
						// Only active objects are found by tag, so toggling the groups first
						// decides which spawn points are used from this stage on.
						_locs = GameObject.FindGameObjectsWithTag("Respawn");
						waveTxt.text = "Wave 2";
						waveObj.SetActive(true);

						panicSpeedMin = 2.7f;
						panicSpeedMax = 3.0f;
						// waveFinal 1 gives two waves; the second spawns from 6.0 seconds, because
						// startTime is lowered to 5.0 only on wave 0.
						waveFinal = 1;
						phaseFinal = 10;
						
						maxEnemies = 4;
						GetSuitableLocs();
						startTime = 5.0f;
						
						// A fixed type 3 also makes the refill branch spawn type 3.
						enemyType = 3;
					}

					for (int i = 0; i < maxEnemies; i++)
					{
						StartCoroutine(CreateEnemy(3, startTime, 0, 0f, 0f, 0));
						startTime += incr;
					}
	
					enemiesNumb += maxEnemies;
					phase = 0;
					
					if (wave == waveFinal)
					{
						wave = 0;
						stage++;
					}
					else {wave++;}
				}
				break;
				
                case 2:
                {
                    startTime = 4.0f;
                    if (wave == 0) 
                    {
						grouplocs[0].SetActive(true);
						grouplocs[1].SetActive(true);
						_locs = GameObject.FindGameObjectsWithTag("Respawn");
						waveTxt.text = "Wave 3";
						waveObj.SetActive(true);

                        panicSpeedMin = 2.0f;
                        panicSpeedMax = 2.7f;
                        waveFinal = 1;
						
						maxEnemyTypes = 5;
						maxEnemies = 5;
						// -1 switches refills back to a random type.
						enemyType = -1;
						GetSuitableLocs();
						startTime = 10.0f;
					}
					
					for (int i = 0; i < maxEnemies; i++)
					{
						StartCoroutine(CreateEnemy(Random.Range(0,maxEnemyTypes), startTime, 0, 0f, 0f, 0));
						startTime += incr;
					}
	
					enemiesNumb += maxEnemies;
					phase = 0;
					
					if (wave == waveFinal)
					{
						wave = 0;
						stage++;
					}
					else {wave++;}
				}
				break;
				
				
				case 3:
				{
					if (wave == 0) 
					{
						waveTxt.text = "Final wave";
						waveObj.SetActive(true);
						panicSpeedMin = 2.2f;
						panicSpeedMax = 2.8f;
						GetSuitableLocs();
						waveFinal = 0;
						// Up to 15 refills keep the final wave going.
						phaseFinal = 15;
						// Raises the type range from 5 to 6 so Random.Range can now return 5;
						// maxEnemies stays at 5 from stage 2.
						maxEnemyTypes++;
					}
					
					startTime = 4.0f;
					for (int i = 0; i < maxEnemies; i++)
					{
						StartCoroutine(CreateEnemy(Random.Range(0,maxEnemyTypes), startTime, 0, 0f, 0f, 0));
						startTime += incr;
					}
	
					enemiesNumb += maxEnemies;
					phase = 0;
					
					if (wave == waveFinal)
					{
						wave = 0;
						stage++;
					}
					else {wave++;}
				}
				break;
				
				
				case 4:
				{
					// Stage 4 spawns nothing; reaching it with no live enemies ends the level.
					waveTxt.text = "Level Completed";
					waveObj.SetActive(true);
					SetLevelCompleted();
				}	
				break;
			}
		}
		
		
		else if ((phase != phaseFinal) && (stage < finalStage))
		{
			GetSuitableLocs();
			startTime = 0.5f;
			
			// Stage 0 never sets enemyType, so its refills use whatever value the field already
			// holds.
			if (enemyType == -1) {StartCoroutine(CreateEnemy(Random.Range(0,maxEnemyTypes), startTime, 0, 0f, 0f, 0));}
			else {StartCoroutine(CreateEnemy(enemyType, startTime, 0, 0f, 0f, 0));}
			
			enemiesNumb++;
			phase++;
		}
	}
	
}
