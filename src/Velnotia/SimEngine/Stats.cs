using UnityEngine;

namespace Velnotia.SimEngine
{
    /// <summary>
    /// The designer's numbers for a creature or the player: distances in units, angles in degrees,
    /// speeds in units per second. `name` is the designer's kind name (copied to clones, unlike the
    /// object's "X(Clone)" name): remote tuning (StatUpdater) and the snow bosses match by it.
    /// </summary>
    public class Stats : MonoBehaviour
    {
        public new string name;
        public int attack;
        [Range(0, 100)]
        public int critPercents;
        public int maxHealth;
        public float hitDistance;
        public float hitAngle;
        public float senseDistance;
        public float walkSpeed;
        public float runSpeed;

        [Header("Rewards")]
        public int rewardXp;
        public int rewardMana;
        public int rewardHealth;
    }
}
