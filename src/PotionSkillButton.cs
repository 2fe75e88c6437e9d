/// <summary>
/// Spends one potion of the selected type from the shared RpgData stock, then calls the inherited
/// Invoke.
/// </summary>
public class PotionSkillButton : TimedButton
{
    public enum PotionType
    {
        POTION_MANA,
        POTION_HEALTH
    };

    public PotionType potionType = PotionType.POTION_HEALTH;

    override public void OnBtnClick()
    {
        // A non-interactable button ignores the click, so no potion is spent.
        if (Btn.interactable == false)
        {
            return;
        }

        switch (potionType)
        {
            case PotionType.POTION_MANA:
                // With zero potions of this type the click does nothing, so the stock never drops
                // below zero here.
                if (RpgData.ManaPotionAmount > 0)
                {
                    RpgData.ManaPotionAmount--;
                    Invoke();
                }
                break;
            case PotionType.POTION_HEALTH:
                if (RpgData.HealthPotionAmount > 0)
                {
                    RpgData.HealthPotionAmount--;
                    Invoke();
                }
                break;
        }
    }
}
