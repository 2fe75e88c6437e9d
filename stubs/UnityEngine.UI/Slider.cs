// Stand-in for UnityEngine.UI Slider and Scrollbar (settings sliders, cooldown sliders, scrolled lists).
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Slider : Selectable
	{
		[Serializable] public class SliderEvent : UnityEvent<float> { }

		float m_MinValue, m_MaxValue = 1f, m_Value;
		SliderEvent m_OnValueChanged = new SliderEvent();

		public SliderEvent onValueChanged { get => m_OnValueChanged; set => m_OnValueChanged = value; }
		public float minValue { get => m_MinValue; set { if (m_MinValue == value) return; m_MinValue = value; Set(m_Value); } }
		public float maxValue { get => m_MaxValue; set { if (m_MaxValue == value) return; m_MaxValue = value; Set(m_Value); } }
		public virtual float value { get => m_Value; set => Set(value); }

		// Clamped to [minValue, maxValue]; listeners hear only real changes.
		protected virtual void Set(float input, bool sendCallback = true)
		{
			// Unlike Unity's Slider, no fill or handle is moved and there is no wholeNumbers
			// rounding; only the stored value and the callback change.
			float v = Mathf.Clamp(input, minValue, maxValue);
			if (m_Value == v) return;
			m_Value = v;
			if (sendCallback) m_OnValueChanged.Invoke(v);
		}
	}

	public class Scrollbar : Selectable
	{
		[Serializable] public class ScrollEvent : UnityEvent<float> { }

		float m_Value;
		ScrollEvent m_OnValueChanged = new ScrollEvent();
		public float value { get => m_Value; set => Set(value); }

		void Set(float input, bool sendCallback = true)
		{
			float old = value;
			m_Value = Mathf.Clamp01(input);
			if (old == value) return;
			if (sendCallback) m_OnValueChanged.Invoke(value);
		}
	}
}
