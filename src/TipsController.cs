/*
 * Shows one tip per Start and rotates through Tips across sessions. The index is kept in
 * PlayerPrefs; the tip at that index gets its object activated and its localized text set, then
 * the index advances.
 */
using I2.Loc;
using System;
using UnityEngine;

public class TipsController : MonoBehaviour
{
    [Serializable]
    public class Tip
    {
        public string TipTextKey;
        public GameObject TipObject;
    }

    public Tip[] Tips;
    public Localize TipText;

    private static int CurrentTipIndex { get { return PlayerPrefs.GetInt("tipCtrl_curTipIndex", 0); } set { PlayerPrefs.SetInt("tipCtrl_curTipIndex", value);} }

	// Use this for initialization
	void Start ()
    {
        // An empty Tips array, or a stored index past the end after Tips shrinks, throws here.
        var tip = Tips[CurrentTipIndex];
        tip.TipObject.SetActive(true);
        TipText.SetTerm(tip.TipTextKey, null);
        
        CurrentTipIndex++;
        // With 3 tips, index 2 advances to 3 and wraps to 0.
        if (CurrentTipIndex == Tips.Length)
        {
            CurrentTipIndex = 0;
        }
    }
}
