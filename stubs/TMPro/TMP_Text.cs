// Stand-in for TextMesh Pro (TMP_Text, TextMeshPro, TextMeshProUGUI: floating damage/reward labels, UI texts).
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
	public enum TextAlignmentOptions { TopLeft = 257, Top = 258, TopRight = 260, Left = 513, Center = 514, Right = 516, BottomLeft = 1025, Bottom = 1026, BottomRight = 1028 }
	[System.Flags] public enum FontStyles { Normal = 0, Bold = 1, Italic = 2, Underline = 4, LowerCase = 8, UpperCase = 16, SmallCaps = 32, Strikethrough = 64 }

	public abstract class TMP_Text : MaskableGraphic
	{
		protected string m_text = "";
		public virtual string text { get => m_text; set => m_text = value ?? ""; }
		public float alpha { get => color.a; set { var c = color; c.a = value; color = c; } }
		public float fontSize { get; set; } = 36f;
		public bool enableAutoSizing { get; set; }
		public float fontSizeMin { get; set; } = 18f;
		public float fontSizeMax { get; set; } = 72f;
		public FontStyles fontStyle { get; set; }
		public TextAlignmentOptions alignment { get; set; } = TextAlignmentOptions.TopLeft;
		public bool richText { get; set; } = true;
		public bool enableWordWrapping { get; set; } = true;
		public float outlineWidth { get; set; }
		public Color outlineColor { get; set; } = new Color(0f, 0f, 0f, 1f);
		public Color faceColor { get => color; set => color = value; }
		public int maxVisibleCharacters { get; set; } = 99999;
		public virtual float preferredWidth => m_text.Length * fontSize * 0.5f;
		public virtual float preferredHeight => fontSize * m_text.Split('\n').Length;

		public void SetText(string sourceText) { text = sourceText; }
		public string GetParsedText() { return System.Text.RegularExpressions.Regex.Replace(m_text, "<[^>]*>", ""); }
		// Layout is immediate here, so rebuilding the mesh has nothing left to do.
		public virtual void ForceMeshUpdate() { }
		public virtual void ForceMeshUpdate(bool ignoreActiveState, bool forceTextReparsing = false) { }
	}

	public class TextMeshPro : TMP_Text
	{
		public int sortingOrder { get; set; }
		public int sortingLayerID { get; set; }
	}

	public class TextMeshProUGUI : TMP_Text { }
}
