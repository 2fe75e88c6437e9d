/*
 * While enabled, counts every cub announced by CubSystem.OnCubAdded into RpgData.TotalCubsRised
 * and listens for player level-ups through a handler with an empty body. The level-up subscription
 * is made only if RpgPlayerController.Instance exists at enable time. OnDisable removes both
 * handlers the same way.
 */
using UnityEngine;

public class MasterDataController : MonoBehaviour
{
    
    void OnEnable()
    {
        CubSystem.OnCubAdded += AddCub;
        if (RpgPlayerController.Instance != null)
        {
            RpgPlayerController.Instance.RPGSYS.OnLevelUp += OnPlayerLevelUp;
        }
    }
    
    void Start()
    {

    }
    
    private void OnPlayerLevelUp(int level)
    {
    }
    
    private void AddCub(CubData data)
    {
        RpgData.TotalCubsRised++;
    }
    
    void OnDisable()
    {
        CubSystem.OnCubAdded -= AddCub;
        if (RpgPlayerController.Instance != null)
        {
            RpgPlayerController.Instance.RPGSYS.OnLevelUp -= OnPlayerLevelUp;
        }
    }
}
