/*
 * Closes the how-to window by destroying it, then re-enables the buttons of the "title" object.
 */
using UnityEngine;

public class HowToController : MonoBehaviour {

	public void CloseHowToWindow() {

		// SE再生
		SoundManager.Instance.PlaySE( SoundManager.ENUM_SE.BUTTON, 0.7f );

		Destroy (gameObject);
		GameObject.Find ("title").GetComponent<Title> ().EnableButton ();
	}
}
