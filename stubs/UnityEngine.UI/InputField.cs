// Stand-in for UnityEngine.UI.InputField (typed text; the host's `type NAME TEXT` sets `text`).
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class InputField : Selectable, IPointerClickHandler
	{
		[Serializable] public class OnChangeEvent : UnityEvent<string> { }

		string m_Text = "";
		OnChangeEvent m_OnValueChanged = new OnChangeEvent();
		public Text textComponent { get; set; }

		public string text { get => m_Text; set => SetText(value, true); }

		// Sets the text, shows it on the text component, and raises onValueChanged on a change.
		void SetText(string value, bool sendCallback)
		{
			value = value ?? "";
			if (value == m_Text) return;
			m_Text = value;
			if (textComponent != null) textComponent.text = value;
			if (sendCallback) m_OnValueChanged.Invoke(m_Text);
		}

		public virtual void OnPointerClick(PointerEventData eventData) { }
	}
}
