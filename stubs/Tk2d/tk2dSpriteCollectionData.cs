// Stand-in for 2D Toolkit's tk2dSpriteCollectionData, written for this project: the art is missing, so every name gets the next free id and keeps it.
using System.Collections.Generic;

public class tk2dSpriteCollectionData
{
	static readonly Dictionary<string, int> ids = new Dictionary<string, int>();

	// The one collection every sprite answers with; all collections share the same name-to-id table.
	internal static readonly tk2dSpriteCollectionData Shared = new tk2dSpriteCollectionData();

	public int GetSpriteIdByName(string name)
	{
		lock (ids)
		{
			int id;
			if (!ids.TryGetValue(name ?? string.Empty, out id))
			{
				id = ids.Count;
				ids.Add(name ?? string.Empty, id);
			}
			return id;
		}
	}
}
