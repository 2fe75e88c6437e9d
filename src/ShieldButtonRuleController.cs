/*
 * Shows a level hint when the shield button is pressed below the required level. A press at or
 * above that level does nothing here.
 */
using UnityEngine.EventSystems;
using UnityEngine;

public class ShieldButtonRuleController : ActionButtonRule
{
    public int LevelToAllowedUseThisSkill;
    private ManaSkillButton manaSkillMana;

    public override void OnPointerDown(PointerEventData eventData)
    {
        if (RpgPlayerController.Instance.RPGSYS.CurrentLevel < LevelToAllowedUseThisSkill)
        {
            CanvasController.Instance.ShowActionButtonActionHint("Level" + LevelToAllowedUseThisSkill + "Key");
        }
    }
}
