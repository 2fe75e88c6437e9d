/*
 * Serializable per-sector settings: one integer selection weight that defaults to 100.
 */
using System;
using UnityEngine;

[Serializable]
public class FortuneWheelSector {

	[Tooltip("Chance that this sector will be randomly selected")]
	public int Probability = 100;
}
