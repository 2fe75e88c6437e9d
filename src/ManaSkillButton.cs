/*
 * A TimedButton that takes manaCost from the player before running the base Invoke, or raises
 * OnManaEnded when the player lacks the mana.
 */
using UnityEngine;
using UnityEngine.Events;

public class ManaSkillButton : TimedButton
{
    public UnityEvent OnManaEnded;
    public int manaCost = 20;

    public override void OnBtnClick()
    {
        // A click on a non-interactable button neither spends mana nor fires OnManaEnded.
        if(!Btn.interactable)
        {
            return;
        }

        if (RpgPlayerController.Instance.HasEnoughMana(manaCost))
        {
            RpgPlayerController.Instance.ReduceMana(manaCost);
            Invoke();
        }
        else if(OnManaEnded != null)
        {
            OnManaEnded.Invoke();
        }
    }
}
