/*
 * Runs a hunt level of three waves and a completion stage. Start tunes the inherited fields and
 * uses Invoke to schedule ManageEnemies five seconds later. With no live enemies, ManageEnemies
 * starts the current stage's single wave (waveFinal is 0 in each), spawns enemies on incr-spaced
 * delays and moves to the next stage. With enemies alive, it adds one refill per call until phase
 * reaches phaseFinal, and stage 3 completes the level.
 */
using UnityEngine;

public class Forest_grouphunt_b_snipersolo : LEVELCNTRL 
{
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
		
		// Squared distances: 2500 is 50 units and 10000 is 100.
		minSpawnDistanceSqr = 2500;
		maxSpawnDistanceSqr = 10000;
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
		
		Invoke("ManageEnemies", 5);
		
		waveTxt.text = "Level 5";
		waveObj.SetActive(true);
	}
	
	
	override protected void ManageEnemies()
	{
		if(enemiesNumb <= 0)
		{
			switch (stage)
			{
				case 0:
				{
					startTime = 5.0f;
					if (wave == 0) 
					{
						waveTxt.text = "Wave 1";
						waveObj.SetActive(true);
						
						maxEnemies = 3;
						maxEnemyTypes = 4;
						panicSpeedMin = 1.6f;
						panicSpeedMax = 2.1f;
						
						// Allows ten refills after the first three enemies of this wave.
						phaseFinal = 10;
						waveFinal = 0;
						
						enemyType = 5;
						startTime = 5.0f;
					}
					
					// Gets the wave's base delay before the loop pushes startTime later.
					StartCoroutine(GetSuitableLocs(startTime));
					
					for (int i = 0; i < maxEnemies; i++)
					{
						// The delay grows before each spawn, so three enemies appear at 5+incr,
						// 5+2·incr and 5+3·incr seconds.
						startTime += incr;
						StartCoroutine(CreateEnemy(Random.Range(0,maxEnemyTypes), startTime, 0, 0f, 0f, 0));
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
					startTime = 5.0f;
					if (wave == 0) 
					{
						waveTxt.text = "Wave 2";
						waveObj.SetActive(true);
						
						maxEnemies = 4;
						maxEnemyTypes = 5;
						speedMin = 1.0f;
						speedMax = 1.0f;
						
						sightRangeMin = 1100;
						sightRangeMax = 1600;
						
						panicSpeedMin = 2.2f;
						panicSpeedMax = 2.5f;
						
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
						StartCoroutine(CreateEnemy(Random.Range(0,maxEnemyTypes), startTime, 0, 0f, 0f, 0));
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
					startTime = 5.0f;
					if (wave == 0) 
					{
						// Squares of 40 and 80 narrow the spawn band for the final wave.
						minSpawnDistanceSqr = 40*40;
						maxSpawnDistanceSqr = 80*80;
						waveTxt.text = "Final wave";
						waveObj.SetActive(true);

						maxEnemies = 4;
						maxEnemyTypes = 6;
						panicSpeedMin = 2.2f;
						panicSpeedMax = 2.5f;
						
						// Gives the final wave 17 refills.
						phaseFinal = 17;
						waveFinal = 0;
						
						enemyType = -1;
						startTime = 5.0f;
					}
					
					StartCoroutine(GetSuitableLocs(startTime));
					for (int i = 0; i < maxEnemies; i++)
					{
						startTime += incr;
						// Random.Range(-2, 2) gives -2, -1, 0 or 1, since the upper bound is
						// excluded.
						StartCoroutine(CreateEnemy(Random.Range(0,maxEnemyTypes), startTime, Random.Range(-2,2), 0.5f, 4500f, 0));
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
					// Reached after the final wave's stage++; the next call with no live enemies
					// completes the level.
					waveTxt.text = "Level Completed";
					waveObj.SetActive(true);
					SetLevelCompleted();
				}	
				break;
			}
		}
		
		
		else if ((phase != phaseFinal) && (stage < finalStage))
		{
			// Unlike the wave paths, the refill calls GetSuitableLocs directly, with no delay
			// argument and no coroutine.
			GetSuitableLocs();
			startTime = 0.5f;
			
			// Only the final wave, with enemyType -1, refills with spread arguments like its
			// wave's; other stages refill with all-zero arguments.
			if (enemyType == -1) {StartCoroutine(CreateEnemy(Random.Range(0,maxEnemyTypes), startTime, Random.Range(-2,2), -0.5f, 40.0f*40, 0));}
			else {StartCoroutine(CreateEnemy(Random.Range(0,maxEnemyTypes),  0f, 0, 0f, 0f, 0));}
			
			enemiesNumb++;
			phase++;
		}
	}
	
}
