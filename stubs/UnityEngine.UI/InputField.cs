// Stand-in for UnityEngine.UI.InputField (typed text; the host's `type NAME TEXT` sets `text`).
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class InputField : Selectable, IPointerClickHandler
	{
		public enum ContentType { Password = 7, Pin = 8 }
		[Serializable] public class OnChangeEvent : UnityEvent<string> { }

		string m_Text = "";
		OnChangeEvent m_OnValueChanged = new OnChangeEvent();
		public Text textComponent { get; set; }
		public Graphic placeholder { get; set; }
		public ContentType contentType { get; set; }
		public int characterLimit { get; set; }
		public bool isFocused { get; private set; }
		public int caretPosition { get; set; }

		public string text { get => m_Text; set => SetText(value, true); }

		// Sets the text (cut to characterLimit), shows it on the text component, and raises onValueChanged on a change.
		void SetText(string value, bool sendCallback)
		{
			value = value ?? "";
			if (characterLimit > 0 && value.Length > characterLimit) value = value.Substring(0, characterLimit);
			if (value == m_Text) return;
			m_Text = value;
			if (textComponent != null) textComponent.text = contentType == ContentType.Password || contentType == ContentType.Pin ? new string('*', value.Length) : value;
			if (placeholder != null) placeholder.enabled = value.Length == 0;
			caretPosition = value.Length;
			if (sendCallback) m_OnValueChanged.Invoke(m_Text);
		}

		public void ActivateInputField() { isFocused = true; }

		public virtual void OnPointerClick(PointerEventData eventData) { if (IsActive() && IsInteractable()) ActivateInputField(); }
	}
}
