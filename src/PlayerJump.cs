/*
 * A jump entry point that forwards Jump to the "player" object only when the game is INGAME,
 * started, and a player exists.
 */
using UnityEngine;

public class PlayerJump : MonoBehaviour {

	private GameManager gameManager;

	// Use this for initialization
	void Start () {
		gameManager = GameObject.Find ("GameManager").GetComponent<GameManager> ();
	}

	public void Jump() {
		if (gameManager.gameStatus != GameManager.STATUS.INGAME || GameObject.Find ("player") == null || !gameManager.startFlag) {
			return;
		}
		GameObject.Find ("player").SendMessage ("Jump");
	}
}
