using System.Collections;
using UnityEngine;

namespace Gameplay
{
public sealed partial class ContentLoader
{
	/// <summary>
	/// Reads the news entry from the game's server: one field a line, in ImageEntry's order (id,
	/// title, link, picture address, caption, width, height). Offline, on an error, or when the
	/// entry is the one already seen, Source stays empty.
	/// </summary>
	IEnumerator FetchStartupData()
	{
		if(GameConfig.ServerUrl == string.Empty || Application.internetReachability == NetworkReachability.NotReachable)
		{
			yield break;
		}
		WWW www = new WWW(GameConfig.ServerUrl);
		yield return www;
		if(www.error != null)
		{
			yield break;
		}
		string[] fields = www.text.Replace("\r", string.Empty).Split('\n');
		int id = int.Parse(fields[0]);
		if(id == savedPosition)
		{
			yield break;
		}
		ImageEntry entry = new ImageEntry(id, fields[1], fields[2], fields[3], fields[4], float.Parse(fields[5]), float.Parse(fields[6]));
		// LoadTextureRoutine hands the picture over only while no entry is held, so the entry is
		// held once its picture has come.
		while(fields[3] != string.Empty && entry.Texture == null)
		{
			yield return null;
		}
		source = entry;
	}
}
}
