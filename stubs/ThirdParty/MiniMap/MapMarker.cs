// Stand-in for the minimap asset's MapMarker (NPC quest icons, enemy icons, markers removed on death).
using UnityEngine;
using UnityEngine.UI;

public class MapMarker : MonoBehaviour
{
	public Sprite markerSprite;

	// The marker's icon on the map; made in Awake so it is never null.
	public Image MarkerImage { get; private set; }

	void Awake()
	{
		MarkerImage = new GameObject(name + " map marker").AddComponent<Image>();
		UpdateSprite();
	}

	public void UpdateSprite()
	{
		if (MarkerImage != null) MarkerImage.sprite = markerSprite;
	}

	void OnDestroy()
	{
		if (MarkerImage != null) Destroy(MarkerImage.gameObject);
	}
}
