using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// Loads the creature stats sheet from sheetUrl on Start and announces each row through
/// OnStatsUpdated. The sheet is CSV: a header row naming AnimalStats fields, then one row per
/// creature name. Only local sheets are read: a path (relative to the game's folder) or a file://
/// URL.
/// </summary>
public class GoogleSheetDataLoader : MonoBehaviour
{
    [Serializable]
    public class AnimalStats
    {
        public string name;
        public int attack;
        public int health;
        public float hitDistance;
        public float hitAngle;
        public float senseDistance;
        public int rewardXp;
        public int rewardMana;
        public int rewardHealth;
    }

    public static GoogleSheetDataLoader I;
    public static event Action<AnimalStats> OnStatsUpdated;

    public string sheetUrl;

    private readonly Dictionary<string, AnimalStats> _stats = new Dictionary<string, AnimalStats>();

    void Awake()
    {
        I = this;
    }

    void Start()
    {
        string[] lines = ReadSheet();
        if (lines == null || lines.Length == 0)
            return;

        string[] header = lines[0].Split(',');
        for (int i = 1; i < lines.Length; i++)
        {
            if (lines[i].Trim().Length == 0)
                continue;
            AnimalStats row = ParseRow(header, lines[i].Split(','));
            _stats[row.name] = row;
            if (OnStatsUpdated != null)
                OnStatsUpdated(row);
        }
    }

    /// <summary>
    /// The row of that creature name, or null.
    /// </summary>
    public AnimalStats GetStats(string name)
    {
        AnimalStats stats;
        return _stats.TryGetValue(name, out stats) ? stats : null;
    }

    private string[] ReadSheet()
    {
        string path = sheetUrl;
        if (path.StartsWith("file://"))
            path = new Uri(path).LocalPath;
        else if (path.Contains("://"))
        {
            Debug.LogWarning("[GoogleSheetDataLoader] Only local sheets are read: " + sheetUrl);
            return null;
        }

        path = Path.Combine(AppContext.BaseDirectory, path);
        if (!File.Exists(path))
        {
            Debug.LogWarning("[GoogleSheetDataLoader] No sheet at " + path);
            return null;
        }
        return File.ReadAllLines(path);
    }

    private static AnimalStats ParseRow(string[] header, string[] cells)
    {
        var row = new AnimalStats();
        for (int i = 0; i < header.Length && i < cells.Length; i++)
        {
            var field = typeof(AnimalStats).GetField(header[i].Trim());
            if (field != null)
                field.SetValue(row, Convert.ChangeType(cells[i].Trim(), field.FieldType, CultureInfo.InvariantCulture));
        }
        return row;
    }
}
