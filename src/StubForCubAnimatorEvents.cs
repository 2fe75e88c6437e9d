/*
 * Empty receivers for the OnAttack, EndJump, CheetahRoar and OnStepDown animation events; each
 * call does nothing.
 */
using UnityEngine;

public class StubForCubAnimatorEvents : MonoBehaviour 
{
	void OnAttack(float mult)
	{

	}

	void EndJump()
	{

	}

	void CheetahRoar()
	{

	}

	void OnStepDown()
	{

	}
}
