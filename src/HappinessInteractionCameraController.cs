/*
 * While any touch is held, the happiness bar fills and the current cub shows joy. With no touch,
 * it drains while above zero, until it first reaches 1.0. At 1.0 the particles turn on and
 * JoyCompleted fires once per enable. OnProgressBarCompleted then fires on every frame the bar
 * stays full, whether or not a touch is held. Disabling resets the bar to 0.3 and clears the
 * completed flag.
 */
using System;
using UnityEngine;

public class HappinessInteractionCameraController : FlyingCamera {
    #region implemented abstract members of FlyingCamera

    public GameObject particles;

    bool _isBarCompleted;
    /// <summary>
    /// One third per second: filling from the starting 0.3 takes about 2.1 seconds of continuous
    /// touch.
    /// </summary>
    float happinnessDelta = (1.0f / (3.0f)); // in one second
    float sessionProgress = 0.3f;

    public Action OnProgressBarCompleted;

    void Update()
    {
        if (Input.touchCount > 0)
        {
            UpdateProgressBar (true);
        }
        else
        {
            UpdateProgressBar (false);
        }
    }

    void UpdateProgressBar(bool state)
    {
        if (state) {
            CubesManager.Instance.CurrentCub.Joy();
            sessionProgress += happinnessDelta * Time.deltaTime;
        }
        else
        {
            if (sessionProgress > 0.0f && !_isBarCompleted) {
                CubesManager.Instance.CurrentCub.EndJoy();
                sessionProgress -= happinnessDelta * Time.deltaTime;
            }
        }

        CanvasController.Instance.SetProgressBarHappiness (sessionProgress);

        if (sessionProgress >= 1.0f)
        {
            particles.SetActive (true);
            CubesManager.Instance.CurrentCub.EndJoy ();

            if (!_isBarCompleted)
            {
                JoyController.Instance.JoyCompleted ();
            }
            _isBarCompleted = true;

            if(OnProgressBarCompleted != null)
                OnProgressBarCompleted ();
        }
    }

    void OnDisable()
    {
        particles.SetActive (false);
        _isBarCompleted = false;
        sessionProgress = 0.3f;
    }

    #endregion
}
