using UnityEngine;
using System;
using System.IO;
using System.Xml.Serialization;
using System.Collections;

namespace Gameplay
{
	public sealed partial class SaveManager : MonoBehaviour
	{
		private StreamReader READ_HIGHSCORE, READ_WEEKSCORE;
		private StreamWriter OUTGOING_HIGHSCORE, OUTGOING_WEEKSCORE;
		private bool coroutine_phpst_stop,coroutine_phpst_para_stop;
		private PlayerSnapshot asp;
		private LevelSnapshot php;
		private StringContainer html;
		private string m_ODATA_Response_High_file=string.Empty,m_ODATA_Response_Week_file=string.Empty;

		public SaveManager()
		{
		}

		private static SaveManager instance = null;

		public static SaveManager Instance {
			get {return instance;}
		}
	
		public PlayerSnapshot Pages {
			get {return asp;}
		}
	
		public LevelSnapshot Items {
			get {return php;}
		}
	
		public StringContainer Scores {
			get {return html;}
		}

		void Awake()
		{
			// The last SaveManager to wake becomes the shared instance, and it survives scene
			// loads.
			instance = this;
			DontDestroyOnLoad(gameObject);
		}

		// Use this for initialization
		void Start ()
		{
			asp = new PlayerSnapshot();
			php = new LevelSnapshot();
			html = new StringContainer();
			// Both paths are built only in Start, so PrimaryExists and BackupExists test empty
			// paths until Start has run.
			m_ODATA_Response_High_file = String.Format(StringTable.Get(17423),Application.persistentDataPath);
		 	m_ODATA_Response_Week_file = String.Format(StringTable.Get(17450),Application.persistentDataPath);

			// The started read routine reads the file before its first pause, so SaveToWorld applies
			// the loaded data; on a first run the fresh snapshot is pushed to the world and then
			// written out as the primary file.
			if (PrimaryExists ()==true) {
				LoadPrimary();
				asp.SaveToWorld();
			} else {
				asp.SaveToWorld();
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
			return File.Exists (m_ODATA_Response_High_file);
		}

		public bool BackupExists()
		{
			return File.Exists (m_ODATA_Response_Week_file);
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
			// Each read is awaited in turn, so the backup is read only after the primary read has
			// finished.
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
			if (READ_HIGHSCORE != null)
			{
				READ_HIGHSCORE.Close ();
				READ_HIGHSCORE = null;
			}
			if (OUTGOING_HIGHSCORE != null)
			{
				OUTGOING_HIGHSCORE.Close ();
				OUTGOING_HIGHSCORE = null;
			}
		}

		void CloseBackupStreams()
		{
			if (READ_WEEKSCORE != null)
			{
				READ_WEEKSCORE.Close ();
				READ_WEEKSCORE = null;
			}
			if (OUTGOING_WEEKSCORE != null)
			{
				OUTGOING_WEEKSCORE.Close ();
				OUTGOING_WEEKSCORE = null;
			}
		}

		/// <summary>
		/// The serializer is built from the runtime type, so a subclass is written with its own
		/// fields; a null argument throws before any XML is written.
		/// </summary>
		public static string SerializeToString(object dataToSerialize)
		{
			XmlSerializer serializer = new XmlSerializer(dataToSerialize.GetType());
			using (StringWriter textWriter = new StringWriter())
			{
				serializer.Serialize(textWriter, dataToSerialize);
				return textWriter.ToString();
			}
		}

		IEnumerator DeletePrimaryRoutine()
		{
			if(!coroutine_phpst_stop)
			{
				if(File.Exists(m_ODATA_Response_High_file))
				{
					 // The flag makes a second delete request for the same file a no-op until this
					 // one has closed the open streams and removed the file.
					 coroutine_phpst_stop = true;
					 // Open reader or writer handles on the file are closed first, so no stream
					 // still holds the file while File.Delete runs.
					 ClosePrimaryStreams();
					 File.Delete(m_ODATA_Response_High_file);
					 coroutine_phpst_stop = false;
				}
			}
			yield return null;
		}

		IEnumerator DeleteBackupRoutine()
		{
			if(!coroutine_phpst_para_stop)
			{
				if(File.Exists(m_ODATA_Response_Week_file))
				{
					 coroutine_phpst_para_stop = true;
					 CloseBackupStreams();
					 File.Delete(m_ODATA_Response_Week_file);
					 coroutine_phpst_para_stop = false;
				}
			}
			yield return null;
		}
	}
}
