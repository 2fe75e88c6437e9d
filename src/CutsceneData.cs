/*
 * ScriptableObject asset holding the PhraseData entries of one cutscene.
 */
using UnityEngine;

[System.SerializableAttribute]
[CreateAssetMenu(fileName = "GameConfig", menuName = "Scriptables/Cut scene data", order = 3)]
public class CutsceneData : ScriptableObject {
    public PhraseData[] data;
}
