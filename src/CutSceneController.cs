using System;
using System.Collections;
using System.Collections.Generic;
using I2.Loc;
using UnityEngine;

/// <summary>
/// Shows cut-scene dialogs on the cut-scene panel, one phrase at a time for its audio length
/// (PhraseData in data, 1 s when the key has none). Dialogs asked for while one runs wait their
/// turn; OnDialogEnded fires after each.
/// </summary>
public class CutSceneController : MonoBehaviour
{
    public static CutSceneController I;
    public static Action OnDialogEnded;

    public GameObject panel;
    public Localize phraseText;
    public CutsceneData data;
    public AudioSource audioSource;

    private readonly Queue<CutSceneDialog> _queue = new Queue<CutSceneDialog>();
    private bool _showing;

    void Awake()
    {
        I = this;
    }

    public void ShowDialog(CutSceneDialog dialog)
    {
        if (dialog == null)
        {
            Debug.LogWarning("Cut scene dialog not found");
            return;
        }

        _queue.Enqueue(dialog);
        if (!_showing)
        {
            StartCoroutine(ShowQueued());
        }
    }

    IEnumerator ShowQueued()
    {
        _showing = true;
        while (_queue.Count > 0)
        {
            var dialog = _queue.Dequeue();
            panel.SetActive(true);
            foreach (var key in dialog.phraseKeys)
            {
                phraseText.SetTerm(key);
                float length = 1f;
                var phrase = data == null ? null : Array.Find(data.data, p => p.phraseKey == key);
                if (phrase != null)
                {
                    length = phrase.audioLength;
                    if (audioSource != null && phrase.audioEn != null)
                    {
                        audioSource.clip = phrase.audioEn;
                        audioSource.Play();
                    }
                }
                yield return new WaitForSeconds(length);
            }
            panel.SetActive(false);

            if (OnDialogEnded != null)
            {
                OnDialogEnded();
            }
        }
        _showing = false;
    }
}
