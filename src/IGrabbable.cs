using UnityEngine;

/// <summary>
/// A body the player can carry in its mouth (RpgPlayerController.GrabTheVictimGO).
/// </summary>
public abstract class IGrabbable : MonoBehaviour
{
    /// <summary>
    /// Local pose the body takes under the mouth while carried.
    /// </summary>
    public Transform GrabPossition;

    public bool IsCanGrabInMouth { get; set; }

    /// <summary>
    /// Where a dropped body goes back to.
    /// </summary>
    protected Transform _parent;

    public abstract void BeenGrabbed();

    public abstract void BeenDropped();
}
