// Stand-in for UnityEngine.EventSystems.EventTrigger (Inspector-wired pointer events on an object, e.g. held buttons).
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.EventSystems
{
	public enum EventTriggerType
	{
		/// <summary>
		/// Only three of Unity's trigger types exist here, with Unity's numbers.
		/// </summary>
		PointerDown = 2, PointerUp = 3, PointerClick = 4
	}

	public class EventTrigger : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
	{
		[Serializable] public class TriggerEvent : UnityEvent<BaseEventData> { }
		[Serializable] public class Entry { public EventTriggerType eventID = EventTriggerType.PointerClick; public TriggerEvent callback = new TriggerEvent(); }

		List<Entry> m_Delegates = new List<Entry>();

		// Host helper: one Inspector entry calling call on this event type.
		public Entry Add(EventTriggerType id, UnityAction<BaseEventData> call)
		{
			var e = new Entry { eventID = id };
			e.callback.AddPersistentListener(call);
			m_Delegates.Add(e);
			return e;
		}

		void Execute(EventTriggerType id, BaseEventData eventData)
		{
			foreach (var e in m_Delegates.ToArray())
				if (e.eventID == id && e.callback != null) e.callback.Invoke(eventData);
		}
		public virtual void OnPointerDown(PointerEventData eventData) { Execute(EventTriggerType.PointerDown, eventData); }
		public virtual void OnPointerUp(PointerEventData eventData) { Execute(EventTriggerType.PointerUp, eventData); }
		public virtual void OnPointerClick(PointerEventData eventData) { Execute(EventTriggerType.PointerClick, eventData); }
	}
}
