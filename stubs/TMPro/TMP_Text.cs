// Stand-in for TextMesh Pro (TMP_Text, TextMeshPro: floating damage/reward labels, UI texts).
using UnityEngine.UI;

namespace TMPro
{
	public abstract class TMP_Text : MaskableGraphic
	{
		protected string m_text = "";
		public virtual string text { get => m_text; set => m_text = value ?? ""; }
		// Layout is immediate here, so rebuilding the mesh has nothing left to do.
		public virtual void ForceMeshUpdate() { }
	}

	public class TextMeshPro : TMP_Text
	{
	}
}
