using Gameplay;

/// <summary>
/// Names of scene objects shared by several scripts.
/// </summary>
public static class GameConstants
{
	// The spawner object, found under the same name by the game states.
	public static readonly string ENEMYGENERATOR = StringTable.Get(6420);
	public static readonly string SOUNDS_CHILD = "Sounds";
}
