/*
 * Drives the cub simulation from Unity's frame loop by calling CubSystem.UpdateTimers about every
 * two seconds, and writes all cubs to PlayerPrefs when the app pauses or quits.
 */
using UnityEngine;

public class CubDbSaver : MonoBehaviour
{
    float _timePassed;
    float _timerUpdateRateSecs = 2.0f;

    void Update()
    {
        _timePassed += Time.deltaTime;
        if (_timePassed > _timerUpdateRateSecs)
        {
            // The modulo keeps the leftover time, so 2.3 s becomes 0.3 s and the interval does not
            // drift.
            _timePassed %= _timerUpdateRateSecs;
            CubSystem.UpdateTimers();
        }
    }

    void OnApplicationPause(bool pauseStatus)
    {

        if (pauseStatus)
        {
            CubDatabase.Save();
        }
    }

    void OnApplicationQuit()
    {
        CubDatabase.Save();
    }
}
