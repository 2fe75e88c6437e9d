/*
 * Holds the two sprites that a bottom tab shows when unselected or selected.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class BottomButtonTab : MonoBehaviour
{
    public Sprite Active;

    public Sprite Pressed;
}
