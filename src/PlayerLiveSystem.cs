/*
 * Adds the RpgSystem's health points times healthPerPoint to the base maximum; for example, base
 * 100 with 3 points gives 130.
 */
using UnityEngine;
using Velnotia.SimEngine;

[RequireComponent(typeof(RpgSystem))]
public class PlayerLiveSystem : LiveSystem
{
	private RpgSystem _rpgSys;
	public int healthPerPoint = 10;

	public override int GetMaxHealth()
	{
		if (_rpgSys == null) {
			_rpgSys = GetComponent<RpgSystem> ();
		}
		return base.GetMaxHealth () + _rpgSys.HealthPts * healthPerPoint;
	}
}
