/*
 * Holds the player, level and score snapshots in one MonoBehaviour that persists across scenes,
 * and reads, writes and deletes a primary and a backup save file under Unity's persistent data
 * folder. Awake publishes the instance, and Start must run before the file calls because it builds
 * the snapshots and both paths. The public methods only start coroutines. The combined routines
 * run the primary step before the backup step.
 */
using UnityEngine;
using System;
using System.IO;
using System.Xml.Serialization;
using System.Collections;

namespace Gameplay
{
	public sealed partial class SaveManager : MonoBehaviour
	{
		private StreamReader primaryReader, backupReader;
		private StreamWriter primaryWriter, backupWriter;
		/// <summary>
		/// Delete guards: each is true only during the close-and-delete steps of its routine, and a
		/// routine that starts while its flag is set skips its body.
		/// </summary>
		private bool deletingPrimary,deletingBackup;
		private PlayerSnapshot playerSnapshot;
		private LevelSnapshot levelSnapshot;
		private StringContainer scores;
		/// <summary>
		/// Stay at their initial value until Start runs, so existence checks and deletes made
		/// before then do not look at the save locations.
		/// </summary>
		private string primaryPath=string.Empty,backupPath=string.Empty;

		public SaveManager()
		{
		}

		/// <summary>
		/// Set in Awake and null before that; if several instances exist, the last Awake to run
		/// wins.
		/// </summary>
		private static SaveManager instance = null;

		public static SaveManager Instance {
			get {return instance;}
		}
	
		public PlayerSnapshot Player {
			get {return playerSnapshot;}
		}
	
		public LevelSnapshot Level {
			get {return levelSnapshot;}
		}
	
		public StringContainer Scores {
			get {return scores;}
		}

		void Awake()
		{
			instance = this;
			// Keeps this object, its snapshots and any open streams alive when scenes load.
			DontDestroyOnLoad(gameObject);
		}

		// Use this for initialization
		void Start ()
		{
			playerSnapshot = new PlayerSnapshot();
			levelSnapshot = new LevelSnapshot();
			scores = new StringContainer();
			// Each path comes from a looked-up template, with the persistent data folder inserted
			// by String.Format.
			primaryPath = String.Format(StringTable.Get(17423),Application.persistentDataPath);
		 	backupPath = String.Format(StringTable.Get(17450),Application.persistentDataPath);

			// The started read routine reads the file before its first pause, so SaveToWorld applies
			// the loaded data; on a first run the fresh snapshot is pushed to the world and then
			// written out as the primary file.
			if (PrimaryExists ()==true) {
				LoadPrimary();
				playerSnapshot.SaveToWorld();
			} else {
				playerSnapshot.SaveToWorld();
				SavePrimary();
			}
		}

		public void LoadAll()
		{
			StartCoroutine (LoadAllRoutine());
		}

		public void SaveAll()
		{
			StartCoroutine (SaveAllRoutine());
		}

		public void LoadPrimary()
		{
			StartCoroutine (ReadPrimaryRoutine());
		}

		public void SavePrimary()
		{
			StartCoroutine (WritePrimaryRoutine());
		}

		public void LoadBackup()
		{
			StartCoroutine (ReadBackupRoutine());
		}

		public void SaveBackup()
		{
			StartCoroutine (WriteBackupRoutine());
		}

		public bool PrimaryExists()
		{
			return File.Exists (primaryPath);
		}

		public bool BackupExists()
		{
			return File.Exists (backupPath);
		}

		public void DeletePrimary()
		{
			StartCoroutine (DeletePrimaryRoutine());
		}

		public void DeleteBackup()
		{
			StartCoroutine (DeleteBackupRoutine());
		}

		IEnumerator LoadAllRoutine()
		{
			// Yielding a nested StartCoroutine waits for it to finish, so the backup read starts
			// only after the primary read ends.
			yield return StartCoroutine(ReadPrimaryRoutine());
			yield return StartCoroutine(ReadBackupRoutine());
		}

		public IEnumerator SaveAllRoutine()
		{
			yield return StartCoroutine(WritePrimaryRoutine());
			yield return StartCoroutine(WriteBackupRoutine());
		}

		void ClosePrimaryStreams()
		{
			// Nulling each handle after closing it means a later call skips streams that are
			// already closed.
			if (primaryReader != null)
			{
				primaryReader.Close ();
				primaryReader = null;
			}
			if (primaryWriter != null)
			{
				primaryWriter.Close ();
				primaryWriter = null;
			}
		}

		void CloseBackupStreams()
		{
			if (backupReader != null)
			{
				backupReader.Close ();
				backupReader = null;
			}
			if (backupWriter != null)
			{
				backupWriter.Close ();
				backupWriter = null;
			}
		}

		public static string SerializeToString(object dataToSerialize)
		{
			// The serializer is built for the runtime type, so a derived object is written with
			// its own fields; a null argument throws at GetType.
			XmlSerializer serializer = new XmlSerializer(dataToSerialize.GetType());
			using (StringWriter textWriter = new StringWriter())
			{
				serializer.Serialize(textWriter, dataToSerialize);
				return textWriter.ToString();
			}
		}

		IEnumerator DeletePrimaryRoutine()
		{
			if(!deletingPrimary)
			{
				if(File.Exists(primaryPath))
				{
					 deletingPrimary = true;
					 // Closes this class's open streams on the file before deleting it.
					 ClosePrimaryStreams();
					 File.Delete(primaryPath);
					 deletingPrimary = false;
				}
			}
			// The delete already ran synchronously when the routine started; this single yield
			// only ends the coroutine.
			yield return null;
		}

		IEnumerator DeleteBackupRoutine()
		{
			if(!deletingBackup)
			{
				if(File.Exists(backupPath))
				{
					 deletingBackup = true;
					 CloseBackupStreams();
					 File.Delete(backupPath);
					 deletingBackup = false;
				}
			}
			yield return null;
		}
	}
}
