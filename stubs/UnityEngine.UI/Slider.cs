// Stand-in for UnityEngine.UI Slider, Scrollbar, ScrollRect (settings sliders, cooldown sliders, scrolled lists).
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Slider : Selectable, IDragHandler, IInitializePotentialDragHandler
	{
		public enum Direction { LeftToRight, RightToLeft, BottomToTop, TopToBottom }
		[Serializable] public class SliderEvent : UnityEvent<float> { }

		float m_MinValue, m_MaxValue = 1f, m_Value;
		bool m_WholeNumbers;
		SliderEvent m_OnValueChanged = new SliderEvent();

		public SliderEvent onValueChanged { get => m_OnValueChanged; set => m_OnValueChanged = value; }
		public Direction direction { get; set; }
		public RectTransform fillRect { get; set; }
		public RectTransform handleRect { get; set; }
		public float minValue { get => m_MinValue; set { if (m_MinValue == value) return; m_MinValue = value; Set(m_Value); } }
		public float maxValue { get => m_MaxValue; set { if (m_MaxValue == value) return; m_MaxValue = value; Set(m_Value); } }
		public bool wholeNumbers { get => m_WholeNumbers; set { if (m_WholeNumbers == value) return; m_WholeNumbers = value; Set(m_Value); } }
		public virtual float value { get => wholeNumbers ? (float)Math.Round(m_Value) : m_Value; set => Set(value); }
		public float normalizedValue
		{
			get => maxValue == minValue ? 0f : Mathf.Clamp01((value - minValue) / (maxValue - minValue));
			set => this.value = minValue + (maxValue - minValue) * Mathf.Clamp01(value);
		}
		public virtual void SetValueWithoutNotify(float input) { Set(input, false); }

		// Clamped to [minValue, maxValue] (rounded with wholeNumbers); listeners hear only real changes.
		protected virtual void Set(float input, bool sendCallback = true)
		{
			float v = Mathf.Clamp(input, minValue, maxValue);
			if (wholeNumbers) v = (float)Math.Round(v);
			if (m_Value == v) return;
			m_Value = v;
			if (sendCallback) m_OnValueChanged.Invoke(v);
		}

		public virtual void OnDrag(PointerEventData eventData) { }
		public virtual void OnInitializePotentialDrag(PointerEventData eventData) { eventData.useDragThreshold = false; }
	}

	public class Scrollbar : Selectable, IBeginDragHandler, IDragHandler, IInitializePotentialDragHandler
	{
		public enum Direction { LeftToRight, RightToLeft, BottomToTop, TopToBottom }
		[Serializable] public class ScrollEvent : UnityEvent<float> { }

		float m_Value, m_Size = 0.2f;
		ScrollEvent m_OnValueChanged = new ScrollEvent();

		public ScrollEvent onValueChanged { get => m_OnValueChanged; set => m_OnValueChanged = value; }
		public Direction direction { get; set; }
		public RectTransform handleRect { get; set; }
		public int numberOfSteps { get; set; }
		public float size { get => m_Size; set => m_Size = Mathf.Clamp01(value); }
		public float value
		{
			get { float v = m_Value; if (numberOfSteps > 1) v = (float)Math.Round(v * (numberOfSteps - 1)) / (numberOfSteps - 1); return v; }
			set => Set(value);
		}
		public virtual void SetValueWithoutNotify(float input) { Set(input, false); }

		void Set(float input, bool sendCallback = true)
		{
			float old = value;
			m_Value = Mathf.Clamp01(input);
			if (old == value) return;
			if (sendCallback) m_OnValueChanged.Invoke(value);
		}

		public virtual void OnBeginDrag(PointerEventData eventData) { }
		public virtual void OnDrag(PointerEventData eventData) { }
		public virtual void OnInitializePotentialDrag(PointerEventData eventData) { eventData.useDragThreshold = false; }
	}

	[RequireComponent(typeof(RectTransform))]
	public class ScrollRect : UIBehaviour, IInitializePotentialDragHandler, IBeginDragHandler, IDragHandler, IEndDragHandler, IScrollHandler
	{
		public enum MovementType { Unrestricted, Elastic, Clamped }
		[Serializable] public class ScrollRectEvent : UnityEvent<Vector2> { }

		Vector2 m_Position = new Vector2(0f, 1f);
		Scrollbar m_Horizontal, m_Vertical;
		ScrollRectEvent m_OnValueChanged = new ScrollRectEvent();

		public RectTransform content { get; set; }
		public RectTransform viewport { get; set; }
		public bool horizontal { get; set; } = true;
		public bool vertical { get; set; } = true;
		public MovementType movementType { get; set; } = MovementType.Elastic;
		public bool inertia { get; set; } = true;
		public float decelerationRate { get; set; } = 0.135f;
		public float scrollSensitivity { get; set; } = 1f;
		public Vector2 velocity { get; set; }
		public ScrollRectEvent onValueChanged { get => m_OnValueChanged; set => m_OnValueChanged = value; }
		public Scrollbar horizontalScrollbar { get => m_Horizontal; set { m_Horizontal = value; if (value != null) value.SetValueWithoutNotify(m_Position.x); } }
		public Scrollbar verticalScrollbar { get => m_Vertical; set { m_Vertical = value; if (value != null) value.SetValueWithoutNotify(m_Position.y); } }

		// Plain state: the normalized position (0,0 bottom-left .. 1,1 top-right) is stored and shown on the scrollbars.
		public Vector2 normalizedPosition { get => m_Position; set => SetPosition(value); }
		public float horizontalNormalizedPosition { get => m_Position.x; set => SetPosition(new Vector2(value, m_Position.y)); }
		public float verticalNormalizedPosition { get => m_Position.y; set => SetPosition(new Vector2(m_Position.x, value)); }

		void SetPosition(Vector2 p)
		{
			if (p.x == m_Position.x && p.y == m_Position.y) return;
			m_Position = p;
			if (m_Horizontal != null) m_Horizontal.SetValueWithoutNotify(p.x);
			if (m_Vertical != null) m_Vertical.SetValueWithoutNotify(p.y);
			m_OnValueChanged.Invoke(p);
		}

		public void StopMovement() { velocity = default(Vector2); }
		public virtual void OnInitializePotentialDrag(PointerEventData eventData) { velocity = default(Vector2); }
		public virtual void OnBeginDrag(PointerEventData eventData) { }
		public virtual void OnDrag(PointerEventData eventData) { }
		public virtual void OnEndDrag(PointerEventData eventData) { }
		public virtual void OnScroll(PointerEventData eventData) { }
	}
}
