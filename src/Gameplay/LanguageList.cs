namespace Gameplay
{
	/// <summary>
	/// The device languages the game has texts for, as the engine names them.
	/// </summary>
	public static class LanguageList
	{
		public static readonly string[] REGION_LIST = {
			"Portuguese", "Chinese", "English", "French", "German", "Italian", "Japanese",
			"Korean", "Russian", "Spanish", "Arabic", "Indonesian", "Thai", "Turkish"
		};
	}
}
