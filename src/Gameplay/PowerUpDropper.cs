/*
 * Decides whether a defeated spot yields a power-up and, if so, spawns one there from a pool.
 * TrySpawnPowerUp gates the drop by type, a random roll against the caller's chance, and CanDrop's
 * check of the player's current stock. SpawnPowerUp then resolves a prefab name through
 * GetPrefabName, which for one type defers to GetRandomAmmoPrefabName. Both name lookups return an
 * empty string when nothing fits, and SpawnPowerUp treats that as "spawn nothing".
 */
using static Constants;
using UnityEngine;

namespace Gameplay {
    public sealed class PowerUpDropper {
        public PowerUpDropper() {
        }
        public void TrySpawnPowerUp(Vector2 position, PowerUpType type, float chance) {
            // Type value 0 never drops, so the roll and stock checks are skipped for it.
            if ((int)type != 0) {
                // A higher chance passes more rolls, because the roll must be less than or equal
                // to it.
                if (Localizer.RandomUtil.Range(ValueTable.GetFloat(7088), ValueTable.GetFloat(7092)) <= chance) {
                    if (this.CanDrop(type)) {
                        this.SpawnPowerUp(position, type);
                    }
                }
            }
        }
        private bool CanDrop(PowerUpType type) {
            // Starts from a table default; a case overrides it only when its stock condition
            // holds, so a type the switch does not match keeps the default.
            bool canDrop = ValueTable.GetInt(7096) != 0;
            // The enum value is shifted by a table offset before matching, so the case numbers are
            // relative to that offset, not raw enum values.
            switch ((int)type - ValueTable.GetInt(7100)) {
            case 1:
                if (LevelManager.Instance.PlayerHealth.HealthPercent <= ValueTable.GetInt(7104)) {
                    if (LevelManager.Instance.PlayerHealth.CurrentHealth < LevelManager.Instance.PlayerHealth.MaxHealth) {
                        canDrop = ValueTable.GetInt(7108) != 0;
                    }
                }
                break;
            case 6:
                if (PlayerController.Instance.MediKitCounter < GameLimits.MaxMediKits) {
                    canDrop = ValueTable.GetInt(7112) != 0;
                }
                break;
            case 2:
                if (PlayerController.Instance.CurrentAmmoClips[ValueTable.GetInt(7116)] < GameLimits.MaxClipsSlot1) {
                    canDrop = ValueTable.GetInt(7120) != 0;
                }
                break;
            case 3:
                if (PlayerController.Instance.CurrentAmmoClips[ValueTable.GetInt(7124)] < GameLimits.MaxClipsSlot2) {
                    canDrop = ValueTable.GetInt(7128) != 0;
                }
                break;
            case 4:
                if (PlayerController.Instance.CurrentAmmoClips[ValueTable.GetInt(7132)] < GameLimits.MaxClipsSlot3) {
                    canDrop = ValueTable.GetInt(7136) != 0;
                }
                break;
            case 0:
                if (PlayerController.Instance.ExplosionCounter < GameLimits.MaxExplosions) {
                    canDrop = ValueTable.GetInt(7140) != 0;
                }
                break;
            case 5:
                // This case overrides the default without checking any player stock.
                canDrop = ValueTable.GetInt(7144) != 0;
                break;
            case 7:
                // The limit is an entry counted back from the end of IndexTable, so it depends on
                // that array's length.
                if (PlayerController.Instance.GemCount < IndexTable.Values[IndexTable.Values.Length - ValueTable.GetInt(7148)]) {
                    canDrop = ValueTable.GetInt(7152) != 0;
                }
                break;
            }
            return canDrop;
        }
        private string GetPrefabName(PowerUpType type) {
            string prefabName = string.Empty;
            // Uses its own offset, separate from the one in CanDrop; the case numbers only line up
            // with CanDrop if the two table values match.
            switch ((int)type - ValueTable.GetInt(7156)) {
            case 0:
                prefabName = StringTable.GetString(7420);
                break;
            case 1:
                prefabName = StringTable.GetString(7433);
                break;
            case 6:
                prefabName = StringTable.GetString(7450);
                break;
            case 2:
                prefabName = StringTable.GetString(7475);
                break;
            case 3:
                prefabName = StringTable.GetString(7500);
                break;
            case 4:
                prefabName = StringTable.GetString(7519);
                break;
            case 5:
                // This type has no fixed prefab; the name depends on a roll and on which ammo
                // slots still have room.
                prefabName = this.GetRandomAmmoPrefabName();
                break;
            case 7:
                prefabName = StringTable.GetString(7548);
                break;
            }
            return prefabName;
        }
        private string GetRandomAmmoPrefabName() {
            string prefabName = string.Empty;
            int roll = Localizer.RandomUtil.Range(ValueTable.GetInt(7160), ValueTable.GetInt(7164));
            // Low rolls try slot one first; if that slot is full, control falls through to the
            // later checks rather than returning.
            if (roll <= ValueTable.GetInt(7168)) {
                if (PlayerController.Instance.CurrentAmmoClips[ValueTable.GetInt(7172)] < GameLimits.MaxClipsSlot1) {
                    return StringTable.GetString(7475);
                }
            }
            if (roll > ValueTable.GetInt(7176)) {
                if (roll <= ValueTable.GetInt(7180)) {
                    if (PlayerController.Instance.CurrentAmmoClips[ValueTable.GetInt(7184)] < GameLimits.MaxClipsSlot2) {
                        return StringTable.GetString(7500);
                    }
                }
            }
            // Final fallback: if this slot is also full the result stays empty and no power-up
            // appears.
            if (PlayerController.Instance.CurrentAmmoClips[ValueTable.GetInt(7188)] < GameLimits.MaxClipsSlot3) {
                prefabName = StringTable.GetString(7519);
            }
            return prefabName;
        }
        private void SpawnPowerUp(Vector2 position, PowerUpType type) {
            string prefabName = this.GetPrefabName(type);
            // An empty name means the type matched no case or every ammo slot was full, so
            // spawning is skipped.
            if (!prefabName.Equals(string.Empty)) {
                GameObject powerUp = PoolManager.Spawn(prefabName);
                // The pool may return null, in which case nothing is counted or placed.
                if (powerUp != null) {
                    AnalyticsManager.Instance.Tracker.Data.DroppedPowerUps += ValueTable.GetInt(7192);
                    powerUp.GetComponent<Button>().Manager = LevelManager.Instance.GuiManager;
                    // The depth comes from the table, while x and y come from the caller.
                    powerUp.transform.position = new Vector3(position.x, position.y, ValueTable.GetFloat(7196));
                    powerUp.transform.localScale = Vector3.one;
                    // Called last, so the drop starts from the position and scale set just above.
                    powerUp.GetComponent<PowerUpDropMovement>().StartDrop();
                }
            }
        }
    }
}
