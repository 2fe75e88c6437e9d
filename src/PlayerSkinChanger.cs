/*
 * Skin changer for an object with an ObjectId: Start copies that id, shows the saved current skin
 * and stores the first listed skin; ApplySkin saves a skin before showing it.
 */
using UnityEngine;

[RequireComponent(typeof(ObjectId))]
public class PlayerSkinChanger : AbstractSkinChanger {

	public PlayerSkinChanger()
    {

    }
	// Use this for initialization
	void Start () {

        _id = GetComponent<ObjectId>().Id; 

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
}
