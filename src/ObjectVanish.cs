/*
 * Destroys any object tagged movementObj, completeObj or pillar that enters this trigger; other
 * tags pass through.
 */
using UnityEngine;

// =====================================================
//! 画面外に出たオブジェクトを削除するクラス
// =====================================================
public class ObjectVanish : MonoBehaviour {

	void OnTriggerEnter2D(Collider2D other) {

		if (other.gameObject.tag == "movementObj" || other.gameObject.tag == "completeObj" || other.gameObject.tag == "pillar") {
			Destroy (other.gameObject);
		}
	}
}
