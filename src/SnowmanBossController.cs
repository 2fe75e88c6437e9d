using Velnotia.SimEngine;
using UnityEngine;
using UnityEngine.UI;

public class SnowmanBossController : MonoBehaviour {

	private const float CHECK_EVERY = 5;

    public static SnowmanBossController I;

	public GameObject FirstTimeWindow;

	public GameObject[] snowmenPrefabs;

	public Transform[] spawnPoints;

	public DailyChestController chest;

	public GameObject timeLeftWindow;
	public Text hoursLabel;
	public Text minutesLabel;

	public GameObject questInProgresWindow;
	public GameObject rewardWindow;

	/// <summary>
	/// 24 hours in milliseconds (86,400,000), compared against the difference between two
	/// CurrentTimeMilis readings.
	/// </summary>
	private long ONE_DAY_MILIS = (long)new System.TimeSpan(24, 0, 0).TotalMilliseconds;

	private float _timePassed = 0;

	private bool _eventCompleted;

	private static bool IsFirstTimeWinterEvent {
		get {
            // A missing key defaults to 1, so this reads true until the setter first stores false.
            var first = PlayerPrefs.GetInt("velnotia_winter_event_firstime", 1);
            return first == 1;
        }

        set {
            PlayerPrefs.SetInt("velnotia_winter_event_firstime", value ? 1 : 0);
        }
    }

    public static long CurrentTimeMilis()
    {
        // Converts the local clock's ticks to milliseconds; only the difference between two
        // readings is ever used.
        return System.DateTime.Now.Ticks / System.TimeSpan.TicksPerMillisecond;
    }

	private void OnCompleteEvent()
	{
        _eventCompleted = true;

        chest.SetEventCompleted();
	}

	private void StartEvent()
	{
        ClearMobData();
        SpawnBosses();
		_eventCompleted = false;
        
	}

    private void Awake()
    {
        I = this;

        if (IsFirstTimeWinterEvent) {
            IsFirstTimeWinterEvent = false;

            FirstTimeWindow.SetActive(true);
        }
    }

    private void Update()
    {
        _timePassed += Time.deltaTime;
        // The timer also grows while the event is open, so the first check after completion can
        // run at once. Subtracting instead of zeroing keeps the leftover time: 5.3 s leaves 0.3 s
        // toward the next check.
        if (_eventCompleted && _timePassed > CHECK_EVERY) {
            _timePassed -= CHECK_EVERY;

            if (TimeForEvent())
            {
                StartEvent();
            }
        }           
    }

    public void ShowRewardWindow()
    {
        rewardWindow.SetActive(true);
    }

    public void ShowComeBackInWindow()
    {
        long timePassedSinceComplete = CurrentTimeMilis() - LastTimeCompleted;

        // For example, a completion 20 h 30 min ago leaves 3 h 30 min, which shows as 3 and 30.
        // Only the Hours and Minutes parts are displayed.
        var timeLeft = ONE_DAY_MILIS - timePassedSinceComplete;
        var ts = System.TimeSpan.FromMilliseconds(timeLeft);

        timeLeftWindow.SetActive(true);
        hoursLabel.text = ts.Hours.ToString();
        minutesLabel.text = ts.Minutes.ToString();
    }

    public void ShowQuestInProgressWindow()
    {
        questInProgresWindow.SetActive(true);  
    }

	private void Start()
	{
		_eventCompleted = EventCompleted();

        bool timeForEvent = TimeForEvent();

		// Three cases: an unfinished event respawns only the bosses not yet killed, a finished
		// event older than a day is reset, and otherwise the chest is shown as opened.
		if (!_eventCompleted)
		{
			SpawnBosses();
		}
		else if(_eventCompleted && TimeForEvent())
		{
			StartEvent();
		}
        else
        {
            chest.SetOpened();
        }
	}

	private void SpawnBosses()
	{
		for(int i = 0; i < snowmenPrefabs.Length; i++)
		{
            var snow = snowmenPrefabs[i];

            // Killed bosses are skipped, so a new session resumes a partly cleared event.
            // spawnPoints is indexed in step with snowmenPrefabs, so it needs at least as many
            // entries.
            if (!IsMobKilled(snow)) {
				var go = Instantiate(snow);
                go.transform.position = spawnPoints[i].position;
            }
		}
	}

	public void RegisterMobDead(GameObject go)
	{
		// The key is built from the object passed in, while EventCompleted builds keys from the
		// prefabs, so both must give the same Stats name.
		SetMobKilled(go);

		if (EventCompleted())
		{
            // The time is saved before OnCompleteEvent, so TimeForEvent counts the 24 hours from
            // this kill.
            LastTimeCompleted = CurrentTimeMilis();
			OnCompleteEvent();
		}
	}

	private void ClearMobData()
    {
		for (int i = 0; i < snowmenPrefabs.Length; i++) {
			var snow = snowmenPrefabs[i];
            ClearMobData(snow);
        }
    }

    public bool EventCompleted()
	{
		foreach (var go in snowmenPrefabs)
		{
			if (!IsMobKilled(go))
			{
				return false;
			}
		}

		return true;
	}

	private bool TimeForEvent()
	{
        // With no saved time the stored value is 0, so the difference is huge and the event counts
        // as due.
        return CurrentTimeMilis() - LastTimeCompleted > ONE_DAY_MILIS;
	}

	private long LastTimeCompleted
	{
		get
        {
            // The value is kept as a string because a millisecond tick count does not fit in the
            // int that PlayerPrefs stores.
            string value = PlayerPrefs.GetString("velnotia_snowevent_lasttime", "0");
            return System.Convert.ToInt64(value);
		}

        set {
            PlayerPrefs.SetString("velnotia_snowevent_lasttime", value.ToString());
        }
	}

	private void SetMobKilled(GameObject g)
	{
		var key = KeyForObj(g);
        PlayerPrefs.SetInt(key, 1);
	}

	private void ClearMobData(GameObject go)
    {
        var key = KeyForObj(go);
        PlayerPrefs.SetInt(key, 0);
    }

	private bool IsMobKilled(GameObject go)
	{
		var key = KeyForObj(go);
        var value = PlayerPrefs.GetInt(key, 0);
        return value == 1;
	}

	private string KeyForObj(GameObject o)
	{
		var stats = o.GetComponent<Stats>();
		// Component.name is the name of the GameObject that carries Stats.
		return "velnotia_mob_dead_" + stats.name;

	}

    public void RewardXp() {
		// Both rewards grant a fixed 700.
		RpgPlayerController.Instance.RPGSYS.IncXp(700);
    }

    public void RewardCoins()
    {
        RpgData.AddCoins(700);
    }
}
