/*
 * Overrides the water enter hook with an empty body and keeps the inherited exit hook.
 */
using UnityEngine;

namespace Velnotia {
    public class LandAnimalWaterSystem : AbstractWaterSystem {

        public override void OnEnterAction() {

        }
    }
    
}
