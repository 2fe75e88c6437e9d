/*
 * Overrides the water exit hook with an empty body and keeps the inherited enter hook.
 */
using UnityEngine;

namespace Velnotia {
    public class WaterAnimalWaterSystem : AbstractWaterSystem {

        public override void OnExitAction() {

        }
    }
    
}
