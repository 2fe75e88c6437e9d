/*
 * Grants a resource perk for every SecondsPerPerk of elapsed real time. The last grant time is
 * kept in PlayerPrefs under a key built from Id, so progress carries across restarts. Start
 * registers with PerksManager and stamps the first time. After that, PerksManager calls
 * UpdateTimers periodically. That call turns elapsed milliseconds into a whole perk count and
 * applies it to the stat chosen by Type.
 */
using Velnotia;
using System;
using UnityEngine;

public class PerkController : MonoBehaviour {

    public string Id;
    public int SecondsPerPerk;

    /// <summary>
    /// PlayerPrefs has no 64-bit integer setter, so the millisecond timestamp round-trips as a
    /// string; 0 means it was never stamped.
    /// </summary>
    private long LastCheckedTime {
        get {
            var saved = PlayerPrefs.GetString("perk_last_time_" + Id, "0");
            return System.Convert.ToInt64(saved);
        }
        set {
            var val = value.ToString("G");
            PlayerPrefs.SetString("perk_last_time_" + Id, val);
        }
    }

    public enum PerkType
    {
        MEAT,
        COINS,
        XP,
        ENERGY,
        HEALTH,
        ATTACK
    }

    public PerkType Type;

    public System.Action OnPerkAdded;

    void Start()
    {
        PerksManager.Instance.AddPerk (this);
        if (LastCheckedTime == 0) {
            LastCheckedTime = TimelineUtils.CurrentTimeMilis ();
        }
    }

    public void UpdateTimers()
    {
        var current = TimelineUtils.CurrentTimeMilis ();
        if (current > LastCheckedTime)
        {
            // Example: 25,000 ms elapsed with SecondsPerPerk 10 gives 25 s and 2 perks. The stamp
            // then jumps to now, so the leftover 5 s is dropped. SecondsPerPerk must be positive,
            // or the integer division throws.
            var seconds = (current - LastCheckedTime )/ 1000f;
            int numberOfPerkds = (int)seconds / SecondsPerPerk;
            if (numberOfPerkds > 0) {
                Debug.Log (string.Format ("[PerkController] {0} : added {1}", Type.ToString (), numberOfPerkds));
                AddPerk (numberOfPerkds);
                LastCheckedTime = current;
            }
        }
    }

    void AddPerk(int numberOfPerks)
    {
        switch (Type) {
        case PerkType.MEAT:
            // Meat is skipped while at or above MeatCountMax, yet UpdateTimers still advances the
            // stamp, so those perks are not carried over.
            if (RpgData.MeatCount < RpgData.MeatCountMax)
            {
                RpgData.AddMeat (numberOfPerks);
                if(OnPerkAdded != null)
                    OnPerkAdded ();
            }
            break;
        case PerkType.COINS:
            RpgData.AddCoins (numberOfPerks);
            if(OnPerkAdded != null)
                OnPerkAdded ();
            break;
        case PerkType.XP:
            RpgPlayerController.Instance.RPGSYS.IncXp (numberOfPerks);
            if(OnPerkAdded != null)
                OnPerkAdded ();
            break;

        case PerkType.ENERGY:
                RpgPlayerController.Instance.RPGSYS.ManaPts += numberOfPerks;
            if(OnPerkAdded != null)
                OnPerkAdded ();
            break;
        case PerkType.HEALTH:
                RpgPlayerController.Instance.RPGSYS.HealthPts += numberOfPerks;
            if(OnPerkAdded != null)
                OnPerkAdded ();
            break;
        case PerkType.ATTACK:
                RpgPlayerController.Instance.RPGSYS.AttackPts += numberOfPerks;
            if(OnPerkAdded != null)
                OnPerkAdded ();
            break;
        default:
            break;
        }
    }
}
