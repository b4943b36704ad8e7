using System.Collections;
using UnityEngine;

namespace Gameplay
{
public sealed partial class ContentLoader
{
	/// <summary>
	/// The news entry comes from the game's news server, whose address and feed are not part of
	/// these scripts; offline, or without it, no entry is fetched and Source stays empty.
	/// </summary>
	IEnumerator FetchStartupData()
	{
		yield break;
	}
}
}
