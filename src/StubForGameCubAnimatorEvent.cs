/*
 * Empty receivers for the EndJump, CheetahRoar and OnStepDown animation events; each call does
 * nothing.
 */
using UnityEngine;

public class StubForGameCubAnimatorEvent : MonoBehaviour 
{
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
