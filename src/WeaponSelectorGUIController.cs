/*
 * Drives a weapon selection page: each show picks the primary slot's icon from the ammo state,
 * fills the price labels once and scales the page in. Taps arrive through Action as tag strings,
 * which are mapped to indexes that either set a weapon and leave the page or start a shop
 * purchase. The isFree flag set in ShowEffect is read later by Action, so the page must be shown
 * before a primary tap is handled. Purchase results come back through buyWeaponCallback.
 */
using Assets.Renvenor1.Core;
using Assets.Renvenor1.ExoPlanet.Core;
using EasyTouch;
using Gameplay;
using System.Collections.Generic;
using UnityEngine;

public partial class WeaponSelectorGUIController : AnimatedTextBase {
    /// <summary>
    /// Shared by all instances and built lazily on the first non-null action; its values are the
    /// case labels in Action's switch.
    /// </summary>
    private static Dictionary<string, int> WeaponSelectorActionsMapping;

    private bool pricesFilled;
    /// <summary>
    /// True when the primary weapon has no current ammo but at least one clip left; for example, 0
    /// ammo and 2 clips gives true, while 5 ammo gives false.
    /// </summary>
    private bool isFree;

    public override void ShowEffect() {
        base.ShowEffect();
        isFree = LevelManager.Instance.Weapons.CurrentAmmunition[(int)Constants.WeaponTypes.Primary] <= 0
            && PlayerController.Instance.CurrentAmmoClips[(int)Constants.WeaponTypes.Primary] > 0;
            
        Transform primaryTrans = transform.FindChild(ViewIndexesTags.LockedPrimaryItem).FindChild(ViewIndexesTags.Sprite);
        tk2dSprite sprite = primaryTrans.GetComponent<tk2dSprite>();
        // The leader icon marks a free primary; otherwise the lock icon is shown.
        sprite.SetSprite(isFree ? ShopTags.LeaderIcon : ShopTags.LockIcon);

        ApplyCorrection();

        // Prices are written on the first show only; later shows keep the labels as they are.
        if (!pricesFilled) {
            FillPrices();
        }
        CornerFix[] cornerFixes = transform.GetComponentsInChildren<CornerFix>();
        foreach (CornerFix fix in cornerFixes) {
            fix.enabled = false;
        }

        // Scale is reset to zero so every show grows the page from nothing to full size over 0.3
        // seconds.
        transform.localScale = Vector3.zero;
        StartCoroutine(Tweener.ScaleTo(gameObject, Vector3.one, 0.3f, EaseType.EaseOutQuad, 0f, true));
    }

    public override void Action(string action) {
        if (action == null) {
            return;
        }
        if (WeaponSelectorActionsMapping == null) {
            WeaponSelectorActionsMapping = new Dictionary<string, int> {
                { ShopTags.Primary, 0 },
                { ShopTags.Secondary, 1 },
                { ShopTags.Rifle, 2 },
                { ShopTags.Machinegun, 3 },
                { ShopTags.RocketLauncher, 4 },
                { ShopTags.Plasma, 5 },
                { ShopTags.Minigun, 6 }
            };
        }

        int tag;
        // Actions not in the map fall through and do nothing.
        if (WeaponSelectorActionsMapping.TryGetValue(action, out tag)) {
            switch (tag) {
                case 0:     //ShopTags.Primary
                    // Uses isFree from the latest ShowEffect: a free primary sets the plain
                    // Primary type, otherwise PrimaryPaid.
                    if(isFree) {
                        LevelManager.Instance.SetWeapon(Constants.WeaponTypes.Primary);
                    } else {
                        LevelManager.Instance.SetWeapon(Constants.WeaponTypes.PrimaryPaid);
                    }

                    LevelManager.Instance.ReturnToMenu();
                    PageNavigator.Instance.Pop();
                    break;
                case 1:     //ShopTags.Secondary
                    LevelManager.Instance.SetWeapon(Constants.WeaponTypes.Secondary);

                    // Secondary and rifle return to the menu only when the core game scene is
                    // loaded, while primary and machine gun always do; each of these four cases
                    // pops the page.
                    if (Application.loadedLevelName.Equals(Constants.CoreGameScene)) {
                        LevelManager.Instance.ReturnToMenu();
                    }
                    PageNavigator.Instance.Pop();
                    break;
                case 2:     //ShopTags.Rifle
                    LevelManager.Instance.SetWeapon(Constants.WeaponTypes.Rifle);

                    if (Application.loadedLevelName.Equals(Constants.CoreGameScene)) {
                        LevelManager.Instance.ReturnToMenu();
                    }
                    PageNavigator.Instance.Pop();
                    break;
                case 3:     //ShopTags.Machinegun
                    LevelManager.Instance.SetWeapon(Constants.WeaponTypes.MachineGun);
                    LevelManager.Instance.ReturnToMenu();
                    PageNavigator.Instance.Pop();
                    break;
                case 4:     //ShopTags.RocketLauncher
                    // Purchase cases leave the page open; the result arrives in buyWeaponCallback.
                    Data.Catalog.PurchaseInShop(Constants.RocketLauncher, Merchant.Weapon, buyWeaponCallback);
                    break;
                case 5:     //ShopTags.Plasma
                    Data.Catalog.PurchaseInShop(Constants.Plasma, Merchant.Weapon, buyWeaponCallback);
                    break;
                case 6:     //ShopTags.Minigun
                    Data.Catalog.PurchaseInShop(Constants.Minigun, Merchant.Weapon, buyWeaponCallback);
                    break;
                default:
                    break;
            }
        }
    }

    private void FillPrices() {
        // Set before the loop, so a throw during filling is not retried on later shows.
        pricesFilled = true;

        tk2dTextMesh textMesh = null;
        Transform weaponPos = null;
        // BeginItems resets the weapon iterator, and each NextItem call returns the next
        // item. The do/while reads shopItem before any null check, so an empty weapon shop throws
        // here.
        Data.Catalog.BeginItems(Merchant.Weapon);
        ShopItem shopItem = Data.Catalog.NextItem(Merchant.Weapon);

        do {
            // The last three characters of the item name are cut off to form the child name; a
            // 10-character name gives a 7-character lookup, and a name shorter than three
            // characters throws.
            weaponPos = transform.FindChild(shopItem.Name.Substring(0, shopItem.Name.Length - "Pos".Length));
            if (weaponPos != null) {
                textMesh = weaponPos.FindChild(ViewIndexesTags.Holder).FindChild(ViewIndexesTags.Mesh).GetComponent<tk2dTextMesh>();
                // The localized template is filled with the price and the currency name indexed by
                // the item's currency value.
                textMesh.text = string.Format(Localizer2.Instance.GetLocalizedString(ShopTags.PriceDemoTemplate), shopItem.Price.ToString(), Data.Catalog.CurrencyNames[(int)shopItem.Currency]);
                textMesh.Commit();
            }
            shopItem = Data.Catalog.NextItem(Merchant.Weapon);
        } while (shopItem != null);
    }

    private void buyWeaponCallback(Constants.ShopItemCategory type, PurchaseResult status) {
        switch (status) {
            // On success the layout correction is reapplied and the HUD weapon panel is shown;
            // every other status is ignored.
            case PurchaseResult.Success:
                ApplyCorrection();
                LevelManager.Instance.Hud.ShowWeaponPanel();
                break;
            default:
                break;

        }
    }

}
