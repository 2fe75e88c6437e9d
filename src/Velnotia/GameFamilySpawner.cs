/*
 * Spawns the mate and cubs from RpgData flags and tracks them so they can be destroyed and
 * respawned. Awake makes the first spawner the shared Instance. Start builds the family at the
 * configured points and then asks the player to find pets. Respawning destroys the tracked objects
 * and rebuilds, either at the configured points or around a given position. With family hunting
 * on, cubs are created and the mate goes to the found or not-found point. With it off, a mate is
 * created at the not-found point only when no mate has been found.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Velnotia
{
    public class GameFamilySpawner : MonoBehaviour
    {
        public static GameFamilySpawner Instance;

        public System.Action OnMateCreated;

        [Header("Mate configuration")]
        public Transform SpawnCubsPoint;
        public Transform SpawnMateFoundPoint;
        public Transform SpawnMateNotFoundPoint;

        public GameObject MatePrefab;
        public GameObject CubPrefab;

        GameObject mate;

        readonly List<GameObject> _createdObjects = new List<GameObject>();

        void Awake ()
        {
            // A duplicate removes only this component, not its GameObject, and leaves the existing
            // Instance in place.
            if (Instance != null && Instance != this)
            {
                Destroy (this);
                Debug.LogFormat ("[{0}] deleted the copy of instance", name);
                return;
            }

            Instance = this;

            CubUtils.ShiftPosition = 0;
        }

        private void Start ()
        {
            InitFamilyState ();
            // The player's Start may have looked for pets before these were spawned.
            if (RpgPlayerController.Instance != null)
                RpgPlayerController.Instance.FindPets ();
        }

        public void RespawnCheetahsInGame()
        {
            DeleteMate ();
            DeleteCreatedCheetahs();
            InitFamilyState();
        }

        public void RespawnCheetahsInGame(Vector3 pos)
        {
            DeleteMate ();
            DeleteCreatedCheetahs();
            CreateFamilyInPos (pos);
        }

        /// <summary>
        /// Unlike InitFamilyState, a found mate is placed at pos rather than at
        /// SpawnMateFoundPoint. An unfound mate still goes to SpawnMateNotFoundPoint.
        /// </summary>
        public void CreateFamilyInPos(Vector3 pos)
        {
            if (RpgData.IsHuntingWithFamily)
            {
                if (RpgData.FindMate)
                {
                    CreateMate (pos);
                }
                else
                {
                    CreateUnfounedMate ();
                }
                CreateCubs (pos);
            }
            else
            {
                if (!RpgData.FindMate)
                {
                    CreateUnfounedMate ();
                }
            }
        }

        void InitFamilyState ()
        {
            if (RpgData.IsHuntingWithFamily)
            {
                if (RpgData.FindMate)
                {
                    CreateAlreadyFoundMate ();
                }
                else
                {
                    CreateUnfounedMate ();
                }
                CreateCubsInGameScene ();
            }
            else
            {
                if (!RpgData.FindMate)
                {
                    CreateUnfounedMate ();
                }
            }
        }

        void DeleteCreatedCheetahs()
        {
            _createdObjects.ForEach((chee) => { Destroy (chee); });
            // Destroy is deferred to the end of the frame, so the objects just destroyed still
            // compare non-null and are all dropped here. Entries destroyed in earlier frames
            // compare equal to null and stay in the list.
            _createdObjects.RemoveAll ((o) => { return o != null; });
        }

        void CreateCubs(Vector3 pos)
        {
            for (int i = 0; i < CubDatabase.cubIds.Count; i++)
            {
                // Cubs are laid out diagonally: cub i is offset by i + 0.5 on both x and z, so the
                // third cub (i = 2) sits 2.5 units from pos on each axis.
                Vector3 position = new Vector3 (pos.x + i + 0.5f, pos.y, pos.z + i + 0.5f);
                GameObject cub = Instantiate (CubPrefab, position, Quaternion.Euler (Vector3.zero));
                var cubData = CubDatabase.cubData [CubDatabase.cubIds [i]];

                var idHolder = cub.GetComponent<CubIdHolder> ();
                idHolder.Id = CubDatabase.cubIds [i].ToString ();

                // Each cub's uniform scale follows its stored progress, and its child TextMesh
                // shows the cub's name.
                float cubScale = CubUtils.GetCubScaleByProgress (cubData.progress);
                cub.transform.localScale = new Vector3 (cubScale, cubScale, cubScale);
                cub.GetComponentInChildren<TextMesh> ().text = cubData.cubName;

                _createdObjects.Add (cub);
            }
        }

        void CreateCubsInGameScene()
        {
            CreateCubs (SpawnCubsPoint.position);
        }

        void CreateAlreadyFoundMate()
        {
            CreateMate (SpawnMateFoundPoint.position);

        }

        void CreateUnfounedMate()
        {
            CreateMate (SpawnMateNotFoundPoint.position);
        }

        void CreateMate(Vector3 pos)
        {
            // The check is on SpawnMateFoundPoint even when pos comes from another point, so
            // without it no mate spawns on any path.
            if (SpawnMateFoundPoint != null)
            {
                mate = Instantiate (MatePrefab, pos, Quaternion.Euler (Vector3.zero));
                _createdObjects.Add (mate);

                if(OnMateCreated != null)
                    OnMateCreated ();
            }
        }

        /// <summary>
        /// The mate is also tracked in _createdObjects, so a respawn destroys it both here and in
        /// DeleteCreatedCheetahs.
        /// </summary>
        void DeleteMate()
        {
            if (mate != null)
                Destroy (mate);
        }
    }
}
