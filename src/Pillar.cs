/*
 * Spawns pillar prefabs at (1.5, 1) while the game is INGAME. The timer works like Ground's, but
 * the interval and the pillar speed both depend on the game mode. Each spawn loads
 * "Prefabs/pillar" and passes the speed through SendMessage("SetSpeed").
 */
using UnityEngine;

public class Pillar : MonoBehaviour {

	// Prefabsフォルダのパス名
	const string PILLAR_FILE_PATH = "Prefabs/";
	// Prefab名の共通部分
	const string PILLAR_PREF_NAME = "pillar";

	// 生成間隔最小値
	const float POP_TIME_MIN = 9.0f;
	// 生成間隔最大値
	const float POP_TIME_MAX = 11.0f;

	// 移動速度
	float moveSpeed;
	// 生成までの時間
	float popTimer;
	// カウンター
	float timer;

	private GameManager gameManager;

	// プレハブの生成位置X座標
	private float pillarPoPX = 1.5f;
	// プレハブの生成位置Y座標
	private float pillarPoPY = 1.0f;

	void Awake() {
		gameManager = GameObject.Find ("GameManager").GetComponent<GameManager> ();
	}

	// Use this for initialization
	void Start () {
		ResetPopTimer();
	}

	// Update is called once per frame
	void Update () {

		if (gameManager.gameStatus == GameManager.STATUS.INGAME) {
			timer += Time.deltaTime;
			if (popTimer < timer) {
				timer = 0;
				ResetPopTimer ();
				PopPillar ();
			}
		}
	}

	private void ResetPopTimer() {
		// The intervals shrink with the mode: EASY 8–9 s, NORMAL 6–7 s, HARD 4–5 s and SPECIAL 2–3
		// s. An unknown mode keeps the previous interval.
		switch (gameManager.gameMode) {
		case GameManager.MODE.EASY:
			popTimer = Random.Range (8.0f, 9.0f);
			break;
		case GameManager.MODE.NORMAL:
			popTimer = Random.Range (6.0f, 7.0f);
			break;
		case GameManager.MODE.HARD:
			popTimer = Random.Range (4.0f, 5.0f);
			break;
		case GameManager.MODE.SPECIAL:
			popTimer = Random.Range (2.0f, 3.0f);
			break;
		}
	}

	// 生成
	private void PopPillar()
	{
		// Speed per frame rises with the mode, from 0.02 to 0.06. An unknown mode reuses the last
		// speed, which is 0 before the first match.
		switch (gameManager.gameMode) {
		case GameManager.MODE.EASY:
			moveSpeed = 0.02f;
			break;
		case GameManager.MODE.NORMAL:
			moveSpeed = 0.03f;
			break;
		case GameManager.MODE.HARD:
			moveSpeed = 0.04f;
			break;
		case GameManager.MODE.SPECIAL:
			moveSpeed = 0.06f;
			break;
		}

		GameObject pillar = Instantiate(Resources.Load(PILLAR_FILE_PATH + PILLAR_PREF_NAME), new Vector2(pillarPoPX, pillarPoPY), Quaternion.identity) as GameObject;
		pillar.SendMessage("SetSpeed", moveSpeed);
	}
}
