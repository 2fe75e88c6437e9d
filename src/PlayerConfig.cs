/*
 * Exposes player tuning values as static read-only properties, all read from one shared
 * PlayerConfigDataHolder asset loaded from Resources at "Config/PlayerConfig". The static
 * constructor does the load once, before the first property is read. If the asset is missing, it
 * only logs an error and the holder stays null.
 */
using UnityEngine;

public class PlayerConfig {
    private static PlayerConfigDataHolder _data;

    static PlayerConfig() {
        // A missing resource makes Load return null, and the cast passes that null through, so the
        // check below catches it.
        _data = (PlayerConfigDataHolder)Resources.Load("Config/PlayerConfig");

        if (_data == null) {
            Debug.LogError("Can't load player config");
        }
    }

    /// <summary>
    /// Each getter reads the asset live, so changes made to the loaded asset while the game runs
    /// show up on the next read.
    /// </summary>
    public static float HealthRestoreSpeed {
        get { return _data.HealthRestoreSpeed; }
    }

    public static float EnergyRestoreSpeed {
        get { return _data.EnergyRestoreSpeed; }
    }

    public static float RunDecreaseEnergySpeed {
        get { return _data.RunDecreaseEnergySpeed; }
    }

    public static int HealthPerPoint {
        get { return _data.HealthPerPoint; }
    }

    public static int EnergyPerPoint {
        get { return _data.EnergyPerPoint; }
    }

    public static int AttackPerPoint {
        get { return _data.AttackPerPoint; }
    }

    public static int MaxEnergy {
        get { return _data.MaxEnergy; }
    }

    public static float StealthAttackAngle {
        get { return _data.StealthAttackAngle; }
    }

    public static int ManaDecreasePerHit {
        get { return _data.ManaDecreasePerHit; }
    }
}

[System.SerializableAttribute]
[CreateAssetMenu(fileName = "PlayerConfig", menuName = "Scriptables/Player config", order = 3)]
public class PlayerConfigDataHolder : ScriptableObject {
    /// <summary>
    /// These field values are only defaults for a newly created asset. The values saved in the
    /// loaded asset take precedence.
    /// </summary>
    [Header("Stats speed (per second)")]
    public float HealthRestoreSpeed = 5f;
    public float EnergyRestoreSpeed = 5f;
    public float RunDecreaseEnergySpeed = 4f;

    [Header("Stats per point")]
    [Space]
    public int HealthPerPoint = 10;
    public int EnergyPerPoint = 10;
    public int AttackPerPoint = 10;

    [Space]
    [Header("Other")]
    public int MaxEnergy = 100;
    public float StealthAttackAngle = 40;
    public int ManaDecreasePerHit = 7;
}
