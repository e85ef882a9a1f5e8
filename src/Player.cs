/*
 * Controls the player character: ground detection, a grounded jump plus one mid-air jump, the jump
 * animation flag, and a cap on forward x. Other scripts find it by the name "player" set in Start.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
	#region 定義

	const float PLAYER_POSITION = -0.4f;
	//接しているか
	private bool grounded;
	//地面のレイヤー
	public LayerMask groundMask;
	//発射点用のオブジェクト
	public GameObject chkObj;

	// 最低一回ジャンプしているか
	public bool firstFlag;

	public bool jumpFlag;

	#endregion

	// Use this for initialization
	void Start()
	{
		name = "player";
	}

	// Update is called once per frame
	void Update()
	{
		// A line cast from the player to chkObj against groundMask tells whether the player is
		// standing on ground.
		grounded = Physics2D.Linecast (transform.position, chkObj.transform.position, groundMask);
		// Only while firstFlag is set does landing clear jumpFlag and drive the animator's "jump"
		// bool.
		if (firstFlag) {
			if (grounded) {
				jumpFlag = false;
				GetComponent<Animator> ().SetBool ("jump", false);
			} else if (!grounded) {
				GetComponent<Animator> ().SetBool ("jump", true);
			}
		}

		// The x position is capped at -0.4, so the player can be pushed back but never ahead of
		// that point.
		if (PLAYER_POSITION < transform.position.x) {
			transform.position = new Vector2 (PLAYER_POSITION, transform.position.y);
		}
	}

	public void Jump() {

		// On the ground, a force of 130 is applied. In the air, a force of 50 is allowed once
		// until jumpFlag is cleared again by landing.
		grounded = Physics2D.Linecast (transform.position, chkObj.transform.position, groundMask);
		if (grounded) {
			//上方向に力と速度を加える
			gameObject.GetComponent<Rigidbody2D> ().AddForce (Vector2.up * 130);
		} else if (!grounded && !jumpFlag) {
			jumpFlag = true;
			gameObject.GetComponent<Rigidbody2D> ().AddForce (Vector2.up * 50);
		}
	

	}

	void OnTriggerEnter2D(Collider2D other) {
		if (other.gameObject.tag == "movementObj") {
			if (grounded) {
				Debug.Log ("aaaa");
			}
		}
	}
}
