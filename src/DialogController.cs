/*
 * Plays dialogs from the Resources asset Data/DialogData one phrase at a time. ShowDialog finds a
 * dialog by id, stores it with its view, resets the index and raises OnDialogStarted. It then
 * shows the first phrase. Each NextPhrase call shows the next phrase until the list is used up,
 * then raises OnDialogEnded and clears DialogActive. The serializable classes hold the asset's
 * entities, dialogs and phrases.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Canvas))]
public class DialogController : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it is null until a controller has woken; the last one to wake replaces any
    /// earlier one.
    /// </summary>
    public static DialogController Instance;

    private DialogData _dialogData;
    private int _phraseIndex;
    public bool DialogActive { get; private set; }
    public Action<string> OnDialogStarted;
    public Action<string> OnDialogEnded;

    private Dialog _currentDialog;

    private IDialogView _view;
    
    private void Awake()
    {
        Instance = this;
        _dialogData = Resources.Load<DialogData>("Data/DialogData");
        if (_dialogData == null)
        {
            Debug.LogError("Dialog data not found");
        }

        DialogActive = false;
    }

    public void NextPhrase()
    {
        // A three-phrase dialog needs ShowDialog and then three NextPhrase calls: two of them show
        // phrases two and three, and the third ends the dialog.
        if (_phraseIndex == _currentDialog.phrases.Count)
        {
            OnDialogEnded?.Invoke(_currentDialog.dialogId);
            DialogActive = false;
            return;
        }
        
        _view.SetPhrase(_currentDialog.phrases[_phraseIndex++]);
    }

    private Dialog FindDialogById(string dialogId)
    {
        foreach (var dialog in _dialogData.dialogs)
        {
            if (dialog.dialogId == dialogId)
            {
                return dialog;
            }
        }

        // The first match wins on duplicate ids; ShowDialog logs a null result and does nothing
        // else.
        return null;
    }
    public void ShowDialog(string dialogId, IDialogView view)
    {
        var dialog = FindDialogById(dialogId);

        if (dialog == null)
        {
            Debug.LogWarning("No dialog found with id: " + dialogId);
            return;
        }

        _currentDialog = dialog;
        _view = view;
        _phraseIndex = 0;
        DialogActive = true;

        OnDialogStarted?.Invoke(_currentDialog.dialogId);
        
        NextPhrase();
    }
}

[Serializable]
public class DialogName
{
    public string name;
    public bool Empty()
    {
        return string.IsNullOrEmpty(name);
    }
}

[Serializable]
public class DialogEntity
{
    public Sprite icon;
    public string name;
}

[Serializable]
public class DialogPhrase
{
    public DialogEntity entity;
    public string text;

}

[Serializable]
public class Dialog
{
    public string dialogId;
    public List<DialogPhrase> phrases = new List<DialogPhrase>();
}

[Serializable]
public class DialogData : ScriptableObject
{
    public List<DialogEntity> entities = new List<DialogEntity>();
    public List<Dialog> dialogs = new List<Dialog>();

}
