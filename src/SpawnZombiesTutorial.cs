/*
 * Takes a zombie from the pool, tints it black and places it for its tier and kind. It registers
 * the zombie with the level's progress tracker, sets its power-up drop type and chance, and plays
 * the spawn effect.
 */
using UnityEngine;
using Gameplay;


public class SpawnZombiesTutorial : SpawnZombies {
	public SpawnZombiesTutorial() : base() { }

  public GameObject SpawnZombie(PowerUpTier tier, ZombieKind kind, Constants.PowerUpType powerUpType, float DropChance)
  {
    GameObject zombie = PoolManager.Spawn(GetSpawnLabel(kind));
    
    // An empty pool gives null, which is returned without any setup.
    if (zombie != null)
    {
      zombie.GetComponent<tk2dSprite>().color = Color.black;
      zombie.transform.position = ComputeSpawnPosition(tier, kind);
      
      LevelManager.Instance.ProgressTracker.AddZombieToGameArea(zombie);
      EnemyInfo enemyInfo = zombie.GetComponent<EnemyInfo>();
      enemyInfo.DropPowerUp = powerUpType;
      enemyInfo.DropChance = DropChance;
      
      PlaySpawnFx(kind);
    }
    
    return zombie;

  }
}
