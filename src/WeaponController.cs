/*
 * Keeps one weapon from the list active: switching turns off the current weapon's views and turns
 * on the new one's. On Awake, all weapons are disabled and the one named by
 * RpgData.CurrentWeaponName is enabled, or "Default" when that name is empty. The SetAndSave
 * methods also store the chosen name back into RpgData.
 */
using UnityEngine;

public class WeaponController : MonoBehaviour
{
	public Weapon[] weapons;

	public void DisableAllWeapons()
	{
		foreach (var w in weapons)
		{
			w.DisableWeapon();
		}
		CurrentWeapon = null;
	}

	/// <summary>
	/// Stays null if no weapon matched the name looked up in Awake, or after a null is set.
	/// </summary>
	public Weapon CurrentWeapon { get; set; }

	private void Awake()
	{
		DisableAllWeapons();
		var weaponName = RpgData.CurrentWeaponName;
		if (string.IsNullOrEmpty(weaponName))
			weaponName = "Default";
		EnableWeaponByName(weaponName);
	}

	public void SetCurrentWeapon(Weapon w)
	{
		// A null weapon turns the previous weapon's views off and clears CurrentWeapon.
		if (w == null)
		{
			if (CurrentWeapon != null)
				CurrentWeapon.DisableWeapon();
			CurrentWeapon = null;
			return;
		}

		if (CurrentWeapon != null)
			CurrentWeapon.DisableWeapon();

		CurrentWeapon = w;
		w.EnableWeapon();
	}
	
	public void SetAndSaveWeapon(Weapon w)
	{
		SetCurrentWeapon(w);
		// w must be non-null here, since its name is read after the switch.
		RpgData.CurrentWeaponName = w.name;
	}

	public void SetAndSaveWeaponByName(string name)
	{
		// Every weapon with a matching name is set in turn, so with duplicate names the last one
		// ends up current; with no match, nothing changes.
		foreach (var w in weapons)
		{
			if (w.name == name)
			{
				SetCurrentWeapon(w);
				RpgData.CurrentWeaponName = name;
			}
		}
	}

	public void EnableWeaponByName(string name)
	{
		foreach (var w in weapons)
		{
			if (w.name == name)
			{
				SetCurrentWeapon(w);
			}
		}
	}

	public Weapon GetWeaponByName(string name)
	{
		foreach (var w in weapons)
		{
			if (w.name == name)
			{
				return w;
			}
		}

		return null;
	}

	/// <summary>
	/// Enables the weapon by index.
	/// </summary>
	/// <param name="index">Index.</param>
	public void EnableWeaponByIndex(int index)
	{
		// index must lie within the weapons array, or the access throws.
		SetCurrentWeapon(weapons[index]);
	}
}

/// <summary>
/// Serializable so its stats and view objects can be set in the inspector.
/// </summary>
[System.Serializable]
public class Weapon
{
	public string name;
	public int attack;
	public int critChance;
	public float attackSpeed;

	[Header("Any view elements connected to weapon (like aura etc)")]
	public GameObject[] weaponViews;

	public void EnableWeapon()
	{
		foreach (var v in weaponViews)
		{
			v.SetActive(true);
		}
	}

	public void DisableWeapon()
	{
		foreach (var v in weaponViews)
		{
			v.SetActive(false);
		}
	}
}
