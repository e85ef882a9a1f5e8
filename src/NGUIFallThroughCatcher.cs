/*
 * Turns NGUI presses into player jumps. On a press, if the game is INGAME, started, and an object
 * named "player" exists, the press sends Jump to the player; releases do nothing.
 */
using UnityEngine;

public class NGUIFallThroughCatcher : MonoBehaviour
{
	private GameManager gameManager;

	void Awake() {
		gameManager = GameObject.Find ("GameManager").GetComponent<GameManager> ();
	}

	void OnEnable () { }
	void OnDisable () { }

	void OnPress(bool pressed) {
		Debug.Log ("aaaa");
		if (gameManager.gameStatus != GameManager.STATUS.INGAME || GameObject.Find ("player") == null || !gameManager.startFlag) {
			return;
		}
		if (!pressed) {
			
		}
		else {
			GameObject.Find ("player").SendMessage ("Jump");
		}
	}

	void OnClick () { Debug.Log ("bbb"); }
}
