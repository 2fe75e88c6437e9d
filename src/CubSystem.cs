/*
 * Applies care actions and the passage of time to the cubs held by CubDatabase, and announces each
 * change through static callbacks. Feeding, playing and healing move a level and push that stat's
 * timer into the future, banking a grace period. UpdateTimers runs at startup and on CubDbSaver's
 * periodic tick; it lets each level drift only for the time past its timer, then advances growth
 * progress from timelines built over the same interval. Actions save their cub at once, while
 * drift is saved only when CubDatabase.Save runs.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Velnotia;

public class CubSystem
{
    /// <summary>
    /// CubDatabase.Init forces that class's static constructor to run, so cubs are loaded before
    /// RecalculateStats catches them up on the time that passed while the app was closed.
    /// </summary>
    static CubSystem()
    {
        CubDatabase.Init();
        RecalculateStats();
    }

    /// <summary>
    /// Calling this runs the static constructor above if it has not run yet.
    /// </summary>
    public static void Init() { } 

    public static Action<CubData> OnCubAdded;
    public static Action OnCubReleased;
    public static int CurrentCubId;
    public static Action<CubData, TimerType> OnCubStatUpdate;

    public static CubData GetCubeById(int id)
    {
        return CubDatabase.cubData[id];
    }

    public static int[] GetCubIds()
    {
        return CubDatabase.cubIds.ToArray();
    }

    public static void AddCub(string cubName)
    {
        CubData data = CubDatabase.AddCub(cubName);
        if (OnCubAdded != null)
        {
            OnCubAdded(data);
        }
    }

    /// <summary>
    /// Removes the id from the saved list only. Listeners are notified after the released counter
    /// is incremented.
    /// </summary>
    public static void ReleaseCub(int memberId)
    {
        CubDatabase.RemoveCub(memberId);

        RpgData.TotalCubsReleased++;

        if (OnCubReleased != null)
        {
            OnCubReleased();
        }
    }

    public static void ReleaseCurrentCub()
    {
        CubDatabase.RemoveCub(CurrentCubId);

        RpgData.TotalCubsReleased++;

        if (OnCubReleased != null)
        {
            OnCubReleased();
        }
    }

    #region feed/play

    public static void FeedCub(int cubId)
    {
        long time = TimelineUtils.CurrentTimeMilis();
        CubData data = GetCubeById(cubId);

        // Lower hunger is better: feeding subtracts from the level, while UpdateTimers adds 1/480
        // per second.
        data.hungerLevel = Mathf.Clamp01(data.hungerLevel - CubConfig.FeedAmount);

        // Each feed banks MaxHungerTimeMilis × FeedAmount, about 239760 ms, before hunger starts
        // rising again.
        long timerOffset = (long)(CubConfig.MaxHungerTimeMilis * CubConfig.FeedAmount);
        // If time is still banked, the new grant stacks on the remainder, capped at the maximum.
        // For example, 100000 ms left gives 339760 ms, and 600000 ms left gives 839760 ms, which
        // is cut to 720000. If nothing is banked, the grant starts from now.
        if (data.hungerTime > time)
        {
            long newHungerTime = data.hungerTime - time + timerOffset;
            if (newHungerTime > CubConfig.MaxHungerTimeMilis)
            {
                newHungerTime = CubConfig.MaxHungerTimeMilis;
            }
            data.hungerTime = time + newHungerTime;
        }
        else
        {
            data.hungerTime = time + timerOffset;
        }

        CubDatabase.SaveCub(data);
        CubStatsUpdateCallback(data, TimerType.TIMER_HUNGER);
    }

    public static void PlayWithCub(int cubId)
    {
        long time = TimelineUtils.CurrentTimeMilis();
        CubData data = GetCubeById(cubId);

        // Joy rises with play and falls over time. Each play banks 120000 ms (600000 × 0.2),
        // capped at 600000 ms.
        data.joyLevel = Mathf.Clamp01(data.joyLevel + CubConfig.JoyAmount);

        long timerOffset = (long)(CubConfig.MaxJoyTimeMilis * CubConfig.JoyAmount);
        if (data.joyTime > time)
        {
            long newJoyTime = data.joyTime - time + timerOffset;
            if (newJoyTime > CubConfig.MaxJoyTimeMilis)
            {
                newJoyTime = CubConfig.MaxJoyTimeMilis;
            }
            data.joyTime = time + newJoyTime;
        }
        else
        {
            data.joyTime = time + timerOffset;
        }

        CubDatabase.SaveCub(data);
        CubStatsUpdateCallback(data, TimerType.TIMER_JOY);
    }

    #endregion

    #region heal

    public static void HealeeCub(int cubId)
    {
        long time = TimelineUtils.CurrentTimeMilis();
        CubData data = GetCubeById(cubId);

        // Healing banks 126000 ms (420000 × 0.3), capped at 420000 ms, before health decays again.
        data.health = Mathf.Clamp01(data.health + CubConfig.HealAmount);

        long timerOffset = (long)(CubConfig.MaxHealTimeMilis * CubConfig.HealAmount);

        if (data.healTime > time)
        {
            long newHealTime = data.healTime - time + timerOffset;
            if (newHealTime > CubConfig.MaxHealTimeMilis)
            {
                newHealTime = CubConfig.MaxHealTimeMilis;
            }

            data.healTime = time + newHealTime;
        }
        else
        {
            data.healTime = time + timerOffset;
        }

        CubDatabase.SaveCub(data);
        CubStatsUpdateCallback(data, TimerType.TIMER_HEALTH);
    }

    #endregion

    public static void HealCub(int cubId)
    {
        HealeeCub(cubId);
    }

    #region workaround

    public static void FeedCurrentCub()
    {
        FeedCub(CurrentCubId);
    }

    public static void PlayWithCurrentCub()
    {
        PlayWithCub(CurrentCubId);
    }

    public static void HealCurrentCub()
    {
        HealCub(CurrentCubId);
    }

    #endregion

    public static void MakeCubSick(int cubId)
    {
        CubData data = GetCubeById(cubId);
        // Only the level changes and healTime is left alone, so decay continues on the existing
        // schedule.
        data.health = 0.0f;
        CubDatabase.SaveCub(data);
        CubStatsUpdateCallback(data, TimerType.TIMER_HEALTH);
    }

    public static void RecalculateStats()
    {
        UpdateTimers();
    }

    public static void UpdateTimers()
    {
        long currentTime = TimelineUtils.CurrentTimeMilis();
        foreach (KeyValuePair<int, CubData> item in CubDatabase.cubData)
        {
            int id = item.Key;
            CubData data = item.Value;
            // Taken before the stat updates below change data. The progress step passes this
            // copy's timer and level fields as the starting values for each timeline.
            CubData dataCopy = data.ShallowCopy();

            #region update hunger

            // A stat drifts only for the time past its timer, so time banked by actions pauses it.
            // For example, hunger at 0.5 with 60 s past hungerTime becomes 0.5 + 60/480 = 0.625.
            // Moving the timer to now stops the same span from being counted twice.
            if (currentTime > data.hungerTime)
            {
                float deltaHungerTimeSec = (currentTime - data.hungerTime) / 1000.0f;
                float levelChange = deltaHungerTimeSec * CubConfig.HungerSpeedPerSecond;
                data.hungerLevel = Mathf.Clamp01(data.hungerLevel + levelChange);
                data.hungerTime = currentTime;

                // Callbacks fire whenever a timer is behind, so listeners hear about each drifting
                // stat on every tick.
                CubStatsUpdateCallback(data, TimerType.TIMER_HUNGER);
            }

            #endregion

            #region update joy

            if (currentTime > data.joyTime)
            {
                float deltaJoyTimeSec = (currentTime - data.joyTime) / 1000.0f;
                float levelChange = deltaJoyTimeSec * CubConfig.JoySpeedPerSecond;
                data.joyLevel = Mathf.Clamp01(data.joyLevel - levelChange);
                data.joyTime = currentTime;

                CubStatsUpdateCallback(data, TimerType.TIMER_JOY);
            }

            #endregion

            #region update heal

            if (currentTime > data.healTime)
            {
                float deltaHealTimeSec = (currentTime - data.healTime) / 1000.0f;
                float levelChange = deltaHealTimeSec * CubConfig.HealthSpeedPerSecond;
                data.health = Mathf.Clamp01(data.health - levelChange);
                data.healTime = currentTime;

                CubStatsUpdateCallback(data, TimerType.TIMER_HEALTH);
            }

            #endregion

            #region update progress

            // Skipped when no time has passed: the timelines would be empty.
            if (data.progress < 1.0f && currentTime > data.lastTime)
            {

                // ProgressSpeedPerSecond is 1/18000, so this rate is 1/18000000 per millisecond.
                float progressSpeedPerMilis = CubConfig.ProgressSpeedPerSecond / 1000.0f;

                // Hunger is passed as 1 − level so that, like joy and health, the value given
                // falls as time passes.
                Timeline hungerTimeline = TimelineUtils.CreateStatTimeline(currentTime, data.lastTime,
                                                                           dataCopy.hungerTime,
                                                                           1.0f - dataCopy.hungerLevel,
                                                                           1.0f - data.hungerLevel,
                                                                           CubConfig.HungerSpeedPerSecond);
                Timeline joyTimeline = TimelineUtils.CreateStatTimeline(currentTime, data.lastTime,
                                                                        dataCopy.joyTime,
                                                                        dataCopy.joyLevel,
                                                                        data.joyLevel,
                                                                        CubConfig.JoySpeedPerSecond);
                Timeline healthTimeline = TimelineUtils.CreateStatTimeline(currentTime, data.lastTime,
                                                                           dataCopy.healTime,
                                                                           dataCopy.health,
                                                                           data.health,
                                                                           CubConfig.HealthSpeedPerSecond);
                float progressChange = TimelineUtils.GetProgressChange(hungerTimeline, joyTimeline, healthTimeline, progressSpeedPerMilis);
                data.progress += progressChange;

                // Progress is capped at 1, after which this block no longer runs.
                if (data.progress >= 1.0f)
                {
                    data.progress = 1.0f;
                }

                CubStatsUpdateCallback(data, TimerType.TIMER_GENERAL);

                // This is set after the callback, so listeners still see the previous lastTime.
                data.lastTime = currentTime;
            }
            #endregion
        }
    }

    static void CubStatsUpdateCallback(CubData data, TimerType type)
    {
        if (OnCubStatUpdate != null)
        {
            OnCubStatUpdate(data, type);
        }
    }
}
