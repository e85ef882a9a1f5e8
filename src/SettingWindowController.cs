/*
 * Lets the player choose between two characters. The choice is saved in PlayerPrefs "player" (0 or
 * 1), and the chosen icon is enlarged to 1.1 while the other shrinks to 0.9.
 */
using UnityEngine;

public class SettingWindowController : MonoBehaviour {

	public GameObject ninjaPref;
	public GameObject kunoichiPref;

	void Awake() {
		// GetInt returns 0 for a missing key, so the first icon is highlighted until another
		// choice is saved; any value other than 0 or 1 leaves both scales unchanged.
		switch (PlayerPrefs.GetInt("player")) {
		case 0:
			ninjaPref.transform.localScale = new Vector2 (1.1f, 1.1f);
			kunoichiPref.transform.localScale = new Vector2 (0.9f, 0.9f);
			break;
		case 1:
			kunoichiPref.transform.localScale = new Vector2 (1.1f, 1.1f);
			ninjaPref.transform.localScale = new Vector2 (0.9f, 0.9f);
			break;
		}
	}

	public void SelectNinja() {
		PlayerPrefs.SetInt("player", 0);
		ninjaPref.transform.localScale = new Vector2 (1.1f, 1.1f);
		kunoichiPref.transform.localScale = new Vector2 (0.9f, 0.9f);
	}

	public void SelectKunoichi() {
		PlayerPrefs.SetInt("player", 1);
		kunoichiPref.transform.localScale = new Vector2 (1.1f, 1.1f);
		ninjaPref.transform.localScale = new Vector2 (0.9f, 0.9f);
	}

	public void CloseSettingWindow() {
		// The window is hidden rather than destroyed, and the title buttons are enabled again.
		// Unlike the other close handlers, this one plays no SE.
		gameObject.SetActive (false);
		GameObject.Find ("title").GetComponent<Title> ().EnableButton ();
	}
}
