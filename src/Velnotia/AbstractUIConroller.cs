/*
 * Base for UI panels that show or hide a Root object, playing a click sound on Open and Close.
 */
using UnityEngine;

namespace Velnotia
{
	public abstract class AbstractUIConroller : MonoBehaviour {

		public GameObject Root;

		public virtual void Open(){
			AudioManager.GetInstance ().playSoundByKey ("click");
			Root.SetActive (true);
		}

		public virtual void Close(){
			AudioManager.GetInstance ().playSoundByKey ("click");
			Root.SetActive (false);
		}

		/// <summary>
		/// Toggles Root without the click sound.
		/// </summary>
		public void SetInfoWindow(bool state){
			Root.SetActive (state);
		}

	}
}
