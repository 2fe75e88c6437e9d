/*
 * Runs a coin wheel of fortune on top of PlayerPrefs state. Spin spends a stored free spin first,
 * then SpinPrice coins, and hands a sector index (or -1) to the wheel; the wheel's OnSpinOver
 * event then pays the sector's coins and updates the streak. Once free spins are gone, each
 * finished spin is counted into a streak, and reaching maxSpinsRaw stores a timestamp that locks
 * spinning until minutesBetweenStreaks have passed. Update redraws that countdown every half
 * second, and ResetTimer or a rewarded video clears it. Start grants timed free-spin refills and
 * restores a lock still running from an earlier session.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using Velnotia;
using System;

public class WheelController : MonoBehaviour
{
    /// <summary>
    /// PlayerPrefs keys; the free spins, last refill time, total spins and streak lock time all
    /// persist between sessions through them.
    /// </summary>
    const string FreeSpinCounterKey = "velnotia_free_spins";
    const string LastFreeSpinTime = "velnotia_spin_last_time";
    const string GameCountKey = "velnotia_spin_count";
    const string SpinStreakTimeKey = "velnotia_spin_streak";
    
    private int FreeSpinReward = 3;
    const int SpinPrice = 100;
    const int LuckySpins = 4;

    public int maxSpinsRaw = 5;
    public int streakBoundsMinutes = 2;
    public int minutesBetweenStreaks = 2;

    public Color enoughFundsColor;
    public Color lackingFundsColor;

    public Button spinButton;
    public Text priceLabel;
    public Text balanceLabel;
    public Text winCoinsLabel;
    public Text freeSpinCounterLabel;
    public FortuneWheelManager Wheel;
    public SpinningWheelController controller;

    public GameObject waitingWindow;
    public GameObject NoFreeSpinsWindow;
    public GameObject moreCoinsOfferWindow;

    public Text spinBtnTimerText;
    public Text cooldownWindowTimerText;

    /// <summary>
    /// Static and only ever set to true here, so the coins offer window opens at most once per run,
    /// whatever the number of controller instances.
    /// </summary>
    static bool OfferWindowOpened = false;

    /// <summary>
    /// Eight hours expressed in milliseconds, to match the CurrentTimeMilis clock.
    /// </summary>
    private long FreeSpinRefillSpan = (long) new TimeSpan(8, 0, 0).TotalMilliseconds;

    private bool _freeSpinsEnded;

    public int[] sectorWins;
    public Text[] sectorLabels;

    private bool streakIsDone;
    private long pivotSpinMilis;
    private int spinStreakCount;
    private float nextUpdTimer;
    private float timerUpdFrequency = 0.5f;

    void Start()
    {
        if (sectorLabels.Length != sectorWins.Length)
        {
            Debug.LogError("Label length and sectors must be equal");
            return;
        }
        for (int i = 0; i < sectorLabels.Length; i++)
        {
            sectorLabels[i].text = sectorWins[i].ToString();
        }

        // The first launch grants no refill: the player starts with the default count of 3, and
        // the time is stored so the first refill comes 8 h later.
        if (!PlayerPrefs.HasKey(LastFreeSpinTime))
            LastSpinTimeMilis = CurrentTimeMilis();
        // Only one reward of 3 is granted per launch, however many periods have passed: after 20 h
        // away the count rises by 3, and the clock restarts at now.
        if (CurrentTimeMilis() - LastSpinTimeMilis > FreeSpinRefillSpan)
        {
            LastSpinTimeMilis = CurrentTimeMilis();
            FreeSpinCount += FreeSpinReward;
        }
        // SpinStreakTimeMilis persists, so a lock that was still running when the app closed is
        // enforced again on the next launch.
        if (!StreakTimerIsOver())
            streakIsDone = true;
    }

    static int _numberOfSpins = 1;

    private void OnEnable()
    {
        UpdateFundsLabel();

        Wheel.OnSpinOver += OnSpinOver;
        RpgData.OnBalanceChanged += UpdateFundsLabel;
    }

    private void OnDisable()
    {
        Wheel.OnSpinOver -= OnSpinOver;
        RpgData.OnBalanceChanged -= UpdateFundsLabel;
    }

    /// <summary>
    /// Disabling every script runs each OnDisable, so this class drops its event subscriptions
    /// before shutdown.
    /// </summary>
    private void OnApplicationQuit()
    {
        MonoBehaviour[] scripts = FindObjectsOfType<MonoBehaviour>();
        foreach (MonoBehaviour script in scripts)
            script.enabled = false;
    }

    private void Update()
    {
        if (!Wheel.gameObject.activeSelf)
            return;
        // The countdown is only redrawn while a lock is active, and at most once every
        // timerUpdFrequency seconds.
        if (CooldownTime())
        {
            nextUpdTimer = Time.time + timerUpdFrequency;
            SetTimer();
        }
    }

    private bool CooldownTime()
    {
        return streakIsDone && Time.time > nextUpdTimer;
    }

    public void ResetTimer()
    {
        SpinStreakTimeMilis = 0;
        streakIsDone = false;
        pivotSpinMilis = 0;
        spinStreakCount = 0;
        spinBtnTimerText.text = "SPIN";
    }

    private bool StreakTimerIsOver()
    {
        if (SpinStreakTimeMilis == 0)
            return true;
        return GetTimerSecondsLeft() <= 0;
    }

    private int GetTimerSecondsLeft()
    {
        long curTime = CurrentTimeMilis();
        long spinTime = SpinStreakTimeMilis;
        long spanMiliss = curTime - spinTime;
        // Whole seconds remaining, which goes negative once the lock has expired; with 2 minutes
        // and 30,500 ms elapsed it gives 120 - 30 = 90.
        return minutesBetweenStreaks * 60 - GetSecondsFromMilis(spanMiliss);
    }

    private void SetTimer()
    {
        int seconds = GetTimerSecondsLeft();
        // The extra second off means 90 shows as "01: 29", and the lock is cleared one second
        // before the full span.
        seconds--;
        if (seconds <= 0)
        {
            ResetTimer();
            return;
        }

        int min = seconds / 60;
        string text = min.ToString("D2") + ": " + (seconds % 60).ToString("D2");
        spinBtnTimerText.text = text;
        cooldownWindowTimerText.text = text;
    }

    public void Spin()
    {
        // While locked, Spin only shows the waiting window and spends nothing.
        if (streakIsDone)
        {
            if (waitingWindow != null)
                waitingWindow.SetActive(true);
            return;
        }

        if (FreeSpinCount > 0)
        {
            FreeSpinCount--;
            
            // Clearing the pivot makes the next IncreaseSpinStreak start a fresh streak, and the
            // flag makes OnSpinOver show the no-free-spins window.
            if (FreeSpinCount == 0)
            {
                pivotSpinMilis = 0;
                spinStreakCount = 0;
                _freeSpinsEnded = true;
            }

            UpdateSpinsCountLabel();
            AnalyticsController.Instance.TrackFreeSpin();

            SpinInternal();
        }
        else if(HasMoney())
        {
            priceLabel.color = enoughFundsColor;
            RpgData.ReduceCoins(SpinPrice);

            // GeneralSpinCount includes free spins, so a paid spin is steered only while fewer
            // than 4 spins have happened in total; the integer Range gives an index from 4 to 7.
            if (GeneralSpinCount < LuckySpins)
            {
                int index = UnityEngine.Random.Range(4, 8);
                SpinInternal(index);
            }
            else
            {
                SpinInternal();
            }
            AnalyticsController.Instance.TrackPaidSpin();
        }
        else
        {
            priceLabel.color = lackingFundsColor;

            // With too few coins nothing is spent and the price label turns to the lacking colour.
            if (!OfferWindowOpened)
            {
                OfferWindowOpened = true;
                moreCoinsOfferWindow.SetActive(true);
            }
        }

        CheckPriceLabel();
    }

    void SpinInternal(int index = -1)
    {
        Wheel.TurnWheel(index);
        // The button stays disabled until OnSpinOver, which keeps a second spin from starting
        // mid-turn.
        spinButton.interactable = false;
        controller.StartSpinning();
        GeneralSpinCount++;

        AudioManager.GetInstance().stopSoundByKey("spinning_wheel");
        AudioManager.GetInstance().playSoundByKey("spinning_wheel");
    }

    public void OpenWheelWindow()
    {
        Wheel.gameObject.SetActive(true);

        UpdateSpinsCountLabel();
        CheckPriceLabel();

        if (HasMoney())
            priceLabel.color = enoughFundsColor;
        else
            priceLabel.color = lackingFundsColor;
    }

    private void CheckPriceLabel()
    {
        if (FreeSpinCount > 0)
            priceLabel.text = "Free";
        else
            priceLabel.text = SpinPrice.ToString();
    }

    private void OnSpinOver(int sector)
    {
        GiveReward(sector);

        if (_freeSpinsEnded)
        {
            _freeSpinsEnded = false;
            StartCoroutine(ShowFreeSpinTimeWindow());
        }

        // The spin that used up the last free spin also sees a count of 0 here, so it becomes the
        // first spin of a streak.
        if (FreeSpinCount == 0)
            IncreaseSpinStreak();
        // Equality check, so the lock triggers on exactly the maxSpinsRaw-th counted spin.
        if (spinStreakCount == maxSpinsRaw)
        {
            SpinStreakTimeMilis = CurrentTimeMilis();
            streakIsDone = true;
        }

        spinButton.interactable = true;

        // The window opens only when the half-second redraw throttle has also elapsed.
        if(CooldownTime() && waitingWindow != null)
            waitingWindow.SetActive(true);
    }

    public void SkipWithAds()
    {
        if (AdsController.Instance != null && AdsController.Instance.IsVideoAdsAvailable())
        {
            Debug.Log("Showing video and skipping waiting");
            AdsController.Instance.ShowRewardedVideo();
            // The lock is cleared as soon as the video is requested.
            ResetTimer();

            if (AnalyticsController.Instance != null)
                AnalyticsController.Instance.TrackSkipWithVideo();
        }
        else
            Debug.LogError("[WheelController]: Reward video not available at the moment");

        waitingWindow.SetActive(false);
    }

    // Utility Methods

    private int GetSecondsFromMilis(long milis)
    {
        if (milis == 0)
            return 0;
        return (int) (milis / 1000);
    }

    private void IncreaseSpinStreak()
    {
        long cur = CurrentTimeMilis();
        long milis = cur - pivotSpinMilis;
        // Minutes are truncated, so with streakBoundsMinutes 2 a spin 119,999 ms after the pivot
        // still counts toward the streak, and one at 120,000 ms starts a new streak at 1; the
        // initial pivot of 0 always starts a new one.
        if (GetMinutesFromMilis(milis) >= streakBoundsMinutes)
        {
            pivotSpinMilis = cur;
            spinStreakCount = 1;
        }
        else
        {
            spinStreakCount++;
        }
    }

    private int GetMinutesFromMilis(long milis)
    {
        if (milis == 0)
            return 0;
        return (int) (milis / 60000);
    }

    IEnumerator ShowFreeSpinTimeWindow()
    {
        yield return new WaitForSeconds(1.0f);
        NoFreeSpinsWindow.SetActive(true);
    }

    private void GiveReward(int sector)
    {
        // Sectors arrive numbered from 1 and sectorWins is indexed from 0, so sector 1 pays
        // sectorWins[0].
        int index = sector - 1;
        int reward = sectorWins[index];

        winCoinsLabel.text = reward.ToString();
        RpgData.AddCoins(reward);
    }

    private bool HasMoney()
    {
        return RpgData.CoinsAmount >= SpinPrice;
    }

    private void UpdateFundsLabel()
    {
        balanceLabel.text = RpgData.CoinsAmount.ToString();
    }

    private void UpdateSpinsCountLabel()
    {
        freeSpinCounterLabel.text = FreeSpinCount.ToString();
    }

    public static int FreeSpinCount
    {
        get
        {
            // A missing key means a new player, who starts with 3 free spins.
            return PlayerPrefs.GetInt(FreeSpinCounterKey, 3);
        }
        set
        {
            PlayerPrefs.SetInt(FreeSpinCounterKey, value);
        }
    }

    private long LastSpinTimeMilis
    {
        get
        {
            // Stored as a string because PlayerPrefs has no long type; when the key is absent the
            // current time is returned.
            return long.Parse(PlayerPrefs.GetString(LastFreeSpinTime, TimelineUtils.CurrentTimeMilis().ToString()));
        }
        set
        {
            PlayerPrefs.SetString(LastFreeSpinTime, value.ToString());
        }
    }

    private long SpinStreakTimeMilis
    {
        get
        {
            // A stored 0 means no lock, which StreakTimerIsOver treats as already over.
            return long.Parse(PlayerPrefs.GetString(SpinStreakTimeKey, "0"));
        }
        set
        {
            PlayerPrefs.SetString(SpinStreakTimeKey, value.ToString());
        }
    }

    private int GeneralSpinCount
    {
        get
        {
            return PlayerPrefs.GetInt(GameCountKey, 0);
        }
        set { PlayerPrefs.SetInt(GameCountKey, value); }
    }

    private long CurrentTimeMilis()
    {
        return TimelineUtils.CurrentTimeMilis();
    }

    public void OpenShop()
    {
        GeneralActions.Instance.SetShopState(true);
    }
}
