/*
 * On start, makes a MobAi on the same object aggressive, then removes this component.
 */
using UnityEngine;

public class MakeMobAgressive : MonoBehaviour {

    // Use this for initialization
    void Start () {
        MobAi mobAi = GetComponent<MobAi>();

        if (mobAi)
        {
            mobAi.MakeAgressive();
        }
        Destroy(this);
    }
}
