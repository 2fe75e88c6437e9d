using UnityEngine;
using UnityEngine.UI;
using Velnotia;

/// <summary>
/// Home's cubs: the model shown for the current cub and the breed button's handler.
/// </summary>
public class CubesManager : MonoBehaviour
{
    public static CubesManager Instance;

    public HomeCub CurrentCub;
    public FamilyListController familyList;
    public Text newCubName;

    private string _breedName;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Breed button handler: needs the mate and a name. The love effect plays; the cub is added at
    /// its middle and the effect ends when the love window closes.
    /// </summary>
    public void Breed()
    {
        if (!RpgData.FindMate || MakeLoveController.Instance.IsMakingLove || string.IsNullOrEmpty(newCubName.text))
        {
            return;
        }

        _breedName = newCubName.text;
        MakeLoveController.Instance.ShowLove(true);
        MakeLoveUIController.Instance.OnLoveEffectMiddle += AddBredCub;
        MakeLoveUIController.Instance.OnLoveEffectFinished += EndLove;
        MakeLoveUIController.Instance.Open();
    }

    void AddBredCub()
    {
        MakeLoveUIController.Instance.OnLoveEffectMiddle -= AddBredCub;
        familyList.AddCub(_breedName);
    }

    void EndLove()
    {
        MakeLoveUIController.Instance.OnLoveEffectFinished -= EndLove;
        MakeLoveController.Instance.ShowLove(false);
    }
}
