// Stand-in for 2D Toolkit's tk2dSpriteCollectionData, written for this project: the art is missing, so every name gets the next free id and keeps it.
using System.Collections.Generic;

public class tk2dSpriteCollectionData
{
	// Id 0 is the blank sprite a sprite has until one is set.
	static readonly Dictionary<string, int> ids = new Dictionary<string, int> { { string.Empty, 0 } };

	// The one collection every sprite answers with; all collections share the same name-to-id table.
	internal static readonly tk2dSpriteCollectionData Shared = new tk2dSpriteCollectionData();

	// As tk2d: the definitions by id, each with its name.
	public tk2dSpriteDefinition[] spriteDefinitions
	{
		get
		{
			lock (ids)
			{
				tk2dSpriteDefinition[] definitions = new tk2dSpriteDefinition[ids.Count];
				foreach (KeyValuePair<string, int> pair in ids)
					definitions[pair.Value] = new tk2dSpriteDefinition { name = pair.Key };
				return definitions;
			}
		}
	}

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

public class tk2dSpriteDefinition
{
	public string name;
}
