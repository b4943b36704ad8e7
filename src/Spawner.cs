/*
 * Spawns a pooled "Bullet1" every 2.5 seconds at a random point within 3 units of the world
 * origin.
 */
using UnityEngine;
using System.Collections;

public class Spawner : MonoBehaviour 
{
	
	void Start () 
	{	
		StartCoroutine(SpawnerRoutine());	
	}
	
	IEnumerator SpawnerRoutine() 
	{
		while(true) 
		{
			GameObject clone = PoolManager.Spawn("Bullet1");
    		// A null spawn ends the loop for good.
    		if (clone != null) 
			{
        		clone.transform.position = Random.insideUnitSphere * 3.0f;
				yield return new WaitForSeconds(2.5f);
    		}
			else
				yield break;
        }
	}
}
