/*
 * Scrolls an object left by speed world units every frame unless GameManager.stop is set.
 */
using UnityEngine;

public class GroundPiece : MonoBehaviour {

	private GameManager gameManager;

	//速度
	public float speed;

	void Awake() {
		gameManager = GameObject.Find ("GameManager").GetComponent<GameManager> ();
	}

	public void SetSpeed( float value )
	{
		speed = value;
	}

	void Update(){
		if (!gameManager.stop) {
			// The step is not scaled by deltaTime, so the distance moved follows the frame rate.
			transform.position = new Vector2 (transform.position.x - speed, transform.position.y);
		}
	}
}
