/*
 * Handles the end of a run and the game-over menu. When an object tagged "player" enters this
 * trigger, the BGM stops, a death SE plays and the GameOverProc coroutine runs: it removes the
 * player, marks the shared GameManager as GAMEOVER, waits one second, saves a per-mode best
 * distance, freezes the background and spawns a result window. Retry, ReturnTitle and Twitter are
 * public handlers. Retry resets the run in place, ReturnTitle reloads the GameMain scene, and
 * Twitter opens a tweet built from the distance label.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameOverObj : MonoBehaviour {

	public GameObject ahPref;

	public GameObject gameOverPref;

	public GameObject buildingPref;

	public GameObject stopWindowPref;

	public UnityEngine.UI.Text distance;

	public UnityEngine.UI.Text sec;

	public GameObject uiObj;

	public GameObject backGroundObj;

	public GameObject gameManagerObj;

	public GameObject objVanishLineObj;

	public GameObject createobjectObj;

	public GameObject windowObj;

	public GameObject buildingObj;

	public Transform windowPlace;

	private GameObject gameOverString;

	private GameManager gameManager;

	void Awake () {
		// Every method here reads or writes this GameManager, which is found by the object name
		// "GameManager".
		gameManager = GameObject.Find ("GameManager").GetComponent<GameManager> ();
	}

	void OnTriggerEnter2D(Collider2D other) {
		// Only the tagged player ends the run, and each such entry starts its own GameOverProc.
		if( other.gameObject.tag == "player" ) {
			// BGM停止
			SoundManager.Instance.StopBGM();
			// SE再生
			SoundManager.Instance.PlaySE( SoundManager.ENUM_SE.DEATH, 0.7f );
			StartCoroutine( "GameOverProc" );
		}
	}
	private IEnumerator GameOverProc() {
		// The player object is found by the name "player", which Player.Start assigns.
		Destroy( GameObject.Find( "player" ) );
		if (GameObject.Find ("gatangoton")) {
			GameObject.Find ("gatangoton").SetActive (false);
		}

		// The "ah" object is kept in gameOverString so that Retry can destroy it later.
		gameOverString = Instantiate (ahPref);
		gameOverString.name = "ah";
		gameOverString.transform.position = new Vector2 (-0.3f, 0.6f);

		// Once the status is GAMEOVER, Ground and Pillar stop counting toward new spawns, because
		// they only advance their timers while the status is INGAME, and PillarController stops
		// moving pillars.
		gameManager.gameStatus = GameManager.STATUS.GAMEOVER;
		gameManager.startFlag = false;

		// 1秒待機
		yield return new WaitForSeconds( 1.0f );

		// Stops every running iTween animation so nothing keeps moving under the result window.
		iTween.Stop ();
		string distanceText = string.Empty;

		// For example, a time of 12.4 with a magnification of 10 gives 124. A best is stored only
		// when it beats the saved value. GetInt returns 0 for a missing key, so the first positive
		// result in a mode is always saved and a distance of 0 never is.
		int nowDistance = Mathf.RoundToInt( gameManager.time * gameManager.modeMagnification );
		switch (gameManager.gameMode) {
		case GameManager.MODE.EASY:
			if (PlayerPrefs.GetInt ("distance_easy") < nowDistance) {
				PlayerPrefs.SetInt ("distance_easy", nowDistance);
			}
			break;
		case GameManager.MODE.NORMAL:
			if (PlayerPrefs.GetInt ("distance_normal") < nowDistance) {
				PlayerPrefs.SetInt ("distance_normal", nowDistance);
			}
			break;
		case GameManager.MODE.HARD:
			if (PlayerPrefs.GetInt ("distance_hard") < nowDistance) {
				PlayerPrefs.SetInt ("distance_hard", nowDistance);
			}
			break;
		case GameManager.MODE.SPECIAL:
			if (PlayerPrefs.GetInt ("distance_special") < nowDistance) {
				PlayerPrefs.SetInt ("distance_special", nowDistance);
			}
			break;
		}

		// The shown text formats the same product with no decimals, so it comes from the unrounded
		// value rather than from nowDistance.
		distanceText = (gameManager.time * gameManager.modeMagnification).ToString ("f0");

		gameManager.game.SetActive (false);

		// 背景の進行を止める。
		GameObject.Find ("frontBack_station").GetComponent<GroundPiece> ().SetSpeed (0f);

		// The prefab is activated first so that the instantiated copy starts active.
		gameOverPref.SetActive(true);
		GameObject gameOverWindow = Instantiate (gameOverPref);
		// After parenting, local position and scale are reset so the window sits on the
		// windowPlace anchor at scale 1 whatever the parent's transform.
		gameOverWindow.transform.SetParent (windowPlace);
		gameOverWindow.transform.localPosition = Vector2.zero;
		gameOverWindow.transform.localScale = Vector2.one;

		gameOverWindow.GetComponent<GameOverController> ().WriteDistance (distanceText);
	}
	/// <summary>
	/// Resets the run without reloading the scene. It clears objects with the four spawn tags,
	/// rebuilds the building, puts the backgrounds back, destroys the object passed in and zeroes
	/// the time. GameStartProcess is called last, so the new start sees the cleared state.
	/// </summary>
	public void Retry( GameObject obj) {

		// SE再生
		SoundManager.Instance.PlaySE( SoundManager.ENUM_SE.BUTTON, 0.7f );

		Destroy (GameObject.Find ("player"));
		Destroy (gameOverString);
		if (GameObject.Find ("gatangoton")) {
			GameObject.Find ("gatangoton").SetActive (false);
		}

		GameObject[] deleteMovementObjs = GameObject.FindGameObjectsWithTag ("movementObj");

		foreach(GameObject deleteMovementObj in deleteMovementObjs) {

			Destroy (deleteMovementObj);
		}

		GameObject[] deleteCompleteObjs = GameObject.FindGameObjectsWithTag ("completeObj");

		foreach(GameObject deleteCompleteObj in deleteCompleteObjs) {

			Destroy (deleteCompleteObj);
		}

		GameObject[] deleteGetObjs = GameObject.FindGameObjectsWithTag ("get");

		foreach(GameObject deleteGetObj in deleteGetObjs) {

			Destroy (deleteGetObj);
		}

		GameObject[] deletePillarObjs = GameObject.FindGameObjectsWithTag ("pillar");

		foreach(GameObject deletePillarObj in deletePillarObjs) {

			Destroy (deletePillarObj);
		}

		GameObject building = Instantiate (buildingPref);
		building.name = "building";
		building.transform.position = new Vector2 (-0.4768353f, 0.05621517f);

		// The station background returns to a fixed local position with speed 0, matching the
		// frozen state GameOverProc left it in.
		GameObject.Find ("frontBack_station").transform.localPosition = new Vector2 (0, -172);
		GameObject.Find ("frontBack_station").GetComponent<GroundPiece> ().SetSpeed (0);

		GameObject.Find ("frontBack_door").transform.localPosition = new Vector2 (215, -112);

		Destroy (obj);
		// The time is zeroed before GameStartProcess runs, and the seconds label shows "0".
		gameManager.time = 0.0f;
		sec.text = gameManager.time.ToString ();
		gameManager.startFlag = false;

		gameManager.GameStartProcess ();
	}

	public void ReturnTitle() {
		// SE再生
		SoundManager.Instance.PlaySE( SoundManager.ENUM_SE.BUTTON, 0.7f );
		// BGM停止
		SoundManager.Instance.StopBGM();
		// Loading the scene rebuilds every object, so no manual reset is needed on this path.
		Application.LoadLevel ("GameMain");
	}

	public void Twitter() {

		// SE再生
		SoundManager.Instance.PlaySE( SoundManager.ENUM_SE.BUTTON, 0.7f );

		string shareTwitterText = GetModeName();
		shareTwitterText += "モードで、";
		shareTwitterText += distance.text;
		shareTwitterText += "メートルの記録が出たよ！\n";
		shareTwitterText += "みんなも忍者が車窓からで遊ぼうよ！\n";
		shareTwitterText += "【iOS】https://store.example/ios\n【Android】https://store.example/android\n";
		shareTwitterText += "#elnonex #忍者";
		// 開くURL
		string url = "https://twitter.com/intent/tweet?&text={0}";
		string tweetUrl = string.Format(url, WWW.EscapeURL(shareTwitterText) );

		Application.OpenURL(tweetUrl);
	}

	/// <summary>
	/// Returns the display label for each of the four modes, or an empty string for any other
	/// value.
	/// </summary>
	private string GetModeName() {

		switch (gameManager.gameMode) {
		case GameManager.MODE.EASY:
			return "ふつう";
		case GameManager.MODE.NORMAL:
			return "きゅうこう";
		case GameManager.MODE.HARD:
			return "とっきゅう";
		case GameManager.MODE.SPECIAL:
			return "しんかんせん";
		}
		return string.Empty;
	}
}
