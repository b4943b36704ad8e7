/*
 * Groups mutable static settings shared across gameplay: resource paths, server and API values,
 * identifiers, and asset, sprite, scene and platform names. Some values are built from other
 * fields once, when their class first initializes.
 */
using UnityEngine;

namespace Gameplay
{
	public static class ResourcePaths {
		public static string BasePath = "";
		public static string ConfigPath = "";
		public static string CachePath = "";

	    /// <summary>
	    /// Each entry is joined with BasePath when ResourcePaths initializes, so assigning BasePath
	    /// later leaves these entries unchanged.
	    /// </summary>
	    public static string[] TexturePaths = {
			BasePath + "",
			BasePath + "",
			BasePath + "",
			BasePath + "",
			BasePath + "",
			BasePath + "",
			BasePath + "",
			BasePath + "",
			BasePath + "",
			BasePath + ""
		};

		/// <summary>
		/// Read once from the array length, which is 10 here. Assigning a different array to
		/// TexturePaths later does not update this count.
		/// </summary>
		public static int TexturePathCount = TexturePaths.Length;
	}
	
	public static class GameConfig {
		public static long Timeout;
		public static string ServerUrl = "";
		public static string ApiBasePath = "";
		public static string ApiKey = "";
	}
	
	public static class ObjectNames {
		public static string LeaderboardId = "";
	}
	
	public static class AssetNames {
		public static string TwitterConsumerKey = "";
		public static string TwitterConsumerSecret = "";
		public static string BackgroundTexture = "";
		public static string IconTexture = "";
	}
	
	public static class SpriteNames {
		public static string PlayerSprite = "";
		public static string EnemySprite = "";
	}
	
	public static class SceneKeys {
		public static string MenuScene = "";
		public static string GameScene = "";
		public static string ScoreScene = "";
		/// <summary>
		/// Reading GameConfig.ApiKey here initializes GameConfig first, so the URL uses its
		/// initialized value. Later changes to ApiKey do not update the URL.
		/// </summary>
		public static string StoreUrl = "https://play.google.com/store/apps/details?id=" + GameConfig.ApiKey;
	}
	
	public static class PlatformInfo {
		public static string VersionLabel = "";
		public static string BuildLabel = "";
		public static string PlatformLabel = "" + Application.platform + "";
	}
}
