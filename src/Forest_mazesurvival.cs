/*
 * Runs a maze survival level of four waves followed by a completion stage. Start clears friend,
 * tunes the inherited spawn and AI fields and uses Invoke to schedule ManageEnemies five seconds
 * later. Each call with enemiesNumb at zero or below starts the current stage's wave of staggered
 * CreateEnemy coroutines and advances wave or stage. Calls made while enemies remain spawn one
 * refill each, at most phaseFinal per wave. Each stage sets enemyType as a marker that picks which
 * argument set the refill branch reuses.
 */
using UnityEngine;

public class Forest_mazesurvival : LEVELCNTRL 
{
	
	// Sets general level parameters and starts level
	void Start () 
	{
		ammoProb = 9;
		stage = 0;
		wave = 0;
		phaseFinal = 5;
		finalStage = 99;
		maxEnemies = 1;
		waveFinal = 2;
		
		getPlayerMult = 0.5f;
		getFriendMult = 1.5f;
		friend = null;
		
		speedAdj = true;
		maxEscapes = 0;
		healthMultiplier = 1.0f;
		
		minSpawnDistanceSqr = 2000;
		maxSpawnDistanceSqr = 5000;
		minGroupSpawnDistSqr = 3600;
		maxGroupSpawnDistSqr = 10000;
		
		speedMin = 1.0f;
		speedMax = 1.0f;
		panicSpeedMin = 1.0f;
		panicSpeedMax = 1.0f;
		
		minIdle = 1.0f;
		maxIdle = 0.0f;
		// Sight range is held as a square: 50*50 = 2500.
		sightRangeMin = 50*50;
		sightRangeMax = 50*50;
		escapeProb = 999999;
		fightProb = 1;
		huntProb = 9999;
		retaliationRad = 900;
		
		Invoke("ManageEnemies", 5);
		
		waveTxt.text = "Level 13";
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
					startTime = 4.0f;
					// Wave 0 lowers startTime to 3.0; any later wave of the stage keeps 4.0.
					if (wave == 0) 
					{
						waveTxt.text = "Wave 1";
						waveObj.SetActive(true);
						
						maxEnemies = 3;
						maxEnemyTypes = 4;

						speedMin = 3.5f;
						speedMax = 3.5f;

						panicSpeedMin = 2.0f;
						panicSpeedMax = 2.3f;
						waveFinal = 0;
						
						enemyType = -1;
						startTime = 3.0f;
					}
					
					StartCoroutine(GetSuitableLocs(startTime));
					for (int i = 0; i < maxEnemies; i++)
					{
						startTime += incr;
						// Types 0 to 3, because the integer form of Random.Range excludes
						// maxEnemyTypes.
						StartCoroutine(CreateEnemy(Random.Range(0,maxEnemyTypes), startTime, 1, -2.0f, 1200f, 30));
					}
	
					enemiesNumb += maxEnemies;
					// Resetting phase gives the new wave its own allowance of phaseFinal refills.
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
					startTime = 4.0f;
					if (wave == 0) 
					{
						waveTxt.text = "Wave 2";
						waveObj.SetActive(true);
						maxEnemies = 4;
						maxEnemyTypes = 6;

						speedMin = 3.5f;
						speedMax = 3.5f;

						panicSpeedMin = 2.0f;
						panicSpeedMax = 2.3f;
						waveFinal = 0;
						
						enemyType = -1;
						startTime = 3.0f;
					}

					StartCoroutine(GetSuitableLocs(startTime));
					for (int i = 0; i < maxEnemies; i++)
					{
						startTime += incr;
						StartCoroutine(CreateEnemy(Random.Range(0,maxEnemyTypes), startTime, 1, -2.0f, 1200f, 30));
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
						waveTxt.text = "Wave 3";
						waveObj.SetActive(true);
						maxEnemies = 4;
						maxEnemyTypes = 7;
						
						speedMin = 3.5f;
						speedMax = 3.5f;

						panicSpeedMin = 2.0f;
						panicSpeedMax = 2.3f;
						// waveFinal 1 gives this stage two waves before stage advances.
						waveFinal = 1;
						
						// 66 only tags this stage for the refill branch and is never passed to
						// CreateEnemy as a type.
						enemyType = 66;
						startTime = 3.0f;
					}
					
					StartCoroutine(GetSuitableLocs(startTime));
					for (int i = 0; i < maxEnemies; i++)
					{
						startTime += incr;
						// Random.Range(1, 3) yields 1 or 2.
						StartCoroutine(CreateEnemy(Random.Range(0,maxEnemyTypes), startTime, Random.Range(1,3), -2.0f, 1200f, 30));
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
					startTime = 4.0f;
					if (wave == 0) 
					{
						waveTxt.text = "Final wave";
						waveObj.SetActive(true);
						maxEnemies = 2;
						maxEnemyTypes = 7;
						enemyType = 7;
						
						// phaseFinal 1 allows a single refill during the final wave.
						phaseFinal = 1;

						speedMin = 3.5f;
						speedMax = 3.5f;

						panicSpeedMin = 2.0f;
						panicSpeedMax = 2.3f;
						waveFinal = 0;
						
						startTime = 3.0f;

						healthMultiplier = 1.5f;
					}
					
					StartCoroutine(GetSuitableLocs(startTime));
					for (int i = 0; i < maxEnemies; i++)
					{
						startTime += incr;
						// Both enemies use the fixed type 7 held in enemyType, which the refill
						// branch also matches.
						StartCoroutine(CreateEnemy(enemyType, startTime, 2, -2.0f, 40.0f*40, 40));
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
					// Stage 4 spawns nothing; the first call that finds no live enemies after the
					// final wave ends the level.
					waveTxt.text = "Level Completed";
					waveObj.SetActive(true);
					SetLevelCompleted();
				}	
				break;
			}
		}
		
		
		else if ((phase != phaseFinal) && (stage < finalStage))
		{
			// Reuses the startTime left by the last wave or refill as the delay, then resets it to
			// 0.5 for this spawn.
			StartCoroutine(GetSuitableLocs(startTime));
			startTime = 0.5f;
			
			if (enemyType == -1) {StartCoroutine(CreateEnemy(Random.Range(0,maxEnemyTypes), startTime, 1, -2.0f, 1200f, 30));}
			else if (enemyType == 7) {StartCoroutine(CreateEnemy(enemyType, startTime, 2, -2.0f, 40.0f*40, 40));}
			else if (enemyType == 66) {StartCoroutine(CreateEnemy(Random.Range(0,maxEnemyTypes), startTime, Random.Range(1,3), -2.0f, 30.0f*30, 30));}
			else {StartCoroutine(CreateEnemy(Random.Range(0,maxEnemyTypes), 0f, 0, 0.0f, 0.0f, 0));}
			
			// Each refill counts toward enemiesNumb, so the next wave waits until the refill enemy
			// is gone as well.
			enemiesNumb++;
			phase++;
		}
	}
}
