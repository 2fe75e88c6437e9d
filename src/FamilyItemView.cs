using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One cub in the family list: its name and four bars. Any field may be left unset, as on the
/// current cub views that derive from it.
/// </summary>
public class FamilyItemView : AbstractCubView
{
    public Text memberName;
    public ProgressBar generalProgressBar;
    public ProgressBar hungerBar;
    public ProgressBar happinessBar;
    public ProgressBar healthBar;

    public override void UpdateHungerBar(float level)
    {
        if (hungerBar != null) hungerBar.SetProgress(level);
    }

    public override void UpdateJoyBar(float level)
    {
        if (happinessBar != null) happinessBar.SetProgress(level);
    }

    public override void UpdateHealthBar(float level)
    {
        if (healthBar != null) healthBar.SetProgress(level);
    }

    public override void UpdateGeneralBar(float level)
    {
        if (generalProgressBar != null) generalProgressBar.SetProgress(level);
    }

    public override void UpdateOtherStats(CubData data)
    {
        if (memberName != null) memberName.text = data.cubName;
    }

    /// <summary>
    /// Button handler: makes this cub the current one and opens its stats window.
    /// </summary>
    public void Choose()
    {
        CubSystem.CurrentCubId = GetCubId();
        CanvasController.Instance.ShowCubStatsWindow();
    }

    /// <summary>
    /// Button handler: releases this view's cub (the current cub on a current cub view).
    /// </summary>
    public void Release()
    {
        CubSystem.ReleaseCub(GetCubId());
    }

    /// <summary>
    /// Button handler: heals this view's cub.
    /// </summary>
    public void Heal()
    {
        CubSystem.HealCub(GetCubId());
    }
}
