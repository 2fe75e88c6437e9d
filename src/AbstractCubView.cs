/*
 * Draws one cub's stats. When the view is enabled it fetches the cub's full data and draws every
 * bar once, then listens to CubSystem's stat-update event and redraws only the bar that matches
 * the timer that fired. Subclasses override only the empty per-bar hooks they need, and can
 * override GetCubId to pick which cub is shown.
 */
using UnityEngine;

public abstract class AbstractCubView : MonoBehaviour
{
    public int memberId;

    private void OnEnable()
    {
        // UpdateAll runs before the view subscribes, so the view shows current values at once
        // rather than waiting for the next timer tick.
        UpdateAll();
        CubSystem.OnCubStatUpdate += UpdateView;
    }

    private void OnDisable()
    {
        CubSystem.OnCubStatUpdate -= UpdateView;
    }

    public virtual void UpdateHungerBar(float level)
    {
    }

    public virtual void UpdateJoyBar(float level)
    {
    }

    public virtual void UpdateHealthBar(float level)
    {
    }

    public virtual void UpdateGeneralBar(float level)
    {
    }

    public virtual void UpdateOtherStats(CubData data)
    {
    }

    public virtual int GetCubId()
    {
        return memberId;
    }

    public void UpdateAll()
    {
        var data = CubSystem.GetCubeById(GetCubId());

        UpdateHungerBar(data.hungerLevel);
        UpdateJoyBar(data.joyLevel);
        UpdateHealthBar(data.health);
        UpdateGeneralBar(data.progress);
        UpdateOtherStats(data);
    }

    private void UpdateView(CubData data, TimerType type)
    {
        // Updates for other cubs are ignored. A TimerType not listed in the switch below changes
        // nothing.
        if (GetCubId() != data.id)
        {
            return;
        }

        switch (type)
        {
            case TimerType.TIMER_HUNGER:
                UpdateHungerBar(data.hungerLevel);
                break;
            case TimerType.TIMER_JOY:
                UpdateJoyBar(data.joyLevel);
                break;
            case TimerType.TIMER_HEALTH:
                UpdateHealthBar(data.health);
                break;
            case TimerType.TIMER_GENERAL:
                UpdateGeneralBar(data.progress);
                break;
        }
    }
}
