using UnityEngine;

public static partial class Constants
{
    /// <summary>
    /// Keys of the level's state machine. The level states read their own number from the value
    /// table, so each table value must equal the member's number here.
    /// </summary>
    public enum GameStateType
    {
        /// <summary>
        /// 0 is what the machine reports before any state has been entered.
        /// </summary>
        NONE = 0,
        START_GAMEPLAY = 1,
        PAUSE = 2,
        RESPAWN = 3,
        PLAYING = 4,
        MENU = 5,
        LEVEL_COMPLETE = 6,
        LEVEL_RESTORE = 7,
        GAME_OVER = 8,
        /// <summary>
        /// Asked for by the level GUI; no level state is registered under it.
        /// </summary>
        WEAPON_SELECTION = 9,
        Tutorial = 10,
        TUTORIAL_BREAK_GATE_STATE = 11,
        TUTORIAL_SWIPE_STATE = 12,
        TUTORIAL_AMMO_HUD_STATE = 13,
        TUTORIAL_AMMO_REFILL_STATE = 14,
        TUTORIAL_SHOOT_STATE = 15,
        TUTORIAL_MEDIKIT_STATE = 16,
        TUTORIAL_EXPLOSION_STATE = 17,
        TUTORIAL_POWER_UP_STATE = 18,
        TUTORIAL_AMMO_RESTORE_STATE = 19
    }
}
