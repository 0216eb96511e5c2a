/*
 * Cycles through the waves array, spawning one enemy from the pool every timeBetweenSpawns seconds
 * of the current wave. OnEnable arms the first wave's end time and spawn timer. Update then spawns
 * each time that timer elapses, and moves on to the next wave (wrapping to the first) once
 * waveDuration has passed.
 */
using UnityEngine;

// NONE is a pause wave; each other name is the name of an enemy's template in the pool.
public enum enemyNames { NONE, Zombie, Skeleton }

[System.Serializable]
public class Wave{
	public string caption;
	public float timeBetweenSpawns;
	public float waveDuration;
	public enemyNames enemyName;
}

[System.Serializable]
public class EnemySpawner : MonoBehaviour {
	public PoolManager pool;
	public Wave[] waves;
	
	public Vector3 randomizePosition;
	private Vector3 positionShift;
	
	private bool isEmpty;
	private float timer;
	
	private float startEmitOnTime;
	
	private int currentWave;
	private float endCurrentWaveTime;
	
	// Use this for initialization
	public virtual void OnEnable () {
		endCurrentWaveTime = Time.time + waves[currentWave].waveDuration;
		ChangeTimer(waves[currentWave].timeBetweenSpawns);
	}
	
	public virtual void  Update () {	
		if (startEmitOnTime < Time.time)
			{
				EmittPickups();
				startEmitOnTime = Time.time + timer;
			}
			
		// This check runs after the spawn check, so a spawn that falls due in the same frame still
		// uses the old wave. For example, timeBetweenSpawns 2 and waveDuration 10 from time 0 give
		// spawns near 2, 4, 6, 8 and possibly 10, since each next spawn is timed from the frame
		// that fired.
		if (Time.time > endCurrentWaveTime){
			if (currentWave < waves.Length - 1)
				currentWave++;
			else
				currentWave = 0;
			
			endCurrentWaveTime = Time.time + waves[currentWave].waveDuration;
			ChangeTimer(waves[currentWave].timeBetweenSpawns);
		}
	}
	
	public virtual void  EmittPickups (){
		GameObject enemyObject = null;
			
		if (!isEmpty && waves[currentWave].enemyName != enemyNames.NONE)
			{
				enemyObject = pool.GetObjectByName(waves[currentWave].enemyName.ToString());
				
				if (enemyObject)
					{		
						Vector3 enemyPosition = enemyObject.transform.position;
						// Each axis takes a separate Random.onUnitSphere call, so the offset stays
						// within plus or minus randomizePosition on each axis.
						enemyPosition.x = transform.position.x + positionShift.x + Random.onUnitSphere.x * randomizePosition.x;
						enemyPosition.y = transform.position.y + positionShift.y + Random.onUnitSphere.y * randomizePosition.y;
						enemyPosition.z = transform.position.z + positionShift.z + Random.onUnitSphere.z * randomizePosition.z;
						enemyObject.transform.position = enemyPosition;
					}
			}
			
			if (pool.Pool.Length > 0)
				isEmpty = false;
	}
	
	public virtual void  ChangeTimer ( float newValue  ){
		timer = newValue;
		startEmitOnTime = Time.time + timer;
	}
}
