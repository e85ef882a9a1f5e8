/*
 * Shows a pickup marker that rises above the player and then removes itself. iTween moves it up
 * over 0.5 seconds and then calls VanishGet on it by name, which destroys it.
 */
using System.Collections;
using UnityEngine;

public class GetObject : MonoBehaviour {

	public void ShowGet(GameObject player) {

		// SE再生
		SoundManager.Instance.PlaySE( SoundManager.ENUM_SE.GET, 0.7f );

		gameObject.name = "get";

		// The marker starts 0.1 above the player and the tween ends 0.2 above the player's
		// position at the time of the call.
		gameObject.transform.position = new Vector2( player.transform.position.x, player.transform.position.y + 0.1f );

		Hashtable args = new Hashtable ();
		args.Add ("y", player.transform.position.y + 0.2f);
		args.Add ("time", 0.5f);
		args.Add ("isLocal", true);
		args.Add ("oncomplete", "VanishGet");
		args.Add ("oncompletetarget", gameObject);
		args.Add ("onCompleteParams", gameObject);

		iTween.MoveTo(gameObject, args);
	}

	private void VanishGet() {

		Destroy(gameObject);
	}
}
