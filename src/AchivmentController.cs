/*
 * Fills an achievement detail panel from a badge entry: localized title and description terms, an
 * unlocked label shown only for opened badges, the XP and coin rewards as text, and the sprite of
 * the clicked badge image.
 */
using UnityEngine;
using I2.Loc;
using UnityEngine.UI;

public class AchivmentController : MonoBehaviour 
{
    public static AchivmentController Instance;
    public Text Title;
    public Text Description;
    public Text RewardXp;
    public Text RewardCoins;
    public Text DoneOrNot;
    public GameObject DoneOrNotRoot;
    public Image Image;

    private void Awake()
    {
        Instance = this;
    }

    public void SetDescription(Image img, BadgesController.BadgeData data, bool isOpened)
    {
        Title.GetComponent<Localize>().SetTerm(data.titleKey);
        Description.GetComponent<Localize>().SetTerm(data.descriptionKey);

        if (isOpened)
        {
            DoneOrNotRoot.SetActive(true);
            DoneOrNot.GetComponent<Localize>().SetTerm("UnlockedKey");
        }
        else
        {
            DoneOrNotRoot.SetActive(false);
        }

        RewardXp.text = data.experiance + string.Empty;
        RewardCoins.text = data.coins + string.Empty;
        Image.sprite = img.sprite;
        // Only the sprite is copied, so the panel image's alpha is forced to 1 to keep it fully
        // visible.
        var color = Image.color;
        color.a = 1;
        Image.color = color;
    }
}
