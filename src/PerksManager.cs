/*
 * Registry of PerkControllers that asks each one to update its timers after every 10 seconds of
 * accumulated frame time. Registration also wires coin and meat perks to highlight their icons on
 * the canvas.
 */
using System.Collections.Generic;
using UnityEngine;

public class PerksManager : MonoBehaviour {

    public static PerksManager Instance;
    float _timePassed;
    List<PerkController> _perkControllers = new List<PerkController> ();
    float _timerUpdateRateSecs = 10.0f;

    void Awake()
    {
        Instance = this;
    }

    void Update()
    {
        _timePassed += Time.deltaTime;
        if (_timePassed > _timerUpdateRateSecs) {
            // The modulo keeps the overshoot, so 10.02 becomes 0.02 and the next tick stays on
            // schedule.
            _timePassed %= _timerUpdateRateSecs;
            UpdatePerksTimers ();
        }
    }

    public void AddPerk(PerkController perkController)
    {
        if (perkController != null)
        {
            _perkControllers.Add (perkController);
            if (perkController.Type == PerkController.PerkType.COINS) {
                perkController.OnPerkAdded += CanvasController.Instance.HiglightCoinsIcon;
            }
            if (perkController.Type == PerkController.PerkType.MEAT) {
                perkController.OnPerkAdded += CanvasController.Instance.HiglightMeatIcon;
            }
        }
    }

    void UpdatePerksTimers()
    {
        foreach (var item in _perkControllers) {
            item.UpdateTimers ();
        }
    }
}
