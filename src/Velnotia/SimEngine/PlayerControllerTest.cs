using UnityEngine;

namespace Velnotia.SimEngine
{
    /// <summary>
    /// Marks the player that the older AnimalAi creatures wander around, chase and bite; it must sit
    /// on the player, beside its AnimalBehaviorTest.
    /// </summary>
    public class PlayerControllerTest : MonoBehaviour
    {
        public static AnimalBehaviorTest playerObject;

        void Awake()
        {
            playerObject = GetComponent<AnimalBehaviorTest>();
        }
    }
}
