// Stand-in for the I2 Localization asset's Localize component (tips, badges, store and hint texts): with no translations here, a term's text is the term itself.
using UnityEngine;

namespace I2.Loc
{
	public class Localize : MonoBehaviour
	{
		public string mTerm = "";
		public string mTermSecondary = "";
		// The text written last (the term itself, as no translation exists).
		public string TranslatedText { get; private set; }

		public void SetTerm(string primary) { SetTerm(primary, null); }

		public void SetTerm(string primary, string secondary)
		{
			if (!string.IsNullOrEmpty(primary)) mTerm = primary;
			if (!string.IsNullOrEmpty(secondary)) mTermSecondary = secondary;
			OnLocalize(true);
		}

		void OnEnable() { if (!string.IsNullOrEmpty(mTerm)) OnLocalize(true); }

		public void OnLocalize(bool force = false)
		{
			if (string.IsNullOrEmpty(mTerm)) return;
			TranslatedText = mTerm;
			var text = GetComponent<UnityEngine.UI.Text>();
			if (text != null) text.text = TranslatedText;
			var tmp = GetComponent<TMPro.TMP_Text>();
			if (tmp != null) tmp.text = TranslatedText;
		}
	}
}
