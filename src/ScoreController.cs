/*
 * Closes the score window by deactivating it rather than destroying it, so it can be shown again,
 * then re-enables the title buttons.
 */
using UnityEngine;

public class ScoreController : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	public void CloaseWindow() {

		// SE再生
		SoundManager.Instance.PlaySE( SoundManager.ENUM_SE.BUTTON, 0.7f );

		gameObject.SetActive (false);
		GameObject.Find ("title").GetComponent<Title> ().EnableButton ();
	}
}
