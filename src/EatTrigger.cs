using UnityEngine;

/// <summary>
/// On a creature's eatController child, which MobAi turns on at death. While the player stands in
/// this trigger the body is the player's grab target and the grab and eat buttons show; holding the
/// eat button to the end eats the body.
/// </summary>
public class EatTrigger : MonoBehaviour
{
    private MobAi _body;
    private EatButtonController _eatButton;

    void OnTriggerEnter(Collider other)
    {
        if (!RpgUtils.IsPlayer(other.gameObject) || RpgPlayerController.Instance.IsGrabbing)
            return;

        _body = GetComponentInParent<MobAi>();
        RpgPlayerController.Instance.GrabTheVictimGO = _body;
        CanvasController.Instance.SetGrabButton(true);
        CanvasController.Instance.SetEatButton(true);
        _eatButton = FindObjectOfType<EatButtonController>();
        if (_eatButton != null)
            _eatButton.OnEatCompleted += EatBody;
    }

    void OnTriggerExit(Collider other)
    {
        // A carried body stays the target; dropping it shows the buttons again.
        if (RpgUtils.IsPlayer(other.gameObject) && !RpgPlayerController.Instance.IsGrabbing)
            HideButtons();
    }

    private void EatBody()
    {
        if (RpgPlayerController.Instance.GrabTheVictimGO != _body)
            return;

        RpgPlayerController.Instance.EatEnemy();
        _body.SetEaten();
        HideButtons();
        gameObject.SetActive(false);
    }

    private void HideButtons()
    {
        CanvasController.Instance.SetGrabButton(false);
        CanvasController.Instance.SetEatButton(false);
        if (_eatButton != null)
            _eatButton.OnEatCompleted -= EatBody;
    }
}
