// Stand-in for UnityEngine.UI.InputField (typed text; the host's `type NAME TEXT` sets `text`).
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class InputField : Selectable, IPointerClickHandler, ISubmitHandler
	{
		public enum ContentType { Standard, Autocorrected, IntegerNumber, DecimalNumber, Alphanumeric, Name, EmailAddress, Password, Pin, Custom }
		[Serializable] public class SubmitEvent : UnityEvent<string> { }
		[Serializable] public class OnChangeEvent : UnityEvent<string> { }

		string m_Text = "";
		SubmitEvent m_OnEndEdit = new SubmitEvent(), m_OnSubmit = new SubmitEvent();
		OnChangeEvent m_OnValueChanged = new OnChangeEvent();

		public SubmitEvent onEndEdit { get => m_OnEndEdit; set => m_OnEndEdit = value; }
		public SubmitEvent onSubmit { get => m_OnSubmit; set => m_OnSubmit = value; }
		public OnChangeEvent onValueChanged { get => m_OnValueChanged; set => m_OnValueChanged = value; }
		public Text textComponent { get; set; }
		public Graphic placeholder { get; set; }
		public ContentType contentType { get; set; }
		public int characterLimit { get; set; }
		public bool readOnly { get; set; }
		public bool isFocused { get; private set; }
		public int caretPosition { get; set; }

		public string text { get => m_Text; set => SetText(value, true); }
		public void SetTextWithoutNotify(string input) { SetText(input, false); }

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
		public void DeactivateInputField() { if (!isFocused) return; isFocused = false; SendOnEndEdit(); }
		public void SendOnEndEdit() { m_OnEndEdit.Invoke(m_Text); }
		public void SendOnSubmit() { m_OnSubmit.Invoke(m_Text); }

		public virtual void OnPointerClick(PointerEventData eventData) { if (IsActive() && IsInteractable()) ActivateInputField(); }
		public virtual void OnSubmit(BaseEventData eventData) { if (IsActive() && IsInteractable() && !isFocused) ActivateInputField(); }
		public override void OnDeselect(BaseEventData eventData) { DeactivateInputField(); }
	}
}
