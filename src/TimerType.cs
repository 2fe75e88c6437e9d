/// <summary>
/// Which cub stat a timer or a stat update is about; TIMER_GENERAL is the growth progress.
/// </summary>
public enum TimerType
{
    TIMER_HUNGER,
    TIMER_JOY,
    TIMER_HEALTH,
    TIMER_GENERAL
}
