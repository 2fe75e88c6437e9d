// Stand-in for Unity's Terrain (an endless flat ground; used by MobAi, SetObjectOnTheGround and CharacterController.SimpleMove).
namespace UnityEngine
{
    // The host adds a Terrain and sets `height` (the flat ground's height above the terrain's origin); a TerrainCollider comes with it.
    [RequireComponent(typeof(TerrainCollider))]
    public class Terrain : Behaviour
    {
        public float height;

        public static Terrain activeTerrain
        {
            get
            {
                foreach (var t in Object.FindObjectsOfType<Terrain>()) if (t != null && t.enabled) return t;
                return null;
            }
        }

        // Height relative to the terrain's origin, as Unity's SampleHeight returns it.
        public float SampleHeight(Vector3 worldPosition) { return height; }
    }
}
