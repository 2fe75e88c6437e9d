using UnityEngine;

/// <summary>
/// Base of the home preview cameras (feed, play): enabling the camera starts its mini-game.
/// Subclasses declare their own Update and OnDisable.
/// </summary>
public abstract class FlyingCamera : MonoBehaviour
{
    protected virtual void OnEnable()
    {
        OnEnableCallBack();
    }

    public virtual void OnEnableCallBack()
    {
    }
}
