/*
 * Whenever enabled, it switches off the sibling Animator and then disables itself, so it acts once
 * per enable.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class AnimatorStateController : MonoBehaviour
{
    private Animator _animator;

    private void OnEnable()
    {
        Debug.Log("**********");
        _animator = GetComponent<Animator>();
        _animator.enabled = false;
        enabled = false;
    }
}
