using UnityEngine;
using UnityEngine.UI;

namespace Velnotia
{
    /// <summary>
    /// The game location's "hunt with family" toggle: shows the saved choice, and a change saves it and
    /// spawns the mate and cubs again (or takes them away) at once.
    /// </summary>
    [RequireComponent(typeof(Toggle))]
    public class HuntWithFamilyToggle : MonoBehaviour
    {
        void Start ()
        {
            GetComponent<Toggle> ().SetIsOnWithoutNotify (RpgData.IsHuntingWithFamily);
        }

        /// <summary>
        /// The toggle's OnValueChanged handler.
        /// </summary>
        public void SetHuntingWithFamily (bool state)
        {
            RpgData.IsHuntingWithFamily = state;
            GameFamilySpawner.Instance.RespawnCheetahsInGame ();
            RpgPlayerController.Instance.FindPets ();
        }
    }
}
