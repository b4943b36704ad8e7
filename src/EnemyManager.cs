using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The enemies now in play; each EnemyInfo adds itself while its object is active.
/// </summary>
public static class EnemyManager
{
	public static List<GameObject> enemies = new List<GameObject>();
}
