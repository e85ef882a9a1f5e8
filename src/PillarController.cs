/*
 * Moves a pillar left by speed every frame. Unlike GroundPiece, it also freezes once the status is
 * GAMEOVER.
 */
using UnityEngine;

public class PillarController : MonoBehaviour {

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
		if (gameManager.gameStatus != GameManager.STATUS.GAMEOVER && !gameManager.stop) {
			transform.position = new Vector2 (transform.position.x - speed, transform.position.y);
		}
	}
}
