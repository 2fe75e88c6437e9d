/*
 * Extends the current-cub view so each stats update also passes the cub data to three UITimer
 * widgets.
 */
using UnityEngine;
using UnityEngine.UI;

public class CurrentCubViewTimers : CurrentCubView
{
    public UITimer hungerTimer;
    public UITimer joyTimer;
    public UITimer healthTimer;

    public override void UpdateOtherStats(CubData data)
    {
        // Base handling runs first; each timer then gets the same data with its own TimerType.
        base.UpdateOtherStats(data);
        hungerTimer.SetData(data, TimerType.TIMER_HUNGER);
        joyTimer.SetData(data, TimerType.TIMER_JOY);
        healthTimer.SetData(data, TimerType.TIMER_HEALTH);
        
        
    }
}
