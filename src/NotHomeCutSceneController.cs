/*
 * Shows a two-phrase cut-scene dialog when the player levels up to exactly GameConfig.MinDlcLevel.
 * It listens for level-ups from two seconds after Start until it is destroyed.
 */
using System.Collections;
using UnityEngine;

public class NotHomeCutSceneController : MonoBehaviour
{
   CutSceneDialog ReachedLvlDialog = new CutSceneDialog();

    private IEnumerator Start()
    {
        ReachedLvlDialog.phraseKeys = new string[] { "LocationInfoKey1", "LocationInfoKey2" };
        // Level-ups in the first two seconds are not seen.
        yield return new WaitForSeconds(2);
        RpgPlayerController.Instance.RPGSYS.OnLevelUp += OnLvlUp;
    }

    private void OnDestroy()
    {
        RpgPlayerController.Instance.RPGSYS.OnLevelUp -= OnLvlUp;
    }
    private void OnLvlUp(int lvl)
    {
        if (lvl == GameConfig.MinDlcLevel)
        {
            CutSceneController.I.ShowDialog(ReachedLvlDialog);
        }
    }
}
