/*
 * Runs the name-entry tutorial panel. Accepting a non-empty name stores it, closes the panel and
 * ends the tutorial block. An empty name instead shows a notice for 1.5 seconds.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Velnotia
{
	public class NameTutorialController : AbstractUIConroller {

		public Text name;
		public GameObject notificator;

		public bool IsBoy {
			get;
			set;
		}

		public void OnOkBtnAction () {
			if (!string.IsNullOrEmpty (name.text)) {
				RpgData.PlayerName = name.text;
				Close ();
				TutorialController.I.EndTutorialBlock ();
			} else {
				// Repeated presses each start their own timer, so the notice hides 1.5 seconds
				// after the earliest one.
				StartCoroutine (InputName (1.5f));
			}
		}

		IEnumerator InputName(float time){
			notificator.SetActive (true);
			yield return new WaitForSeconds (time);
			notificator.SetActive (false);
		}
	}
}
