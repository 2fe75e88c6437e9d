/*
 * When the LS death event of its MobAi fires, reports its own GameObject to
 * SnowmanBossController.I.
 */
using UnityEngine;

public class SnowEventBoss : MonoBehaviour {

    private MobAi _ai;

	private void Start()
	{
        _ai = GetComponent<MobAi>();
        _ai.LS.onDied += OnDied;
	}

    private void OnDied()
    {
        SnowmanBossController.I.RegisterMobDead(gameObject);
    }
}
