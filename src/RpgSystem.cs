/*
 * Tracks experience, level and spendable stat points for one game object, storing every value in
 * PlayerPrefs under keys that end with the ObjectId read in Awake. IncXp adds scaled experience,
 * then calls LevelUp while current experience exceeds the threshold. Each level resets current
 * experience, takes the next threshold from xpPerLevel and grants ptsPerLevel free points, which
 * the Inc*Pts methods spend one at a time. Setters raise the callbacks so listeners can refresh.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(ObjectId))]
public class RpgSystem : MonoBehaviour {
    public int[] xpPerLevel;
    public bool isLevelsEndless;
    private bool _isRunning;
    public Action OnRunningStateChanged;
    public bool _isShieldActive;
    public bool IsRunning
    {
        get
        {
            return _isRunning;
        }
        set
        {
            // The callback fires on every assignment, even when the value does not change.
            _isRunning = value;
            if (OnRunningStateChanged != null)
                OnRunningStateChanged();
        }
    }

    public bool IsShieldActive
    {
        get
        {
            return _isShieldActive;
        }
        set
        {
            _isShieldActive = value;
        }
    }

    private string _id;

    void Awake()
    {
        // _id must be set before Init runs, because Init reads CurrentLevel, whose key includes
        // _id.
        _id = GetComponent<ObjectId>().Id;
        Init();
    }

    public int MaxXp { get; private set; }

    public int MaxLevel { get; private set; }

    public int ptsPerLevel = 1;

    public Action<int> OnLevelUp;

    public Action onXpChanged;

    public Action onStatsChanged;

    void OnStatsCahnged()
    {
        if (onStatsChanged != null)
            onStatsChanged();
    }

    public void Init()
    {

        // MaxLevel is the number of thresholds, so with five entries levelling stops at level 5
        // unless isLevelsEndless is set.
        MaxLevel = xpPerLevel.Length;

        MaxXp = XpForCurrentLevel();
    }

    public void IncXp(int amount)
    {
        // Both totals receive the scaled amount; a multiplier of 2 and an amount of 30 add 60.
        TotalXp += RpgData.MultyplierCoinsAndExperience * amount;

        CurrentXp += RpgData.MultyplierCoinsAndExperience * amount;
        // The comparison is strict, so reaching the threshold exactly does not level up. Each pass
        // either raises the level and zeroes CurrentXp or clamps it to MaxXp, which ends the loop.
        while (CurrentXp > MaxXp)
        {
            LevelUp();
        }

        if (onXpChanged != null)
            onXpChanged();
    }

    public float GetXpPercents()
    {
        // 30 experience against a threshold of 120 gives 0.25.
        return (float)CurrentXp / MaxXp;
    }

    private void LevelUp()
    {
        if (CurrentXp <= MaxXp)
            return;

        if (!isLevelsEndless)
        {
            // With isLevelsEndless cleared, levelling stops at xpPerLevel.Length and experience is
            // held at the threshold from then on.
            if (CurrentLevel < MaxLevel)
                increaseLevel();
            else
                CurrentXp = MaxXp;
        }
        else
        {
            increaseLevel();
        }

        // Both mission callbacks fire on each level up until their RpgData flags are set; the
        // level reached is not checked here.
        if (RpgData.OnMissionStatsChanged != null)
        {
            if (!RpgData.IsAlreadyReached50Lvl)    RpgData.OnMissionStatsChanged(BadgesController.MissionType.REACHED_50);
            if (!RpgData.IsAlreadyReached100Lvl)   RpgData.OnMissionStatsChanged(BadgesController.MissionType.REACHED_100);
        }

        // When the level is capped, the unchanged level is reported again.
        AnalyticsController.Instance.SetUserLevel(CurrentLevel);
    }

    void increaseLevel()
    {
        CurrentLevel++;
        CurrentXp = 0;
        Debug.LogFormat("[{0}] : increaseLevel  current : {1}, max : {2}", name, CurrentXp, MaxXp);
        // MaxXp is recomputed after the increment, so it reads the threshold for the new level.
        MaxXp = XpForCurrentLevel();
        FreePts += ptsPerLevel;
        if (OnLevelUp != null)
            OnLevelUp(CurrentLevel);

        CanvasController.Instance.TurnLevelUpHighlight(true);
    }

    int XpForCurrentLevel()
    {
        if (xpPerLevel.Length == 0)
            return 0;

        int value = 0;

        // Levels are 1-based, so level 1 uses xpPerLevel[0]. With three entries, level 7 reuses
        // xpPerLevel[2].
        if (xpPerLevel.Length <= CurrentLevel)
            value = xpPerLevel[xpPerLevel.Length - 1];
        else
            value = xpPerLevel[CurrentLevel-1];

        return value;
    }

#region POINTS

    public void IncHealthPts()
    {
        // Without a free point the call changes nothing.
        if (FreePts > 0)
        {
            HealthPts++;
            FreePts--;
        }
    }

    public void IncManaPts()
    {
        if (FreePts > 0)
        {
            ManaPts++;
            FreePts--;
        }
    }

    public void IncAttackPts()
    {
        if (FreePts > 0)
        {
            AttackPts++;
            FreePts--;
        }
    }
#endregion

#region PROPERTIES

    public int TotalXp
    {
        get
        {
            // A fixed prefix plus _id keeps each object's progress separate; unset keys read as 0.
            return PlayerPrefs.GetInt("velnotia_rpgsys_total_xpforobj_" + _id);
        }
        private set
        { 
            PlayerPrefs.SetInt("velnotia_rpgsys_total_xpforobj_" + _id, value);
        }
    }

    public int CurrentXp
    {
        get
        {
            return PlayerPrefs.GetInt("velnotia_rpgsys_xpforobj_" + _id);
        }
        private set
        { 
            PlayerPrefs.SetInt("velnotia_rpgsys_xpforobj_" + _id, value);
            // This setter raises onXpChanged itself, so IncXp produces several notifications per
            // call.
            if (onXpChanged != null)
                onXpChanged();
        }
    }

    public int CurrentLevel
    {
        get
        {
            // A fresh object starts at level 1, matching the 1-based indexing in
            // XpForCurrentLevel.
            return PlayerPrefs.GetInt("velnotia_rpgsys_lvlforobj_" + _id, 1);
        }
        private set
        { 
            PlayerPrefs.SetInt("velnotia_rpgsys_lvlforobj_" + _id, value);
        }
    }

    public int HealthPts
    {
        get
        {
            return PlayerPrefs.GetInt("velnotia_rpgsys_healthforobj_" + _id);
        }
        set
        {
            PlayerPrefs.SetInt("velnotia_rpgsys_healthforobj_" + _id, value);
            OnStatsCahnged();
        }
    }
    public int ManaPts
    {
        get
        {
            // ManaPts uses the speedforobj key, and changing that prefix would orphan values
            // already saved.
            return PlayerPrefs.GetInt("velnotia_rpgsys_speedforobj_" + _id);
        }
        set
        {
            PlayerPrefs.SetInt("velnotia_rpgsys_speedforobj_" + _id, value);
            OnStatsCahnged();
        }
    }
    public int AttackPts
    {
        get
        {
            return PlayerPrefs.GetInt("velnotia_rpgsys_attackforobj_" + _id);
        }
        set
        {
            PlayerPrefs.SetInt("velnotia_rpgsys_attackforobj_" + _id, value);
            OnStatsCahnged();
        }
    }
    public int FreePts
    {
        get
        {
            return PlayerPrefs.GetInt("velnotia_rpgsys_freeptsforobj_" + _id);
        }
        private set
        {
            PlayerPrefs.SetInt("velnotia_rpgsys_freeptsforobj_" + _id, value);
            // Spending a point raises onStatsChanged twice, once for the stat and once for
            // FreePts.
            OnStatsCahnged();
        }
    }
#endregion
}
