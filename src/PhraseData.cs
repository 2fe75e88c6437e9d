/*
 * Serializable record linking a phrase key to two audio clips and a length, which defaults to 1.
 */
using System;
using UnityEngine;

[Serializable]
public class PhraseData
{
    public string phraseKey;
    public AudioClip audioEn;
    public AudioClip audioRu;
    public float audioLength = 1f;
}
