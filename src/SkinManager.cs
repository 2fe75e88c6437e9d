using System;
using UnityEngine;

/// <summary>
/// The skin shop. Its calls go to the current cub while cubSkinWindow is open, to the player otherwise.
/// </summary>
public class SkinManager : MonoBehaviour
{
    public static SkinManager Instance;

    [Serializable]
    public class SkinData
    {
        public int skinId;
        public int price;
        public Material material;
    }

    /// <summary>
    /// Entry 0 is the free default skin; ids run in the order of the skin window's buttons.
    /// </summary>
    public SkinData[] skinsData;

    public GameObject cubSkinWindow;

    private SkinData _selected;

    void Awake()
    {
        Instance = this;
    }

    public SkinData GetSkinData(int skinId)
    {
        return Array.Find(skinsData, s => s.skinId == skinId) ?? skinsData[0];
    }

    /// <summary>
    /// The index in skinsData of the target's saved skin.
    /// </summary>
    public int GetCurrentSkinIndex()
    {
        var target = Target;
        if (target == null)
            return -1;
        int id = target.GetCurrentSkinId();
        return Array.FindIndex(skinsData, s => s.skinId == id);
    }

    /// <summary>
    /// Every character shows its saved skin again, which ends any preview.
    /// </summary>
    public void SetCurrentSkin()
    {
        _selected = null;
        foreach (var changer in FindObjectsOfType<AbstractSkinChanger>())
            changer.SetUpCurrentSkin();
    }

    /// <summary>
    /// An owned skin is put on; another is previewed with its price and Buy button.
    /// </summary>
    public void SelectSkin(int index)
    {
        _selected = skinsData[index];
        var target = Target;
        if (target == null)
            return;
        bool owned = target.IsInStorage(_selected.skinId);
        if (owned)
        {
            target.ApplySkin(_selected);
        }
        else
        {
            target.ChangeSkin(_selected);
            CanvasController.Instance.SetPriceForSkin(_selected.price);
        }
        CanvasController.Instance.SetStateSkinPrice(!owned);
    }

    public void BuySelectedSkin()
    {
        if (_selected == null)
            return;
        var target = Target;
        if (target == null)
            return;
        if (!target.IsInStorage(_selected.skinId))
        {
            if (RpgData.CoinsAmount < _selected.price)
            {
                CanvasController.Instance.ShowSkinMoneyNotificator();
                return;
            }
            RpgData.ReduceCoins(_selected.price);
            target.AddToStorage(_selected.skinId);
        }
        target.ApplySkin(_selected);
        CanvasController.Instance.SetStateSkinPrice(false);
    }

    private AbstractSkinChanger Target
    {
        get
        {
            bool cubWindowOpen = cubSkinWindow != null && cubSkinWindow.activeInHierarchy;
            string cubId = CubSystem.CurrentCubId.ToString();
            foreach (var changer in FindObjectsOfType<AbstractSkinChanger>())
            {
                if (cubWindowOpen ? changer is CubSkinChanger && changer.GetComponent<CubIdHolder>().Id == cubId : changer is PlayerSkinChanger)
                    return changer;
            }
            return null;
        }
    }
}
