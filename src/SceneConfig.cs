using UnityEngine;

public class SceneConfig : MonoBehaviour {
    /// <summary>
    /// Last SceneConfig to wake wins; stays null until one has woken.
    /// </summary>
    public static SceneConfig I;

    public string SceneName;

    void Awake() {
        I = this;
    }
}
