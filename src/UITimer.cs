/*
 * Every frame, shows the time left until one of a CubData's hunger, joy or heal timestamps, as
 * hours:minutes:seconds, or dashes once it has passed. SetData picks the data and timestamp and
 * must be called before the first Update, since data is read every frame.
 */
using UnityEngine;
using System;

[RequireComponent(typeof(UnityEngine.UI.Text))]
public class UITimer : MonoBehaviour
{
	private CubData data;
	private UnityEngine.UI.Text _text;
	private TimerType timerType;

	private void Awake()
	{
		_text = GetComponent<UnityEngine.UI.Text>();
	}

	public void SetData(CubData cubData, TimerType type)
	{
		data = cubData;
		timerType = type;
	}

	void Update ()
	{
		long nowDate = Velnotia.TimelineUtils.CurrentTimeMilis();
		long startDate = 0;
		switch (timerType)
		{
		case TimerType.TIMER_HUNGER:
			startDate = data.hungerTime;
			break;
		case TimerType.TIMER_JOY:
			startDate = data.joyTime;
			break;
		case TimerType.TIMER_HEALTH:
			startDate = data.healTime;
			break;
		// Any other timer type falls back to the hunger time.
		default:
			startDate = data.hungerTime;
			break;
		}
		// Both values are milliseconds; a start date 90,061,000 ms ahead of now shows as 25:01:01.
		if(startDate > nowDate)
		{
			TimeSpan t = TimeSpan.FromMilliseconds(startDate - nowDate);
			// Hours are counted whole, so a wait of 25 hours shows as "25:00:00".
			DateTime dt = new DateTime(t.Ticks);
			_text.text = ((int)t.TotalHours).ToString("00") + dt.ToString(":mm:ss");
		}
		else
		{
			_text.text = "--:--:--";
		}
	}
}
