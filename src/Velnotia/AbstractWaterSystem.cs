/*
 * Base class for water reactions. On Start it finds the MobAi on itself or a parent; its enter and
 * exit hooks are empty and virtual.
 */
using UnityEngine;

namespace Velnotia { 
    public class AbstractWaterSystem : MonoBehaviour {

        protected MobAi target;

        private void Start() {
            target = GetComponentInParent<MobAi>();

        }

        public virtual void OnEnterAction() {

        }

        public virtual void OnExitAction() {

        }
    }
    
}
