using System;

/// <summary>
/// One cub's stats and timer timestamps (ms, TimelineUtils.CurrentTimeMilis). A class, so the
/// instance held by CubDatabase is the one every reader changes.
/// </summary>
[Serializable]
public class CubData
{
    public int id;
    public string cubName;

    public float hungerLevel;
    public float joyLevel;
    public float health;
    public float progress;

    public long hungerTime;
    public long joyTime;
    public long healTime;
    public long lastTime;

    public CubData ShallowCopy()
    {
        return (CubData)MemberwiseClone();
    }
}
