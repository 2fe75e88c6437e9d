/*
 * Keeps every cub's stats in PlayerPrefs and mirrors them in the static cubData dictionary, keyed
 * by id. The static constructor reads the semicolon-terminated id list, loads each cub's fields
 * (missing keys fall back to defaults), and spawns a persistent CubDbSaver that later saves on
 * pause and quit. AddCub takes the next id from a stored counter, appends it to the list and
 * writes the new record at once, while RemoveCub rewrites the list without that id. Timestamps are
 * stored as strings because PlayerPrefs has no long type.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Velnotia;

public class CubDatabase
{
    /// <summary>
    /// In-memory record of each loaded cub. CubSystem reads and mutates these entries, and Save
    /// writes back only the ones whose id is still in cubIds.
    /// </summary>
    public static Dictionary<int, CubData> cubData = new Dictionary<int, CubData>();
    public static List<int> cubIds;

    private static readonly string CubCounterKey = "velnotia_cub_counter";

    /// <summary>
    /// Order matters here because LoadCubs iterates cubIds, so GetCubIds must run first. The first
    /// touch of any static member, including the empty Init, runs this constructor.
    /// </summary>
    static CubDatabase()
    {
        cubIds = GetCubIds();
        LoadCubs();
        CreateDbSaver();
    }

    /// <summary>
    /// Holds the next id to hand out. PlayerPrefs.GetInt returns 0 when the key is absent, so the
    /// first cub gets id 0.
    /// </summary>
    public static int CubCounter
    {
        get { return PlayerPrefs.GetInt(CubCounterKey); }
        set { PlayerPrefs.SetInt(CubCounterKey, value); }
    }

    static void CreateDbSaver()
    {
        // The saver must survive scene loads so that its periodic ticks and its pause and quit
        // saves keep running for the whole session.
        GameObject go = new GameObject();
        go.AddComponent<CubDbSaver>();
        go.name = "CubDbSaver";
        GameObject.DontDestroyOnLoad(go);
    }

    static void LoadCubs()
    {
        for (int i = 0; i < cubIds.Count; i++)
        {
            int id = cubIds[i];
            CubData cub = GetCubDataInternal(id);
            // Dictionary.Add throws if an id appears twice in the stored list.
            cubData.Add(id, cub);
        }
    }

    static List<int> GetCubIds()
    {
        List<int> ids = new List<int>();

        string keysString = PlayerPrefs.GetString("velnotia_cub_ids");
        string[] keys = keysString.Split(';');

        // Every id is written with a trailing ';', so Split leaves an empty last element, which
        // the loop skips. For example, "3;7;" splits into "3", "7" and "", which yields ids 3 and
        // 7. With no stored list the string is empty, Split yields one element and nothing is
        // read.
        for (int i = 0; i < keys.Length - 1; i++)
        {
            int key = System.Convert.ToInt32(keys[i]);
            ids.Add(key);
        }

        return ids;
    }

    public static CubData AddCub(string name)
    {
        int id = CubCounter;
        // The counter is incremented before anything else, so ids are never reused, even after a
        // cub is released.
        CubCounter++;

        AddCubId(id);

        // A fresh id has no stored keys, so this yields default stats with every timer set to now.
        CubData data = GetCubDataInternal(id);
        data.cubName = name;
        cubData.Add(id, data);
        SaveCub(data);

        return data;
    }

    public static void RemoveCub(int cubId)
    {
        cubIds.Remove(cubId);

        SaveIds();
    }

    static void AddCubId(int id)
    {
        cubIds.Add(id);

        // Appends to the stored string instead of rebuilding it, keeping the same "id;" format
        // that SaveIds writes.
        string currentIds = PlayerPrefs.GetString("velnotia_cub_ids");
        currentIds += id.ToString() + ";";

        PlayerPrefs.SetString("velnotia_cub_ids", currentIds);
    }

    static void SaveIds()
    {
        string currentIds = string.Empty;
        for (int i = 0; i < cubIds.Count; i++)
        {
            currentIds += cubIds[i].ToString() + ";";
        }

        PlayerPrefs.SetString("velnotia_cub_ids", currentIds);
    }

    static CubData GetCubDataInternal(int cubId)
    {
        CubData data = new CubData();

        data.id = cubId;

        string time = TimelineUtils.CurrentTimeMilis().ToString();
        string cubIdStr = cubId.ToString();

        string nameKey = "velnotia_name" + cubIdStr;
        data.cubName = PlayerPrefs.GetString(nameKey);

        string hungerKey = "velnotia_hunger" + cubIdStr;
        // Defaults for an unseen cub are hunger 0.5, joy 0.5, health 1.0 and progress 0.
        float hungerValue = PlayerPrefs.GetFloat(hungerKey, 0.5f);
        data.hungerLevel = hungerValue;

        string hungerTimeKey = "velnotia_hunger_timer" + cubIdStr;
        // Timers default to the current time as a string. Convert.ToInt64 throws if a stored value
        // is not numeric.
        string hungerTime = PlayerPrefs.GetString(hungerTimeKey, time);
        data.hungerTime = Convert.ToInt64(hungerTime);

        string joyKey = "velnotia_joy" + cubIdStr;
        float joyValue = PlayerPrefs.GetFloat(joyKey, 0.5f);
        data.joyLevel = joyValue;

        string joyTimeKey = "velnotia_joy_timer" + cubIdStr;
        string joyTime = PlayerPrefs.GetString(joyTimeKey, time);
        data.joyTime = Convert.ToInt64(joyTime);

        string healthKey = "velnotia_health" + cubIdStr;
        float healthValue = PlayerPrefs.GetFloat(healthKey, 1.0f);
        data.health = healthValue;

        string healthTimeKey = "velnotia_health_timer" + cubIdStr;
        string healthTime = PlayerPrefs.GetString(healthTimeKey, time);
        data.healTime = Convert.ToInt64(healthTime);

        string progressKey = "velnotia_progress" + cubIdStr;
        float progressValue = PlayerPrefs.GetFloat(progressKey, 0.0f);
        data.progress = progressValue;

        string lastTimeKey = "velnotia_progress_timer" + cubIdStr;
        string lastTimeValue = PlayerPrefs.GetString(lastTimeKey, time);
        data.lastTime = Convert.ToInt64(lastTimeValue);

        return data;
    }

    public static void SaveCub(int cubId)
    {
        CubData data = cubData[cubId];
        SaveCub(data);
    }

    public static void SaveCub(CubData data)
    {
        string cubIdStr = data.id.ToString();

        string nameKey = "velnotia_name" + cubIdStr;
        PlayerPrefs.SetString(nameKey, data.cubName);

        string hungerKey = "velnotia_hunger" + cubIdStr;
        // Levels are clamped to 0..1 on write, but progress is written as it is.
        PlayerPrefs.SetFloat(hungerKey, Mathf.Clamp01(data.hungerLevel));

        string hungerTimeKey = "velnotia_hunger_timer" + cubIdStr;
        PlayerPrefs.SetString(hungerTimeKey, data.hungerTime.ToString());

        string joyKey = "velnotia_joy" + cubIdStr;
        PlayerPrefs.SetFloat(joyKey, Mathf.Clamp01(data.joyLevel));

        string joyTimeKey = "velnotia_joy_timer" + cubIdStr;
        PlayerPrefs.SetString(joyTimeKey, data.joyTime.ToString());

        string healthKey = "velnotia_health" + cubIdStr;
        PlayerPrefs.SetFloat(healthKey, Mathf.Clamp01(data.health));

        string healthTimeKey = "velnotia_health_timer" + cubIdStr;
        PlayerPrefs.SetString(healthTimeKey, data.healTime.ToString());

        string progressKey = "velnotia_progress" + cubIdStr;
        PlayerPrefs.SetFloat(progressKey, data.progress);

        string lastTimeKey = "velnotia_progress_timer" + cubIdStr;
        PlayerPrefs.SetString(lastTimeKey, data.lastTime.ToString());
    }

    /// <summary>
    /// Iterates cubIds rather than the dictionary, so an entry whose id has been removed from the
    /// list is not written.
    /// </summary>
    public static void Save()
    {
        for (int i = 0; i < cubIds.Count; i++)
        {
            int id = cubIds[i];
            SaveCub(id);
        }
    }

    public static void Init()
    {
    }
}
