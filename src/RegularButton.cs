/*
 * Forwards each click to the button's OnClick UnityEvent when that event is assigned.
 */
using UnityEngine;
using UnityEngine.Events;

public class RegularButton : AbstractButton
{
    public UnityEvent OnClick;

    override public void OnBtnClick()
    {
        if (OnClick != null)
        {
            OnClick.Invoke();
        }
    }
}
