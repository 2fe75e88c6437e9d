/*
 * Runs a wheel sequence through integer states shared by the wheel and both lamp animators: 1
 * idle, 2 spinning, 3 win. The arrow uses its own parameter. StartSpinning sets state 2, and
 * through two chained coroutines the wheel reaches the win state about four seconds later and
 * returns to idle four seconds after that.
 */
using System.Collections;
using UnityEngine;

public class SpinningWheelController : MonoBehaviour
{
    public Animator topLamps;
    public Animator botLamps;
    public Animator greenArrow;

    private Animator animator;

	
    // Use this for initialization
    private void Start()
    {
        animator = GetComponent<Animator>();
    }

    public void BackToIdle()
    {
        animator.SetInteger("WheelStateValue", 1);
        topLamps.SetInteger("LampsStateValue", 1);
        botLamps.SetInteger("LampsStateValue", 1);
    }

    public void StartSpinning()
    {
        animator.SetInteger("WheelStateValue", 2);
        topLamps.SetInteger("LampsStateValue", 2);
        botLamps.SetInteger("LampsStateValue", 2);
        greenArrow.SetInteger("arrowState", 1);
        StartCoroutine(ChangeValues());
    }

    private IEnumerator ChangeValues()
    {
        // The first pass only waits, so StartWinAnim runs after 4 s; the wait on the second pass
        // does nothing more.
        for (int i = 0; i < 2; i++) {
            if (i == 1) {
                StartWinAnim();
            }
            yield return new WaitForSeconds(4f);
        }
    }

    public void StartWinAnim()
    {
        animator.SetInteger("WheelStateValue", 3);
        topLamps.SetInteger("LampsStateValue", 3);
        botLamps.SetInteger("LampsStateValue", 3);
        // The arrow's parameter is 1 while spinning and 2 when finished.
        greenArrow.SetInteger("arrowState", 2);

        StartCoroutine(WaitToIdle());
    }

    private IEnumerator WaitToIdle()
    {
        for (int i = 0; i < 2; i++)
        {
            if (i == 1)
            {
                BackToIdle();
            }
            yield return new WaitForSeconds(4f);
        }
    }
}
