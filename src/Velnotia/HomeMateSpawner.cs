using UnityEngine;

namespace Velnotia
{
    /// <summary>
    /// Spawns the mate at the home spawn point only if it was already found, and does nothing if no
    /// point is set.
    /// </summary>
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
            }
        }

        void CreateAlreadyFoundMate()
        {
            if (SpawnMateFoundPoint == null) {
                return;
            }

            Instantiate (MatePrefab, SpawnMateFoundPoint.position, Quaternion.Euler (Vector3.zero));
            if (OnMateCreated != null)
                OnMateCreated ();

        }
    }
}
