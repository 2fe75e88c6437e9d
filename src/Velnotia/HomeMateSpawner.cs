/*
 * When RpgData reports a found mate, spawns one at SpawnMateFoundPoint, raises OnMateCreated, and
 * then has the player find pets.
 */
using UnityEngine;

namespace Velnotia
{
    public class HomeMateSpawner : MonoBehaviour
    {

        public System.Action OnMateCreated;

        public Transform SpawnMateFoundPoint;

        public GameObject MatePrefab;
        
        private void Start ()
        {
            if (RpgData.FindMate)
            {
                CreateAlreadyFoundMate ();
                // The player's Start may have looked for pets before the mate was spawned.
                if (RpgPlayerController.Instance != null)
                    RpgPlayerController.Instance.FindPets ();
            }
        }

        void CreateAlreadyFoundMate()
        {
            // Without a spawn point nothing is instantiated and OnMateCreated is not raised,
            // though Start still calls FindPets.
            if (SpawnMateFoundPoint == null) {
                return;
            }

            Instantiate (MatePrefab, SpawnMateFoundPoint.position, Quaternion.Euler (Vector3.zero));
            if (OnMateCreated != null)
                OnMateCreated ();

        }
    }
}
