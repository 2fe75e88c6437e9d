/*
 * Skin changer that takes its id from the sibling CubIdHolder at Start, shows the saved current
 * skin and stores the first skin in SkinManager's list. Later id changes update the cached id but
 * do not reapply a skin.
 */
using UnityEngine;


[RequireComponent(typeof(CubIdHolder))]
public class CubSkinChanger : AbstractSkinChanger
{
    CubIdHolder _cubIdHolder;

	public CubSkinChanger()
    {

    }

    private void OnDestroy()
    {
        if(_cubIdHolder != null && _cubIdHolder.OnIdChanged != null)
        {
            // Removes the handler so the holder no longer calls into this destroyed component.
            _cubIdHolder.OnIdChanged -= OnIdChanged;
        }
    }

    // Use this for initialization
    void Start () {

        _cubIdHolder = GetComponent<CubIdHolder>();
        _cubIdHolder.OnIdChanged += OnIdChanged;

        _id = _cubIdHolder.Id;
		SetUpCurrentSkin ();
		AddToStorage(SkinManager.Instance.skinsData [0].skinId);
	}
		
    public override void SetUpCurrentSkin()
    {
		SetUpSkin (GetCurrentSkinId());	
	}

    public override void ApplySkin(SkinManager.SkinData skinData)
    {
		SaveCurrentSkin(skinData.skinId);
		SetUpSkin (skinData.skinId);
	}

	void SetUpSkin(int id)
	{
		ChangeSkin (SkinManager.Instance.GetSkinData (id));
	}

    void OnIdChanged(string newId)
    {
        // Only the cached id changes; the shown skin stays until SetUpCurrentSkin or ApplySkin
        // runs again.
        if(_id != newId)
        {
            _id = newId;
        }
    }
}
