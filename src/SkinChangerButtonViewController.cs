/*
 * Highlights one skin button with its Pressed sprite and gives every other button its Active
 * sprite; SetCurrentSelectedSkin does this for the current skin and hides the price.
 */
using Velnotia;
using UnityEngine;
using UnityEngine.UI;

public class SkinChangerButtonViewController : MonoBehaviour
{
    public Image[] buttons;

    public void SetPressed(int index)
    {

        // An index outside the array leaves every button on its Active sprite.
        for (int i = 0; i < buttons.Length; i++)
        {
            if (i == index)
            {
                buttons[i].sprite = buttons[i].gameObject.GetComponent<BottomButtonTab>().Pressed;
            }
            else
            {
                buttons[i].sprite = buttons[i].gameObject.GetComponent<BottomButtonTab>().Active;
            }
        }
    }

	public void SetCurrentSelectedSkin()
	{
		int index = SkinManager.Instance.GetCurrentSkinIndex ();
		SetPressed (index);
		CanvasController.Instance.SetStateSkinPrice (false);
	}
}
