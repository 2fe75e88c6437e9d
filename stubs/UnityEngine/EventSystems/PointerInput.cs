// Stand-in for the event system's pointer dispatch (host side: `press`, `down`, `up` on a named object).
namespace UnityEngine.EventSystems
{
	public static class PointerInput
	{
		static PointerEventData Data(GameObject go)
		{
			var d = new PointerEventData(EventSystem.current) { button = PointerEventData.InputButton.Left, eligibleForClick = true, clickCount = 1 };
			d.pointerCurrentRaycast = d.pointerPressRaycast = new RaycastResult { gameObject = go };
			return d;
		}

		// A full click: pointer down, up, then click, each to every enabled handler on the object (or its nearest
		// handling ancestor, as Unity bubbles them). False when the object is missing or inactive.
		public static bool Press(GameObject go)
		{
			if (go == null || !go.activeInHierarchy) return false;
			var d = Data(go);
			Down(go, d);
			ExecuteEvents.ExecuteHierarchy(go, d, ExecuteEvents.pointerUpHandler);
			var clickTarget = ExecuteEvents.GetEventHandler<IPointerClickHandler>(go);
			if (clickTarget != null && clickTarget == d.pointerPress && clickTarget.activeInHierarchy)
				ExecuteEvents.Execute(clickTarget, d, ExecuteEvents.pointerClickHandler);
			return true;
		}

		public static void Down(GameObject go) { if (go != null && go.activeInHierarchy) Down(go, Data(go)); }

		public static void Up(GameObject go) { if (go != null && go.activeInHierarchy) ExecuteEvents.ExecuteHierarchy(go, Data(go), ExecuteEvents.pointerUpHandler); }

		static void Down(GameObject go, PointerEventData d)
		{
			d.rawPointerPress = go;
			var press = ExecuteEvents.ExecuteHierarchy(go, d, ExecuteEvents.pointerDownHandler);
			d.pointerPress = press != null ? press : ExecuteEvents.GetEventHandler<IPointerClickHandler>(go);
		}
	}
}
