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
			if (File.Exists(m_ODATA_Response_High_file))
			{
				READ_HIGHSCORE = new StreamReader(m_ODATA_Response_High_file);
				asp = (PlayerSnapshot)new XmlSerializer(typeof(PlayerSnapshot)).Deserialize(READ_HIGHSCORE);
				ClosePrimaryStreams();
			}
			yield return null;
		}

		IEnumerator WritePrimaryRoutine()
		{
			OUTGOING_HIGHSCORE = new StreamWriter(m_ODATA_Response_High_file);
			OUTGOING_HIGHSCORE.Write(SerializeToString(asp));
			ClosePrimaryStreams();
			yield return null;
		}

		IEnumerator ReadBackupRoutine()
		{
			if (File.Exists(m_ODATA_Response_Week_file))
			{
				READ_WEEKSCORE = new StreamReader(m_ODATA_Response_Week_file);
				php = (LevelSnapshot)new XmlSerializer(typeof(LevelSnapshot)).Deserialize(READ_WEEKSCORE);
				CloseBackupStreams();
			}
			yield return null;
		}

		IEnumerator WriteBackupRoutine()
		{
			OUTGOING_WEEKSCORE = new StreamWriter(m_ODATA_Response_Week_file);
			OUTGOING_WEEKSCORE.Write(SerializeToString(php));
			CloseBackupStreams();
			yield return null;
		}
	}
}
