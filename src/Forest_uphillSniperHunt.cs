/*
 * Runs an escort-style sniper level in which waypoints, not a timer, start the waves. Start tunes
 * the inherited fields and sets the player's sniper ammo, but does not call ManageEnemies.
 * WaypointReached picks a stage for each currentWP, calls ManageEnemies and sets a 999, 999 wait
 * on the first friend's AIProtector. Stages 0 and 1 end by setting stage to -1, so the call that
 * finds their enemies gone runs case -1. That case invokes InterruptWait on the same AIProtector
 * two seconds later. Stage 2 plays two waves, then stage 3 completes the level.
 */
using UnityEngine;

public class Forest_uphillSniperHunt : LEVELCNTRL 
{
	void Start () 
	{
		ammoProb = 9;
		stage = 0;
		phaseFinal = 5;
		finalStage = 99;
		maxEnemies = 5;
		
		wave = 0;
		waveFinal = 2;
		
		speedAdj = true;
		maxEscapes = 0;
		healthMultiplier = 1.0f;
		
		minSpawnDistanceSqr = 1400;
		maxSpawnDistanceSqr = 4500;
		minGroupSpawnDistSqr = 3600;
		maxGroupSpawnDistSqr = 10000;
		
		speedMin = 1.0f;
		speedMax = 1.0f;
		panicSpeedMin = 1.0f;
		panicSpeedMax = 1.0f;
		
		minIdle = 1.0f;
		maxIdle = 0.0f;
		sightRangeMin = 99999;
		sightRangeMax = 99999;
		escapeProb = 999999;
		fightProb = 2;
		huntProb = 1;
		retaliationRad = 400;

		
		// Reset sniper bullets
		player.GetComponent<PlayerShoot>().sniperTotAmmo = 500;
		
		waveTxt.text = "Level 12";
		waveObj.SetActive(true);
	}
	
	
	
	override protected void ManageEnemies()
	{
		if(enemiesNumb <= 0)
		{
			switch (stage)
			{
				case -1:
				{
					// stage stays -1, so each later call with no live enemies repeats this Invoke
					// until a waypoint sets a new stage.
					friends[0].transform.GetChild(0).gameObject.GetComponent<AIProtector>().Invoke("InterruptWait", 2);
				}
				break;
				
				
				case 0:
				{
					if (wave == 0) 
					{
						maxEnemies = 4;
						maxEnemyTypes = 5;

						panicSpeedMin = 1.3f;
						panicSpeedMax = 1.8f;
						
						waveFinal = 0;
					}
					
					// Gets startTime as the previous call left it, before it is reset to 1.0
					// below.
					StartCoroutine(GetSuitableLocs(startTime));
					startTime = 1.0f;
					for (int i = 0; i < maxEnemies; i++)
					{
						// Four enemies appear at 1+incr through 1+4·incr seconds.
						startTime += incr;
						StartCoroutine(CreateEnemy(Random.Range(0,maxEnemyTypes), startTime, 0, 0f, 0f, 0));
					}
	
					enemiesNumb += maxEnemies;
					phase = 0;
					
					if (wave == waveFinal)
					{
						wave = 0;
						// Instead of advancing, stage is parked at -1 until the next waypoint
						// picks one.
						stage = -1;
					}
					else {wave++;}
				}
				break;
					
				case 1:
				{
					// waveFinal is 0 and the wave's end resets wave to 0, so each waypoint visit
					// to this stage reapplies these settings.
					if (wave == 0) 
					{
						maxEnemies = 5;
						maxEnemyTypes = 7;

						panicSpeedMin = 2.0f;
						panicSpeedMax = 2.6f;
						
						waveFinal = 0;
					}
					
					StartCoroutine(GetSuitableLocs(startTime));
					startTime = 1.0f;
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
						stage = -1;
					}
					else {wave++;}
				}
				break;
				
                case 2:
                {
                    startTime = 2.0f;
                    if (wave == 0) 
                    {
                        panicSpeedMin = 2.6f;
                        panicSpeedMax = 3.0f;
                        // Halves enemy health for the last stage, which plays two waves.
                        healthMultiplier = 0.5f;
                        waveFinal = 1;
                        phase = 0;
                        phaseFinal = 10;
                        maxEnemies = 5;
                        maxEnemyTypes = 7;
                        // Wave 0 starts at 3.0 and wave 1 at 2.0, the value set above.
                        startTime = 3.0f;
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
						// Moves to stage 3, so the next call with no live enemies completes the
						// level.
						stage++;
					}
					else {wave++;}
				}
				break;
				
				
				case 3:
				{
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
			
			if (enemyType == -1) {StartCoroutine(CreateEnemy(Random.Range(0,maxEnemyTypes), startTime, 0, 0f, 0f, 0));}
			else if (enemyType == 5) {StartCoroutine(CreateEnemy(enemyType, startTime, 1, 0f, 9999f, 50));}
			else {StartCoroutine(CreateEnemy(enemyType, startTime, 0, 0f, 0f, 0));}
			
			enemiesNumb++;
			phase++;
		}
	}
	
	
	override public void WaypointReached()
	{
		switch (currentWP)
		{
			// Stage is not assigned here, so the call runs the current stage, which is 0 as Start
			// left it.
			case 1:
			{
				// ManageEnemies starts a wave only if enemiesNumb is zero or below; with enemies
				// still alive, this call just adds a refill.
				ManageEnemies();
				// The long wait is set after the wave starts; case -1 later ends it through
				// InterruptWait.
				friends[0].transform.GetChild(0).gameObject.GetComponent<AIProtector>().SetWaitTime (999, 999);
			}	
			break;
				
			
			case 2:
			{
				// Waypoint 2 replays stage 0 and waypoints 3 to 6 replay stage 1, each overriding
				// the parked -1.
				stage = 0;
				ManageEnemies();
				friends[0].transform.GetChild(0).gameObject.GetComponent<AIProtector>().SetWaitTime (999, 999);
			}	
			break;
			
			
			case 3:
			{
				stage = 1;
				ManageEnemies();
				friends[0].transform.GetChild(0).gameObject.GetComponent<AIProtector>().SetWaitTime (999, 999);
			}
			break;
			
			
			case 4:
			{
				stage = 1;
				ManageEnemies();
				friends[0].transform.GetChild(0).gameObject.GetComponent<AIProtector>().SetWaitTime (999, 999);
			}
			break;
			
			
			case 5:
			{
				stage = 1;
				ManageEnemies();
				friends[0].transform.GetChild(0).gameObject.GetComponent<AIProtector>().SetWaitTime (999, 999);
			}
			break;
			
			
			case 6:
			{
				stage = 1;
				ManageEnemies();
				friends[0].transform.GetChild(0).gameObject.GetComponent<AIProtector>().SetWaitTime (999, 999);
			}
			break;
			
			
            case 7:
            {
                stage = 2;
                // No wait is set at the last waypoint; wave is reset before the call, so stage 2
                // starts with its first wave.
                wave = 0;
                ManageEnemies();
            }
            break;
		}
	}
	
}
