using System.Collections.Generic;
using UnityEngine;

namespace Gameplay
{
	/// <summary>
	/// Keeps the sound switch, the master volume each game state asks for, and the named
	/// checkpoints the menus set. There is no audio device here, so the volume is only held.
	/// </summary>
	public sealed class CheckpointManager : MonoBehaviour
	{
		private static CheckpointManager instance;
		private bool primaryUnlocked = true;
		private float masterVolume = 1f;
		private Dictionary<string, bool> checkpoints = new Dictionary<string, bool>();

		public static CheckpointManager Instance
		{
			get { return instance; }
		}

		public bool IsPrimaryUnlocked
		{
			get { return primaryUnlocked; }
		}

		public float MasterVolume
		{
			get { return masterVolume; }
		}

		void Awake()
		{
			instance = this;
		}

		public void EnablePrimary()
		{
			primaryUnlocked = true;
		}

		public void DisablePrimary()
		{
			primaryUnlocked = false;
		}

		public void SetMasterVolume(float volume)
		{
			masterVolume = volume;
		}

		public void SetCheckpoint(string name, bool reached)
		{
			checkpoints[name] = reached;
		}

		public void ResetCheckpoints()
		{
			checkpoints.Clear();
		}
	}
}
