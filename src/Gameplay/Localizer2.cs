using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

namespace Gameplay
{
	public sealed partial class Localizer2 : MonoBehaviour 
	{
		/// <summary>
		/// Persists across scene loads. Instance points at whichever instance ran Awake last.
		/// </summary>
		private static Localizer2 instance;
		private CultureInfo region;

		/// <summary>
		/// The dictionary to hold our strings.
		/// </summary>
		private SortedDictionary<string, string> dictionary;

		/// <summary>
		/// The CultureInfo that represents our region.
		/// </summary>
		public CultureInfo Region
		{
			get { return region; }
			private set { region = value; }
		}

		private int dirtyBit = ValueTable.GetInt(59236);
		private string region_str = string.Empty;

		/// <summary>
		/// Gets or sets an integer that represents if the localization system has been changed manually.
		/// </summary>
		public int Index
		{
			get
			{
				return dirtyBit;
			}

			set
			{
				dirtyBit = value;
			}
		}

		//For debugging: to see localization of the culture being used in the editor
		public string CurrentLanguage
		{
			get
			{
				// Reading this before Start has set a language runs the detection itself.
				if (region_str.Equals(string.Empty))
				{
					Start();
				}
				return region_str;
			}
		}

		public static Localizer2 Instance
		{
			get
			{
				return instance;
			}
		}

		//This function is called before anything else and is always the path of access to the localization system.
		void Awake()
		{
			instance = this;
			DontDestroyOnLoad(this);
		}

		//Called after awake is called in the object that contains this script.
		void Start()
		{
			if (region_str.Equals(string.Empty))
			{
				//Find the locale the device is using and load the strings from the file
				string localization = StringTable.GetString(1741);
				bool found = ValueTable.GetInt(59212) != 0;
				string currLang = Application.systemLanguage.ToString();
				// Matches the device language name against REGION_LIST and stops at the first hit.
				// With no match, the table fallback stays.
				for (int index = ValueTable.GetInt(59216); index < LanguageList.REGION_LIST.Length && !found; index += ValueTable.GetInt(59224))
				{
					if (currLang.Equals(LanguageList.REGION_LIST[index]))
					{
						localization = currLang;
						found = ValueTable.GetInt(59220) != 0;
					}
				}
				SetLanguage(localization);
			}
		}

		/// <summary>
		/// Gets the value of a localized string from the dictionary.
		/// </summary>
		/// <param name="key">The string that represents the key of the localized string.</param>
		/// <returns>The localized string of the provided key.</returns>
		public string GetLocalizedString(string key)
		{
			return GetLocalizedString(key, StringTable.GetString(17412));
		}

		/// <summary>
		/// Gets the value of a localized string from the dictionary.
		/// </summary>
		/// <param name="key">The string that represents the key of the localized string.</param>
		/// <param name="defaultVal">Specified value to be returned if there is no localized value for the specified localization key.</param>
		/// <returns>The localized string of the provided key.</returns>
		public string GetLocalizedString(string key, string defaultVal)
		{
			string value = defaultVal;

			//Ok, if the localization dictionary has the key, search for it. Otherwise, return defaultVal
			this.dictionary.TryGetValue(key, out value);

			// Brings back defaultVal for both missing keys and empty entries.
			if (string.IsNullOrEmpty(value))
			{
				return defaultVal;
			}

			//Return value from the dictionary.
			return value;
		}

		public void ApplyText(tk2dTextMesh textMesh, string key)
		{
			if (textMesh != null)
			{
				textMesh.text = Localizer2.Instance.GetLocalizedString(key);
				// Sizes maxChars to the translated text so Commit can build the whole string.
				textMesh.maxChars = textMesh.text.Length;
				textMesh.Commit();
			}
		}
	}
}
