using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pools of objects by prefab name: Spawn reuses an object returned to the pool, or makes a new one
/// from the prefab.
/// </summary>
public static class PoolManager
{
	static Dictionary<string, List<PoolObject>> free = new Dictionary<string, List<PoolObject>>();
	static Dictionary<string, List<PoolObject>> made = new Dictionary<string, List<PoolObject>>();

	public static GameObject Spawn(string name)
	{
		List<PoolObject> list;
		if (free.TryGetValue(name, out list))
		{
			while (list.Count > 0)
			{
				PoolObject pooled = list[list.Count - 1];
				list.RemoveAt(list.Count - 1);
				// Objects of an unloaded scene are gone; they are dropped here.
				if (pooled != null)
				{
					pooled.gameObject.SetActive(true);
					return pooled.gameObject;
				}
			}
		}
		GameObject prefab = (GameObject)Resources.Load(name);
		if (prefab == null)
			return null;
		GameObject created = (GameObject)Object.Instantiate(prefab);
		created.name = name;
		PoolObject poolObject = created.GetComponent<PoolObject>();
		if (poolObject == null)
			poolObject = created.AddComponent<PoolObject>();
		poolObject.poolName = name;
		List<PoolObject> all;
		if (!made.TryGetValue(name, out all))
			made[name] = all = new List<PoolObject>();
		all.Add(poolObject);
		return created;
	}

	/// <summary>
	/// The objects of one name that are out of the pool now.
	/// </summary>
	public static List<GameObject> Spawned(string name)
	{
		List<GameObject> spawned = new List<GameObject>();
		List<PoolObject> all;
		if (made.TryGetValue(name, out all))
			foreach (PoolObject pooled in all)
				if (pooled != null && pooled.gameObject.activeSelf)
					spawned.Add(pooled.gameObject);
		return spawned;
	}

	public static void Return(PoolObject pooled)
	{
		// An object no pool made (a scene page) is only put away.
		if (pooled.poolName == null)
			return;
		List<PoolObject> list;
		if (!free.TryGetValue(pooled.poolName, out list))
		{
			list = new List<PoolObject>();
			free[pooled.poolName] = list;
		}
		if (!list.Contains(pooled))
			list.Add(pooled);
	}
}
