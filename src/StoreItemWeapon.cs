/*
 * Store item that equips a weapon, looked up by weaponName in the player's WEAPONS collection.
 */
using UnityEngine;

public class StoreItemWeapon : StoreItem {
    public string weaponName;

    public override void UseItem() {
        // Equips and saves the weapon only once the purchase flag is set. If singleUse is false,
        // that flag is never written, so using the item does nothing.
        if(IsPurchased()) {
        RpgPlayerController.Instance.WEAPONS.SetAndSaveWeaponByName(weaponName);
        }
    }

    public override void FormDescription() {
        if(RpgPlayerController.Instance == null) {
            Debug.Log("Instance");
        }
        if(RpgPlayerController.Instance.WEAPONS == null) {
            Debug.Log("weapons");
        }
        // For example, attack 12 and crit chance 5 produce "Attack: 12" and "Crit chance: 5%" on
        // two lines. This runs in Start, so the player controller must already exist.
        Weapon w = RpgPlayerController.Instance.WEAPONS.GetWeaponByName(weaponName);
        if(w != null) {
            additionalDescription = "Attack: " + w.attack + "\n";
            additionalDescription += "Crit chance: " + w.critChance + "%";
        }
    }
}
