/*
 * ShowLove swaps the preview camera for the game's follow camera when a GameController exists,
 * shows or hides the particle object, and records the state in IsMakingLove.
 */
using UnityEngine;

public class MakeLoveController : MonoBehaviour 
{
    public static MakeLoveController Instance;
    public GameObject PreviewCamera;
    public ParticleSystem LoveParticleSystem;

    public bool IsMakingLove { get; set; }

    private void Awake()
    {
        Instance = this;
    }

    public void ShowLove(bool state)
    {
        PreviewCamera.SetActive(state);
        if (GameController.Instance != null)
        {
            GameController.Instance.SmoothFollowCamera.gameObject.SetActive(!state);
        }
        LoveParticleSystem.gameObject.SetActive(state);
        IsMakingLove = state;
    }
}
