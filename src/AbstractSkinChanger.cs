using UnityEngine;

/// <summary>
/// Shows a character's skin and keeps, under the owner key _id, its current skin and the skins it owns.
/// </summary>
public abstract class AbstractSkinChanger : MonoBehaviour
{
    public Renderer[] renderers;

    protected string _id;

    public abstract void SetUpCurrentSkin();

    public abstract void ApplySkin(SkinManager.SkinData skinData);

    public int GetCurrentSkinId()
    {
        return PlayerPrefs.GetInt("velnotia_skin_current_" + _id, SkinManager.Instance.skinsData[0].skinId);
    }

    protected void SaveCurrentSkin(int skinId)
    {
        PlayerPrefs.SetInt("velnotia_skin_current_" + _id, skinId);
    }

    public void AddToStorage(int skinId)
    {
        PlayerPrefs.SetInt("velnotia_skin_owned_" + _id + "_" + skinId, 1);
    }

    public bool IsInStorage(int skinId)
    {
        return PlayerPrefs.GetInt("velnotia_skin_owned_" + _id + "_" + skinId, 0) == 1;
    }

    /// <summary>
    /// Shows the skin without saving it, so SkinManager can also preview a skin not owned yet.
    /// </summary>
    public void ChangeSkin(SkinManager.SkinData skinData)
    {
        foreach (var r in renderers)
            r.sharedMaterial = skinData.material;
    }
}
