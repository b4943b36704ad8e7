/*
 * Coroutines that load and save the two snapshots as XML: each one does all of its file work
 * synchronously on its first step and then yields null once. A read leaves the current snapshot
 * untouched when its file is absent, and a write creates or overwrites the file. The streams are
 * kept in shared fields and are closed through ClosePrimaryStreams or CloseBackupStreams right
 * after use.
 */
using System.Collections;
using System.IO;
using System.Xml.Serialization;

namespace Gameplay
{
	/// <summary>
	/// The read and write routines: the primary file holds the PlayerSnapshot, the backup file
	/// the LevelSnapshot, each as XML.
	/// </summary>
	public sealed partial class SaveManager
	{
		IEnumerator ReadPrimaryRoutine()
		{
			if (File.Exists(primaryPath))
			{
				primaryReader = new StreamReader(primaryPath);
				playerSnapshot = (PlayerSnapshot)new XmlSerializer(typeof(PlayerSnapshot)).Deserialize(primaryReader);
				ClosePrimaryStreams();
			}
			yield return null;
		}

		IEnumerator WritePrimaryRoutine()
		{
			primaryWriter = new StreamWriter(primaryPath);
			primaryWriter.Write(SerializeToString(playerSnapshot));
			ClosePrimaryStreams();
			yield return null;
		}

		IEnumerator ReadBackupRoutine()
		{
			if (File.Exists(backupPath))
			{
				backupReader = new StreamReader(backupPath);
				levelSnapshot = (LevelSnapshot)new XmlSerializer(typeof(LevelSnapshot)).Deserialize(backupReader);
				CloseBackupStreams();
			}
			yield return null;
		}

		IEnumerator WriteBackupRoutine()
		{
			backupWriter = new StreamWriter(backupPath);
			backupWriter.Write(SerializeToString(levelSnapshot));
			CloseBackupStreams();
			yield return null;
		}
	}
}
