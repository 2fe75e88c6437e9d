using System;

/// <summary>
/// A named cut-scene dialog: its phrases are localisation keys, shown one after another by
/// CutSceneController.
/// </summary>
[Serializable]
public class CutSceneDialog
{
    public string dialogName;
    public string[] phraseKeys;
}
