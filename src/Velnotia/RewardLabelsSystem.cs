/*
 * Spawns floating TextMeshPro stat labels over a game object. Show scales each reward by
 * RpgData.MultyplierCoinsAndExperience and spawns red health, blue energy and green xp labels. The
 * labels stack through the shared _count, which GetOffset turns into height. SpawnLabel places one
 * label at a fixed height instead.
 */
using TMPro;
using UnityEngine;

namespace Velnotia {
    public static class RewardLabelsSystem {
        private const string ENERGY = " energy";
        private const string HELTH = " health";
        private const string EXPERIENCE = " xp";

        private static readonly Color HealthLabelColor = new Color(1f, 0, 0);
        private static readonly Color EnergyLabelColor = new Color(0, 0, 1);
        private static readonly Color XPLabelColor = new Color(0, 1f, 0);

        /// <summary>
        /// Position of the next label in Show's stack. Show resets it and _SpawnLabel advances it;
        /// in SpawnLabel the y override makes its value irrelevant.
        /// </summary>
        private static int _count = 0;

        public static void Show (GameObject target, int statsRewardEnergy, int statsRewardHealth, int statsRewardXp) {
            _count = 0;
            // Multiplication binds before concatenation, so a health reward of 5 with a multiplier
            // of 2 reads "+10 health".
            string health = "+" + statsRewardHealth * RpgData.MultyplierCoinsAndExperience + HELTH;
            string energy = "+" + statsRewardEnergy * RpgData.MultyplierCoinsAndExperience + ENERGY;
            string xp = "+" + statsRewardXp * RpgData.MultyplierCoinsAndExperience + EXPERIENCE;

            _SpawnLabel(target, HealthLabelColor, health);
            _SpawnLabel(target, EnergyLabelColor, energy);
            _SpawnLabel(target, XPLabelColor, xp);
        }

        private static void _SpawnLabel (GameObject o, Color c, string text) {
            GameObject go = RpgUtils.SpawnTMProLabelOverObject(o, PrefabManager.StatsLabel);
            TextMeshPro tp = go.GetComponent<TextMeshPro>();
            tp.color = c;
            tp.text = text;
            go.transform.position = o.transform.position + GetOffset();

            _count++;
        }

        public static void SpawnLabel (GameObject o, Color c, string text) {
            GameObject go = RpgUtils.SpawnTMProLabelOverObject(o, PrefabManager.StatsLabel);
            TextMeshPro tp = go.GetComponent<TextMeshPro>();
            tp.color = c;
            tp.text = text;
            Vector3 pos = GetOffset();
            // Replaces the stacked height, so a single label sits at 1.1 above the target whatever
            // _count holds.
            pos.y = 1.1f;
            go.transform.position = o.transform.position + pos;
        }

        private static Vector3 GetOffset () {
            // Label n sits at y = 1.1 + 0.35·n above the target with a random x in [-0.5, 0.5], so
            // Show's three labels land at 1.1, 1.45 and 1.8.
            Vector3 offset = new Vector3(GetRandomVal(), _count * 0.35f, 0);
            offset.y += 1.1f;
            return offset;
        }

        private static float GetRandomVal () {
            return UnityEngine.Random.Range(-0.5f, 0.5f);
        }
    }
}
