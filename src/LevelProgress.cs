using System.Collections.Generic;
using UnityEngine;
using Gameplay;

/// <summary>
/// Keeps the enemies alive in the level, and the jumpers standing on a landing point. The lists
/// are handed out as they are, so holders see later changes.
/// </summary>
public class LevelProgress
{
	private List<GameObject> m_enemies = new List<GameObject>();
	private Dictionary<int, GameObject> m_jumpers = new Dictionary<int, GameObject>();

	public List<GameObject> Enemies
	{
		get { return m_enemies; }
	}

	/// <summary>
	/// Jumpers by instance id; a jumper is out of it while it slides to the other side.
	/// </summary>
	public Dictionary<int, GameObject> Jumpers
	{
		get { return m_jumpers; }
	}

	/// <summary>
	/// A pooled enemy spawned again is listed once.
	/// </summary>
	public void AddZombieToGameArea(GameObject pEnemy)
	{
		if (!m_enemies.Contains(pEnemy))
		{
			m_enemies.Add(pEnemy);
		}
	}

	/// <summary>
	/// Called when an enemy dies or goes back to its pool.
	/// </summary>
	public void RemoveEnemy(int pInstanceId)
	{
		m_enemies.RemoveAll(delegate(GameObject lEnemy) { return lEnemy == null || lEnemy.GetInstanceID() == pInstanceId; });
		m_jumpers.Remove(pInstanceId);
	}

	public void AddJumper(GameObject pJumper)
	{
		m_jumpers[pJumper.GetInstanceID()] = pJumper;
	}

	public void RemoveJumper(GameObject pJumper)
	{
		RemoveJumper(pJumper.GetInstanceID());
	}

	public void RemoveJumper(int pInstanceId)
	{
		m_jumpers.Remove(pInstanceId);
	}

	/// <summary>
	/// Sounds are known to the notifier by name; a jumper's sound goes by its id.
	/// </summary>
	public void PlaySFX(int pSoundId)
	{
		AudioPlayer.Notifier.Play(pSoundId.ToString());
	}
}
