/*
 * Spawns random ground prefabs at (3, 1) while the game is INGAME. A per-frame timer counts up to
 * a random interval chosen by the ground level; each time it passes, the interval is redrawn and a
 * prefab "Prefabs/g_NN" is loaded, placed and given moveSpeed through SendMessage("SetSpeed").
 */
using UnityEngine;

public class Ground : MonoBehaviour {

	// Prefabsフォルダのパス名
	const string GROUND_FILE_PATH = "Prefabs/";
	// Prefab名の共通部分
	const string GROUND_PREF_NAME = "g_";

	// 生成間隔最小値
	const float POP_TIME_MIN = 1.0f;
	// 生成間隔最大値
	const float POP_TIME_MAX = 3.0f;

	// 生成地面プレハブ
	GameObject ground;
	// 移動速度
	public float moveSpeed;
	// 生成までの時間
	float popTimer;
	// カウンター
	float timer;

	private GameManager gameManager;

	// プレハブの生成位置X座標
	private float groundPoPX = 3.0f;
	// プレハブの生成位置Y座標
	private float groundPoPY = 1.0f;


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
			// The counter is reset to 0 rather than reduced, so time past the interval is dropped.
			if (popTimer < timer) {
				timer = 0;
				ResetPopTimer ();
				PopGroundObject ();
			}
		}
	}

	private void ResetPopTimer() {
		// Float Random.Range includes both ends; level 1 draws 1–3 s, level 2 draws 0.8–1.5 s and
		// level 3 draws 0.5–1.0 s. Any other level keeps the previous interval.
		switch (gameManager.groundLevel) {
		case GameManager.GROUND_LEVEL.GROUND_LEVEL_1:
			popTimer = Random.Range (POP_TIME_MIN, POP_TIME_MAX);
			break;
		case GameManager.GROUND_LEVEL.GROUND_LEVEL_2:
			popTimer = Random.Range (0.8f, 1.5f);
			break;
		case GameManager.GROUND_LEVEL.GROUND_LEVEL_3:
			popTimer = Random.Range (0.5f, 1.0f);
			break;
		}
	}

	// 生成
	private void PopGroundObject()
	{
		string name;
		// Integer Random.Range excludes its maximum: EASY picks 00–21, NORMAL 00–29, HARD splits
		// evenly between 00–21 and 30–39, and the rest pick 00–39. "00" pads to two digits, so 7
		// becomes "g_07".
		switch (gameManager.gameMode) {
		case GameManager.MODE.EASY:
			name = Random.Range(0, 22).ToString("00");
			break;
		case GameManager.MODE.NORMAL:
			name = Random.Range(0, 30).ToString("00");
			break;
		case GameManager.MODE.HARD:
			int num = Random.Range(0, 2);
			if (num == 0) {
				name = Random.Range(0, 22).ToString("00");
			} else {
				name = Random.Range(30, 40).ToString("00");
			}
			break;
		case GameManager.MODE.SPECIAL:
			name = Random.Range(0, 40).ToString("00");
			break;
		default:
			name = Random.Range(0, 40).ToString("00");
			break;
		}

		GameObject ground = Instantiate(Resources.Load(GROUND_FILE_PATH + GROUND_PREF_NAME + name), new Vector2(groundPoPX, groundPoPY), Quaternion.identity) as GameObject;
		ground.SendMessage("SetSpeed", moveSpeed);
	}
}
