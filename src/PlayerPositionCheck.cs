/*
 * Moves this object left by however far the player gets past the largest x recorded so far, which
 * starts at -0.4, and sets its y to 0.
 */
using UnityEngine;

public class PlayerPositionCheck : MonoBehaviour {

	private float charactorPositionX = -0.4f;

	// Update is called once per frame
	void Update () {
		// UI表示位置を調整
		if (GameObject.Find ("player") != null) {

			if (charactorPositionX < GameObject.Find ("player").transform.position.x) {

				// Example: recorded -0.4, player at -0.3 gives -0.1, so an object at x 0.5 moves
				// to 0.4 and -0.3 becomes the new record.
				float subtructionValue = charactorPositionX - GameObject.Find ("player").transform.position.x;
				float adjustedX = subtructionValue + transform.position.x;

				transform.position = new Vector2 (adjustedX, 0);
				charactorPositionX = GameObject.Find ("player").transform.position.x;
			}
		}
	}
}
