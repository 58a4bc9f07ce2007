/*
 * Registers and initializes its pool at start, then spawns from it every delay seconds at random
 * points within 25 units of the world origin.
 */
using System.Collections;
using UnityEngine;

public class PoolSpawner : MonoBehaviour 
{
	public Pool pool = new Pool {size = 100, allowGrowth = true};
	public float delay = 0.1f;

	void Start()
	{
		PoolsManager.RegisterPool(pool);
		pool.Initialize();

		StartCoroutine(Spawn());
	}

	IEnumerator Spawn()
	{
		while (true) 
		{
			pool.Spawn(Random.insideUnitSphere * 25, Quaternion.identity);
			yield return new WaitForSeconds(delay);
		}
	}
}
