using UnityEngine;

/// <summary>
/// The cub model at home that the feed and play cameras look at; the mini-games drive its
/// animations every frame, so each call only sets a parameter.
/// </summary>
public class HomeCub : MonoBehaviour
{
    public Animator animator;

    public void Chew()
    {
        animator.SetTrigger("Chew");
    }

    public void Joy()
    {
        animator.SetBool("Joy", true);
    }

    public void EndJoy()
    {
        animator.SetBool("Joy", false);
    }
}
