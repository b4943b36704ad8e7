using Gameplay;

public static partial class Constants
{
	// Action names of the level scene's buttons (HUD buttons and power-up drops) as they reach
	// LevelGUIManager.Action, so "press LevelGUIManager PUNCH_UP" gives the pause button's press.
	public const string EXPLOSION_SECONDARY_STR = "EXPLOSION_SECONDARY";
	public const string MEDIKIT_SECONDARY_STR = "MEDIKIT_SECONDARY";
	public const string PUNCH_UP = "PUNCH_UP";
	public const string PUNCH_DOWN = "PUNCH_DOWN";
	public const string PAUSE = "PAUSE";
	public const string SELECT_WEAPON_0 = "SELECT_WEAPON_0";
	public const string SELECT_WEAPON_1 = "SELECT_WEAPON_1";
	public const string SELECT_WEAPON_2 = "SELECT_WEAPON_2";
	public const string SELECT_WEAPON_3 = "SELECT_WEAPON_3";
	public const string SELECT_WEAPON_4 = "SELECT_WEAPON_4";
	public const string USE_PASSIVE = "USE_PASSIVE";
	public const string USE_CARD_1 = "USE_CARD_1";
	public const string USE_CARD_2 = "USE_CARD_2";
	public const string USE_CARD_3 = "USE_CARD_3";
	public const string USE_CARD_3_2 = "USE_CARD_3_2";
	public const string USE_CARD_4_1 = "USE_CARD_4_1";
	public const string USE_CARD_4_2 = "USE_CARD_4_2";

	// Localizer keys of the feedback messages and of the quit and reset dialog.
	public const string PASSIVE_FEEDBACK = "passive_feedback";
	public const string TUTORIAL_FEEDBACK = "tutorial_feedback";
	public const string DEFIBRILLATOR_FEEDBACK = "defibrillator_feedback";
	public const string DISCOUNT_FEEDBACK = "discount_feedback";
	public const string NEW_WEAPON_FEEDBACK_0 = "new_weapon_feedback_0";
	public const string NEW_WEAPON_FEEDBACK_1 = "new_weapon_feedback_1";
	public const string NEW_WEAPON_FEEDBACK_2 = "new_weapon_feedback_2";
	public const string TXT_QUIT_TITLE1 = "txt_quit_title1";
	public const string TXT_QUIT_TITLE2 = "txt_quit_title2";
	public const string TXT_RESET_TITLE1 = "txt_reset_title1";
	public const string TXT_RESET_TITLE2 = "txt_reset_title2";
	// Shown as it is (not through the localizer): {0} the currency name, {1} the count.
	public const string MULTI_FEEDBACK = "{0} {1}";

	// Lives above this allow the explosion and the medikit.
	public const int MIN_NUM_LIVES = 0;
	// Zero: the level GUI's own buttons are off while the pause or weapon panel is open.
	public const int DISABLED = 0;
	public const int PENDING_PASSIVE = 1;
	public const int PENDING_DISCOUNT = 1;
	public const int AMMO_CARD_1 = 10;
	public const int AMMO_CARD_2 = 20;
	public const int AMMO_CARD_3 = 30;
	// InventoryCounts and HUD counter slot of the gems (CoroutineTarget.Gems).
	public const int GEMS_INDEX = 1;
	public const int INDEXER = 100;

	// Master volume while the weapon selector holds the game.
	public const float AUDIO_PAUSED = 0.2f;
	// Feedback display times in seconds; a negative time stays until the next message.
	public const float MAX_FEEDBACK_TIME = 2f;
	public const float MID_SHORT_DURATION = 1.5f;
	public const float MID_LONG_DURATION = 3f;
	public const float FOREVER_DURATION = -1f;
	// Fade times passed to FXPlayer.StopFX.
	public const float DEFAULT_AUDIO = 0.5f;
	public const float SHORT_DURATION_AUDIO = 0.2f;

	// The level scene the weapon selector returns to the menu from.
	public static readonly string CoreGameScene = StringTable.Get(17179);
	// Catalog names of the paid weapons: their selector button's name and "Pos" (the selector
	// finds each price's button by the name without it).
	public static readonly string RocketLauncher = ShopTags.RocketLauncher + "Pos";
	public static readonly string Plasma = ShopTags.Plasma + "Pos";
	public static readonly string Minigun = ShopTags.Minigun + "Pos";
}
