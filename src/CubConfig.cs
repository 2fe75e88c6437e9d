/*
 * Holds the tuning constants for cub stats: how much each care action moves a stat, the longest
 * grace period an action can bank, and the per-second drift applied once that period runs out.
 * Each drift rate is one full unit over a fixed span; hunger's 1/480 per second goes from 0 to 1
 * in eight minutes.
 */
using UnityEngine;
using System;

public class CubConfig
{
    //feed
    public static readonly float FeedAmount = 0.333f;
    public static readonly long MaxHungerTimeMilis = (long)new TimeSpan(0, 12, 0).TotalMilliseconds;
    public static readonly float HungerSpeedPerSecond = 1.0f / (float)new TimeSpan(0, 8, 0).TotalSeconds;

    //joy
    public static readonly float JoyAmount = 0.2f;
    public static readonly long MaxJoyTimeMilis = (long)new TimeSpan(0, 10, 0).TotalMilliseconds;
    public static readonly float JoySpeedPerSecond = 1.0f / (float)new TimeSpan(0, 6, 0).TotalSeconds;

    //heal
    public static readonly float HealAmount = 0.3f;
    public static readonly long MaxHealTimeMilis = (long)new TimeSpan(0, 7, 0).TotalMilliseconds;
    public static readonly float HealthSpeedPerSecond = 1.0f / (float)new TimeSpan(0, 9, 0).TotalSeconds;

    //progress
    public static readonly float ProgressSpeedPerSecond = 1.0f / (float)new TimeSpan(5, 0, 0).TotalSeconds;
}
