/*
 * Maps growth progress to a linear scale, from 0.3387 at progress 0 to about 0.5771 at progress 1.
 */
using UnityEngine;

public class CubUtils
{
    public static int ShiftPosition = 0;
    public static float GetCubScaleByProgress(float progress)
    {
        return 0.3387014f + 0.23844501f * progress;
    }
}
