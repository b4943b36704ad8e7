using UnityEngine;

/// <summary>
/// Marks an object made by PoolManager; ReturnToPool puts it away for the next Spawn of its name.
/// </summary>
public class PoolObject : MonoBehaviour
{
	public string poolName;

	public void ReturnToPool()
	{
		gameObject.SetActive(false);
		PoolManager.Return(this);
	}
}
