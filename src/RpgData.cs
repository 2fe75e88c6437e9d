/*
 * Holds the player's coins, potions, meat, flags, settings and counters as static properties. Each
 * property reads and writes straight through PlayerPrefs under keys built from Prefix, so values
 * persist with no load or save step. Only coin and potion writes raise change events; every other
 * setter raises nothing. Setters that use Mathf.Max floor their count at zero. Booleans are stored
 * as 1 or 0 through GetBool and SetBool.
 */
using System;
using UnityEngine;

/// <summary>
/// The player's data that every part reads; each value is saved in PlayerPrefs when it is set.
/// </summary>
public static class RpgData
{
    /// <summary>
    /// Every key is built from this prefix, so changing it orphans all saved values.
    /// </summary>
    const string Prefix = "velnotia_rpgdata_";

    public static event Action OnBalanceChanged;
    public static event Action OnPotionsChanged;

    /// <summary>
    /// A field, not an event: RpgSystem tests and raises it.
    /// </summary>
    public static Action<BadgesController.MissionType> OnMissionStatsChanged;

    public const int MeatCountMax = 10;

    /// <summary>
    /// 1: x2 would come from a paid offer, and nothing in the game pays for one.
    /// </summary>
    public static int MultyplierCoinsAndExperience
    {
        get { return 1; }
    }

    public static int CoinsAmount
    {
        get { return PlayerPrefs.GetInt(Prefix + "coins", 0); }
        private set
        {
            // A negative result stores 0: 50 coins reduced by 80 save 0, not -30.
            PlayerPrefs.SetInt(Prefix + "coins", Mathf.Max(0, value));
            // The event fires on every write, even when the stored value did not change.
            if (OnBalanceChanged != null)
                OnBalanceChanged();
        }
    }

    public static void AddCoins(int amount)
    {
        // This reads and then writes through the property, so one call raises one event.
        CoinsAmount += amount;
    }

    /// <summary>
    /// Callers check the balance first.
    /// </summary>
    public static void ReduceCoins(int amount)
    {
        CoinsAmount -= amount;
    }

    public static int HealthPotionAmount
    {
        get { return PlayerPrefs.GetInt(Prefix + "potion_health", 0); }
        set { SetPotions("potion_health", value); }
    }

    public static int ManaPotionAmount
    {
        get { return PlayerPrefs.GetInt(Prefix + "potion_mana", 0); }
        set { SetPotions("potion_mana", value); }
    }

    /// <summary>
    /// Both potion kinds share this path, so OnPotionsChanged fires for either one and listeners
    /// must re-read both counts.
    /// </summary>
    static void SetPotions(string key, int value)
    {
        PlayerPrefs.SetInt(Prefix + key, Mathf.Max(0, value));
        if (OnPotionsChanged != null)
            OnPotionsChanged();
    }

    public static int MeatCount
    {
        get { return PlayerPrefs.GetInt(Prefix + "meat", 0); }
        // Only the floor is enforced here: feeding at 0 meat stays at 0.
        private set { PlayerPrefs.SetInt(Prefix + "meat", Mathf.Max(0, value)); }
    }

    /// <summary>
    /// Callers check MeatCountMax first; feeding adds -1.
    /// </summary>
    public static void AddMeat(int count)
    {
        MeatCount += count;
    }

    public static string CurrentWeaponName
    {
        get { return PlayerPrefs.GetString(Prefix + "weapon", ""); }
        set { PlayerPrefs.SetString(Prefix + "weapon", value); }
    }

    public static string PlayerName
    {
        get { return PlayerPrefs.GetString(Prefix + "player_name", ""); }
        set { PlayerPrefs.SetString(Prefix + "player_name", value); }
    }

    public static bool FindMate
    {
        get { return GetBool("find_mate", false); }
        set { SetBool("find_mate", value); }
    }

    public static bool IsHuntingWithFamily
    {
        get { return GetBool("hunt_family", false); }
        set { SetBool("hunt_family", value); }
    }

    public static bool IsAlreadyReached50Lvl
    {
        get { return GetBool("reached50", false); }
        set { SetBool("reached50", value); }
    }

    public static bool IsAlreadyReached100Lvl
    {
        get { return GetBool("reached100", false); }
        set { SetBool("reached100", value); }
    }

    public static bool IsFirstTimeLoadedGame
    {
        // The default is true, so a fresh install reads as a first load until something sets it
        // false.
        get { return GetBool("first_load", true); }
        set { SetBool("first_load", value); }
    }

    public static bool IsRated
    {
        get { return GetBool("rated", false); }
        set { SetBool("rated", value); }
    }

    public static bool Laguna
    {
        get { return GetBool("laguna", false); }
        set { SetBool("laguna", value); }
    }

    public static bool StatueOfMasterChee
    {
        get { return GetBool("statue", false); }
        set { SetBool("statue", value); }
    }

    public static bool Shelter
    {
        get { return GetBool("shelter", false); }
        set { SetBool("shelter", value); }
    }

    public static float MusicLevel
    {
        // Volumes default to full (1) and sensitivity defaults to 0.5 when never saved. No range
        // is enforced on any of the three.
        get { return PlayerPrefs.GetFloat(Prefix + "music", 1f); }
        set { PlayerPrefs.SetFloat(Prefix + "music", value); }
    }

    public static float SoundLevel
    {
        get { return PlayerPrefs.GetFloat(Prefix + "sound", 1f); }
        set { PlayerPrefs.SetFloat(Prefix + "sound", value); }
    }

    public static float TurnSensitivity
    {
        get { return PlayerPrefs.GetFloat(Prefix + "sensitivity", 0.5f); }
        set { PlayerPrefs.SetFloat(Prefix + "sensitivity", value); }
    }

    public static QualityController.LevelOfQuality QualityLevel
    {
        // The level is stored as the enum's int, and an unsaved value reads as MID.
        get { return (QualityController.LevelOfQuality)PlayerPrefs.GetInt(Prefix + "quality", (int)QualityController.LevelOfQuality.MID); }
        set { PlayerPrefs.SetInt(Prefix + "quality", (int)value); }
    }

    /// <summary>
    /// Unlike coins, these counters and the kill counts accept any value, negatives included.
    /// </summary>
    public static int TotalCubsRised
    {
        get { return PlayerPrefs.GetInt(Prefix + "cubs_rised", 0); }
        set { PlayerPrefs.SetInt(Prefix + "cubs_rised", value); }
    }

    public static int TotalCubsReleased
    {
        get { return PlayerPrefs.GetInt(Prefix + "cubs_released", 0); }
        set { PlayerPrefs.SetInt(Prefix + "cubs_released", value); }
    }

    public static void AddKilled(ItemName item, int count)
    {
        // There is one counter per item.name, so items that share a name share a count. A new key
        // reads as 0 before the count is added.
        string key = Prefix + "killed_" + item.name;
        PlayerPrefs.SetInt(key, PlayerPrefs.GetInt(key, 0) + count);
    }

    static bool GetBool(string key, bool def)
    {
        // Any stored value other than 1 reads as false, even where the default is true.
        return PlayerPrefs.GetInt(Prefix + key, def ? 1 : 0) == 1;
    }

    static void SetBool(string key, bool value)
    {
        PlayerPrefs.SetInt(Prefix + key, value ? 1 : 0);
    }
}
