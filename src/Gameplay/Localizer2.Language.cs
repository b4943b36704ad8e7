using System.Collections.Generic;

namespace Gameplay
{
	public sealed partial class Localizer2
	{
		/// <summary>
		/// The options button shows the current language's sprite, named after the language.
		/// </summary>
		public string LanguageSpriteName
		{
			get { return CurrentLanguage; }
		}

		/// <summary>
		/// Switches to the language and loads its strings. No language table ships with these
		/// scripts, so the dictionary stays empty and every text falls back to its default.
		/// </summary>
		public void SetLanguage(string language)
		{
			region_str = language;
			dictionary = new SortedDictionary<string, string>();
		}
	}
}
