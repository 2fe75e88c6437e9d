using I2.Loc;
using UnityEngine;

/// <summary>
/// The window listing the locations to travel to. Every location is a scene in the build; all but
/// the desert are DLC and open at GameConfig.MinDlcLevel.
/// </summary>
public class BundleListViewController : MonoBehaviour
{
    public static BundleListViewController I;

    private const string BaseLocation = "desert_scene";

    public GameObject Root;

    public AssetBundleList Bundles;

    /// <summary>
    /// One label per row, in the order of Bundles; a row's button calls LoadLocation(row).
    /// </summary>
    public Localize[] RowNames;

    void Awake()
    {
        I = this;
    }

    public void ShowSceneList()
    {
        for (int i = 0; i < RowNames.Length && i < Bundles.bundles.Count; i++)
        {
            RowNames[i].SetTerm(Bundles.bundles[i].descName);
        }
        Root.SetActive(true);
    }

    public void HideSceneList()
    {
        Root.SetActive(false);
        if (CanvasController.Instance != null)
        {
            CanvasController.Instance.SetTakeToLevelRequired(false);
        }
    }

    /// <summary>
    /// Below the DLC level a DLC row only shows the level-required notice.
    /// </summary>
    public void LoadLocation(int index)
    {
        var item = Bundles.bundles[index];
        if (item.name != BaseLocation && RpgPlayerController.Instance.RPGSYS.CurrentLevel < GameConfig.MinDlcLevel)
        {
            CanvasController.Instance.SetTakeToLevelRequired(true);
            return;
        }

        Root.SetActive(false);
        LoadingSceneController.LoadScene(item.name);
    }
}
