// Stand-in for UnityEngine.UI graphics (Graphic, MaskableGraphic, Text, Image: HUD labels, bars, icons).
using UnityEngine.EventSystems;

namespace UnityEngine
{
}

namespace UnityEngine.UI
{
	// A UI object's transform is a RectTransform: [RequireComponent] makes AddComponent give the object one.
	[RequireComponent(typeof(RectTransform))]
	public abstract class Graphic : UIBehaviour
	{
		protected Color m_Color = Color.white;
		RectTransform m_RectTransform;

		public virtual Color color { get => m_Color; set => m_Color = value; }
		public RectTransform rectTransform
		{
			get
			{
				if (m_RectTransform == null) m_RectTransform = transform as RectTransform;
				if (m_RectTransform == null) m_RectTransform = GetComponent<RectTransform>();
				return m_RectTransform;
			}
		}
	}

	public abstract class MaskableGraphic : Graphic
	{
	}

	public class Text : MaskableGraphic
	{
		protected string m_Text = "";
		public virtual string text { get => m_Text; set => m_Text = value ?? ""; }
	}

	public class Image : MaskableGraphic
	{
		public Sprite sprite { get; set; }
	}
}
