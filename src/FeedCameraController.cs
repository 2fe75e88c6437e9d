/*
 * Drives the feeding camera. Each eat event raises the happiness bar by a frame-scaled amount and
 * makes the current cub chew. The bar starts at 0.34 on first enable and at 0.3 after a disable.
 */
using UnityEngine;

public class FeedCameraController : FlyingCamera {
    #region implemented abstract members of  FlyingCamera

    public GameObject particles;

    float sessionProgress = 0.34f;
    float sessionProgressDelta = 0.5f;

    public override void OnEnableCallBack ()
    {
        CanvasController.Instance.SetProgressBarHappiness (sessionProgress);

        // The handler is added on enable and removed in OnDisable, so repeated enables do not
        // stack subscriptions.
        FeedController.Instance.OnEat += Eat;
        FeedController.Instance.InitMeatSprite ();
    }

    void Eat()
    {
        // The rate is per second: at 0.5 and 60 fps each call adds about 0.0083, and the value
        // keeps growing past 1.
        sessionProgress += sessionProgressDelta * Time.deltaTime;
        CanvasController.Instance.SetProgressBarHappiness (sessionProgress);

        CubesManager.Instance.CurrentCub.Chew ();

        if(sessionProgress >= 1.0f && sessionProgress - sessionProgressDelta * Time.deltaTime < 1.0f)
        {
            // The Eat call that fills the bar spawns one particles instance.
            Instantiate (particles);
        }
    }

    void OnDisable()
    {
        sessionProgress = 0.3f;
        FeedController.Instance.OnEat -= Eat;
    }

    #endregion
}
