/*
 * Runs a wave-based survival level. Start sets the spawning and AI tuning fields inherited from
 * LEVELCNTRL, then calls ManageEnemies at once. ManageEnemies is a state machine on stage and
 * wave. When enemiesNumb drops to zero or below, it launches a full wave of staggered CreateEnemy
 * coroutines and advances wave, then stage. While enemies remain, each call adds one refill enemy
 * until phase reaches phaseFinal, and enemyType records which wave's spawn arguments that refill
 * copies.
 */
using UnityEngine;

public class Forest_friendgunsurvival : LEVELCNTRL 
{
	void Start () 
	{
		ammoProb = 6;
		stage = 0;
		wave = 0;
		phaseFinal = 5;
		finalStage = 99;
		maxEnemies = 1;
		waveFinal = 2;
		
		getPlayerMult = 0.5f;
		getFriendMult = 1.5f;
		
		speedAdj = true;
		maxEscapes = 0;
		healthMultiplier = 1.0f;
		
		// Spawn distances are kept as squares: 30*30 = 900.
		minSpawnDistanceSqr = 30*30;
		maxSpawnDistanceSqr = 4000;
		minGroupSpawnDistSqr = 3600;
		maxGroupSpawnDistSqr = 10000;
		
		speedMin = 1.0f;
		speedMax = 1.0f;
		panicSpeedMin = 1.0f;
		panicSpeedMax = 1.0f;
		
		minIdle = 1.0f;
		maxIdle = 0.0f;
		sightRangeMin = 30*30;
		sightRangeMax = 30*30;
		escapeProb = 999999;
		fightProb = 1;
		huntProb = 9999;
		retaliationRad = 900;
		
		// Called directly rather than delayed, so the first wave is set up during Start itself.
		ManageEnemies();
	}
	
	
	override protected void ManageEnemies()
	{
		// A new wave is built only once the live-enemy count is zero or below; any other call
		// falls through to the refill branch.
		if(enemiesNumb <= 0)
		{
			switch (stage)
			{
				case 0:
				{
					startTime = 4.0f;
					// This block runs only on a stage's first wave, which starts at 3.0 seconds;
					// later waves reuse its settings and start at 4.0.
					if (wave == 0) 
					{
						waveObj.SetActive(true);
						
						maxEnemies = 4;
						maxEnemyTypes = 5;

						speedMin = 3.5f;
						speedMax = 3.5f;

						panicSpeedMin = 2.0f;
						panicSpeedMax = 2.3f;
						// waveFinal 99 keeps this stage going for 100 waves, wave 0 through 99,
						// before stage advances.
						waveFinal = 99;
						
						enemyType = -1;
						startTime = 3.0f;
					}
					
					StartCoroutine(GetSuitableLocs(startTime));
					// The delay grows by incr before each spawn: with startTime 3.0 and four
					// enemies they appear at 3+incr, 3+2·incr, 3+3·incr and 3+4·incr seconds.
					for (int i = 0; i < maxEnemies; i++)
					{
						startTime += incr;
						// The integer form of Random.Range excludes its upper bound, so types 0 to
						// 4 here.
						StartCoroutine(CreateEnemy(Random.Range(0,maxEnemyTypes), startTime, 1, -2.0f, 30.0f*30, 30));
					}
	
					enemiesNumb += maxEnemies;
					// phase counts refills within this wave; resetting it lets the refill branch
					// run again up to phaseFinal times.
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
						grouplocs[0].SetActive(true);
						grouplocs[1].SetActive(false);
						// FindGameObjectsWithTag returns only active objects, so the group toggles
						// above must come first to change which spawn points end up in _locs.
						_locs = GameObject.FindGameObjectsWithTag("Respawn");
						waveTxt.text = "Wave 2";
						waveObj.SetActive(true);
						
						maxEnemies = 3;
						huntProb = 99999;
						sightRangeMin = 900;
						sightRangeMax = 900;
						maxEnemyTypes = 7;
						speedMin = 4.0f;
						speedMax = 4.0f;
						
						panicSpeedMin = -3.0f;
						panicSpeedMax = -3.0f;
						waveFinal = 99;
						
						enemyType = -1;
						startTime = 3.0f;
					}
					
					StartCoroutine(GetSuitableLocs(startTime));
					for (int i = 0; i < maxEnemies; i++)
					{
						startTime += incr;
						// Only types 4 to 6, since Random.Range(4, 7) never returns 7.
						StartCoroutine(CreateEnemy(Random.Range(4,maxEnemyTypes), startTime, 2, 0f, 30.0f*30, 30));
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
						waveTxt.text = "Wave 3";
						waveObj.SetActive(true);
						waveFinal = 99;
						maxEnemies = 4;
						maxEnemyTypes = 7;
						enemyType = -2;
						speedMin = 3.3f;
						speedMax = 3.5f;
                        panicSpeedMin = 0.0f;
                        panicSpeedMax = 0.0f;
					}
					
					StartCoroutine(GetSuitableLocs(startTime));
					for (int i = 0; i < maxEnemies; i++)
					{
						startTime += incr;
						// Random.Range(-1, 2) picks -1, 0 or 1 separately for each enemy.
						StartCoroutine(CreateEnemy(Random.Range(0,maxEnemyTypes), startTime, Random.Range(-1,2), -2.0f, 30.0f*30, 30));
					}
	
					enemiesNumb += maxEnemies;
					phase = 0;
					
					if (wave == waveFinal)
					{
						// Setting stage to finalStage and then incrementing leaves it at
						// finalStage + 1, which is 100.
						stage = finalStage;
						wave = 0;
						stage++;
					}
					else {wave++;}
				}
				break;
				
				
				case 3:
				{
					startTime = 5.0f;
					if (wave == 0) 
					{
						waveTxt.text = "Wave 4";
						waveObj.SetActive(true);
						waveFinal = 3;
						maxEnemies = 2;
						enemyType = -2;
						speedMin = 1.0f;
						speedMax = 1.0f;
						healthMultiplier = 1.25f;
					}
					
					StartCoroutine(GetSuitableLocs(startTime));
					for (int i = 0; i < maxEnemies; i++)
					{
						startTime += incr;
						StartCoroutine(CreateEnemy(7, startTime, 666, 0.1f, 99999f, 60));
					}
	
					enemiesNumb += maxEnemies;
					phase = 0;
					
					if (wave == waveFinal)
					{
						stage = finalStage;
						wave = 0;
						stage++;
					}
					else {wave++;}
				}
				break;
			}
			
			if (stage == finalStage) {SetLevelCompleted();}
		}
		
		
		else if ((phase != phaseFinal) && (stage < finalStage))
		{
			// This call gets the startTime left by the last spawn, before it is reset to 0.5 for
			// the refill enemy.
			StartCoroutine(GetSuitableLocs(startTime));
			startTime = 0.5f;
			
			// The refill enemy copies the spawn arguments of stage 0 (enemyType -1) or
			// stage 2 (-2).
			if (enemyType == -1) {StartCoroutine(CreateEnemy(Random.Range(0,maxEnemyTypes), startTime, 1, -2.0f, 30.0f*30, 30));}
			else if (enemyType == -2) {StartCoroutine(CreateEnemy(Random.Range(0,maxEnemyTypes), startTime, Random.Range(-1,2), -2.0f, 30.0f*30, 30));}
			else {StartCoroutine(CreateEnemy(Random.Range(0,maxEnemyTypes), 0f, 0, 0.0f, 0.0f, 0));}
			
			// Each refill counts as a live enemy and uses up one of phaseFinal refills; once phase
			// equals phaseFinal, calls made while enemies are alive spawn nothing.
			enemiesNumb++;
			phase++;
		}
	}
}
