/*
 * Loads the label prefabs asset from Resources at "Config/PrefabList" once, in the static
 * constructor, and serves the three prefabs through static properties.
 */
using UnityEngine;

[System.SerializableAttribute]
[CreateAssetMenu(fileName = "PrefabList", menuName = "Scriptables/Prefab manager list", order = 3)]
public class PrefabDataHolder : ScriptableObject {
    public GameObject StealthAttackLabel;
    public GameObject DamageLabel;
    public GameObject StatsLabel;
}

public static class PrefabManager {
    private static PrefabDataHolder _data;

    static PrefabManager() {
        // If the asset is missing, Load returns null and only an error is logged. Each property
        // then has no asset to read from.
        _data = (PrefabDataHolder)Resources.Load("Config/PrefabList");

        if (_data == null) {
            Debug.LogError("Can't load game config");
        }
    }

    public static GameObject StealthAttackLabel {
        get { return _data.StealthAttackLabel; }
    }

    public static GameObject DamageLabel {
        get { return _data.DamageLabel; }
    }

    public static GameObject StatsLabel {
        get { return _data.StatsLabel; }
    }
}
