/*
 * Highlights one tab in a row of buttons by setting each button's Image sprite to its
 * BottomButtonTab Pressed or Active sprite. Every button therefore needs both an Image and a
 * BottomButtonTab. SetCurrentSelectedSkin uses the current skin index as the tab index and then
 * hides the skin price.
 */
using UnityEngine;
using UnityEngine.UI;

public class BottomButtonGroupController : MonoBehaviour
{
    public Button[] buttons;

    public void SetPressed(int index)
    {
        // An index outside 0..Length-1 matches no button, so every button shows its Active sprite.
        for (int i = 0; i < buttons.Length; i++)
        {
            if (i == index)
            {
                buttons[i].GetComponent<Image>().sprite = buttons[i].gameObject.GetComponent<BottomButtonTab>().Pressed;
            }
            else
            {
                buttons[i].GetComponent<Image>().sprite = buttons[i].gameObject.GetComponent<BottomButtonTab>().Active;
            }
        }
    }

    public void SetCurrentSelectedSkin()
    {
        int currentSkin = SkinManager.Instance.GetCurrentSkinIndex();
        SetPressed(currentSkin);
        CanvasController.Instance.SetStateSkinPrice(false);
    }
}
