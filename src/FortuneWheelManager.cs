using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Turns the wheel to a sector chosen by weight, or to a given one, and reports it when the wheel stops.
/// </summary>
public class FortuneWheelManager : MonoBehaviour {

	public FortuneWheelSector[] Sectors;

	/// <summary>
	/// Seconds the wheel turns; the win animation starts 4 s after the spin.
	/// </summary>
	public float SpinDuration = 4f;

	/// <summary>
	/// Raised once a spin with the 1-based number of the sector the wheel stopped on.
	/// </summary>
	public event Action<int> OnSpinOver;

	private bool _isSpinning;

	/// <summary>
	/// index is the 0-based sector to stop on, or below 0 for a weighted random one. Ignored while
	/// the wheel turns.
	/// </summary>
	public void TurnWheel(int index)
	{
		if (_isSpinning)
			return;
		if (index < 0)
			index = RandomSector();
		StartCoroutine(Spin(index));
	}

	private IEnumerator Spin(int index)
	{
		_isSpinning = true;
		yield return new WaitForSeconds(SpinDuration);
		_isSpinning = false;
		if (OnSpinOver != null)
			OnSpinOver(index + 1);
	}

	private int RandomSector()
	{
		int sum = 0;
		foreach (var sector in Sectors)
			sum += sector.Probability;
		int r = UnityEngine.Random.Range(0, sum);
		for (int i = 0; i < Sectors.Length; i++)
		{
			r -= Sectors[i].Probability;
			if (r < 0)
				return i;
		}
		return Sectors.Length - 1;
	}
}
