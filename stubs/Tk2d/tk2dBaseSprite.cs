// Stand-in for 2D Toolkit's tk2dBaseSprite, written for this project: holds its colour, scale and sprite id.
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
	Color _color = Color.white;
	Vector3 _scale = Vector3.one;
	int _spriteId;

	public Color color
	{
		get { return _color; }
		set { _color = value; }
	}

	public Vector3 scale
	{
		get { return _scale; }
		set { _scale = value; }
	}

	public int spriteId
	{
		get { return _spriteId; }
		set { _spriteId = value; }
	}

	public tk2dSpriteCollectionData Collection
	{
		get { return tk2dSpriteCollectionData.Shared; }
	}

	public tk2dSpriteDefinition CurrentSprite
	{
		get
		{
			tk2dSpriteDefinition[] definitions = Collection.spriteDefinitions;
			return _spriteId >= 0 && _spriteId < definitions.Length ? definitions[_spriteId] : null;
		}
	}

	public int GetSpriteIdByName(string name)
	{
		return Collection.GetSpriteIdByName(name);
	}

	public bool SetSprite(string spriteName)
	{
		spriteId = GetSpriteIdByName(spriteName);
		// Returns true even for an unknown name, unlike 2D Toolkit, which returns false in that
		// case.
		return true;
	}
}
