// Stand-in for the I2 Localization asset's Localize component (tips, badges, store and hint texts): with no translations here, a term's text is the term itself.
using UnityEngine;

namespace I2.Loc
{
	public class Localize : MonoBehaviour
	{
		public string mTerm = "";

		public void SetTerm(string primary) { SetTerm(primary, null); }

		public void SetTerm(string primary, string secondary)
		{
			if (!string.IsNullOrEmpty(primary)) mTerm = primary;
			OnLocalize(true);
		}

		void OnEnable() { if (!string.IsNullOrEmpty(mTerm)) OnLocalize(true); }

		public void OnLocalize(bool force = false)
		{
			if (string.IsNullOrEmpty(mTerm)) return;
			var text = GetComponent<UnityEngine.UI.Text>();
			if (text != null) text.text = mTerm;
			var tmp = GetComponent<TMPro.TMP_Text>();
			if (tmp != null) tmp.text = mTerm;
		}
	}
}
