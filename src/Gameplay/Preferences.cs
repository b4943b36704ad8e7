using UnityEngine;

namespace Gameplay
{
	/// <summary>
	/// Loads scenes for the game and remembers the scene it came from.
	/// </summary>
	public sealed class Preferences : MonoBehaviour
	{
		private static Preferences instance;
		private string previousScene = string.Empty;

		public static Preferences Instance
		{
			get { return instance; }
		}

		public string PreviousScene
		{
			get { return previousScene; }
		}

		/// <summary>
		/// Compared with a table value by the shop; nothing in the game changes it.
		/// </summary>
		public int GameMode;

		void Awake()
		{
			instance = this;
		}

		/// <summary>
		/// The flag asks for the loading screen, which is scene art these scripts do not have.
		/// </summary>
		public void LoadScene(string scene, bool showLoading)
		{
			previousScene = Application.loadedLevelName;
			Application.LoadLevel(scene);
		}

		/// <summary>
		/// An empty name loads the scene at the given build index.
		/// </summary>
		public void LoadSceneFullScreen(string scene, int index, bool showLoading)
		{
			if (scene.Length > 0)
			{
				LoadScene(scene, showLoading);
				return;
			}
			previousScene = Application.loadedLevelName;
			Application.LoadLevel(index);
		}
	}
}
