/*
 * Gates a mana skill button on player level. Until the player's current level reaches
 * LevelToAllowedUseThisSkill, presses only show a hint and the button stays off. After that, mana
 * changes decide whether the button is enabled or only dimmed. Level-ups and mana changes arrive
 * through events that are subscribed once in InitOnStart.
 */
using UnityEngine.EventSystems;
using UnityEngine;

[RequireComponent(typeof(ManaSkillButton))]
public class PowerUpButtonRuleController : ActionButtonRule
{
    public int LevelToAllowedUseThisSkill;
    private ManaSkillButton manaSkill;

    public override void OnPointerDown(PointerEventData eventData)
    {
        // A tap on a locked button while not grabbing shows a hint keyed by the required level, so
        // level 5 gives "Level5Key".
        if (!RpgPlayerController.Instance.IsGrabbing && !IsAllowedToUseSkill())
        {
            CanvasController.Instance.ShowActionButtonActionHint("Level" + LevelToAllowedUseThisSkill + "Key");
        }
    }

    public override void InitOnStart()
    {
        EnableButton(IsAllowedToUseSkill());
        // Both stay subscribed while the button is hidden; mana is dropped only in OnDestroy.
        RpgPlayerController.Instance.OnManaLevelChanged += OnManaLevelChanged;
        RpgPlayerController.Instance.RPGSYS.OnLevelUp += OnLevelUp;
    }

    public override void EnableState(bool state)
    {
        if (state)
        {
            // Even when shown, the button only reacts once the level requirement is met.
            _button.enabled = IsAllowedToUseSkill();
            SetSprite(IsAllowedToUseSkill());
        }
        else
        {
            _button.enabled = false;
            SetSprite(false);
        }
    }

    private bool IsAllowedToUseSkill()
    {
        return RpgPlayerController.Instance.RPGSYS.CurrentLevel >= LevelToAllowedUseThisSkill;
    }

    private void OnDestroy()
    {
        RpgPlayerController.Instance.OnManaLevelChanged -= OnManaLevelChanged;
    }

    private void OnLevelUp(int level)
    {
        // A level-up only ever enables the button and never locks it again.
        if (level >= LevelToAllowedUseThisSkill)
        {
            EnableButton(true);
        }
    }

    private void OnManaLevelChanged(int mana)
    {
        // Fetched on the first mana change because nothing else in this class sets it.
        if (!manaSkill)
        {
            manaSkill = GetComponent<ManaSkillButton>();
        }
        // While grabbing, or below the required level, mana changes leave the button untouched.
        if (!RpgPlayerController.Instance.IsGrabbing && IsAllowedToUseSkill())
        {
            // Mana must cover the cost, as for casting: with cost 20, mana 20 enables the button.
            if (mana >= manaSkill.manaCost)
            {
                EnableButton(true);
            }
            else
            {
                // Only SetSprite(false) is called here, not EnableButton(false).
                SetSprite(false);
            }
        }
    }
}
