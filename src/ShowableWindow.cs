/*
 * Shows and hides a window by firing the Animator triggers "IsShown" and "IsHidden", which the
 * controller must define.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class ShowableWindow : MonoBehaviour {
    private Animator _anim;

    void Awake() {
        _anim = GetComponent<Animator>();
    }

    public void ShowWindow() {
        _anim.SetTrigger("IsShown");
    }

    public void HideWindow() {
        _anim.SetTrigger("IsHidden");
    }
}
