/*
 * Spawns a random collectible every 8 to 12 seconds while the game status is INGAME. Update adds
 * up elapsed time. Once the total passes the current random limit, Update resets both values and
 * calls PopGroundObject. That method places a prefab at a fixed x and a random height, gives it
 * the matching sprite and sends its number and speed to SetSpeed.
 */
using UnityEngine;
using System.Collections;

public class Complete : MonoBehaviour {
    //コンプリートオブジェクト総数
    private const int COMPLETE_OBJ_NUM = 100;

    private const string COMP_FILE_PATH = "Comp/";          //ファイル名のパス
    private const string COMP_FILE_NAME = "comp_";          //ファイル名

    //出現時間
    private const float POP_TIME_MIN = 8;
    private const float POP_TIME_MAX = 12;

    //速度
    public GameObject compPref;
    private const float MIN_SPEED = 0.02f;
    private const float MAX_SPEED = 0.06f;
    public float moveSpeed;
    private float popTimer;
    private float timer;

    GameManager gameManager;

    //出現位置
    private float groundPoPX = 1.5f;
    private float groundPoPY_1 = 0.3f;
    private float groundPoPY_2 = 0.45f;

	
    void Awake() {
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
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
                ResetPopTimer();
                PopGroundObject();
            }
        }
	}

    /// <summary>
    /// 次のオブジェクト出現までの時間をセット
    /// </summary>
    void ResetPopTimer() {
        // The float overload includes both ends, so the wait can be any value from 8 to 12
        // seconds.
        popTimer = Random.Range(POP_TIME_MIN, POP_TIME_MAX);
    }
    
    /// <summary>
    /// 地上オブジェクトを出現させる
    /// </summary>
    void PopGroundObject() {
        // The int overload excludes the upper bound, giving 0 to 99, which matches the 100 entries
        // of GameManager.compData.
        int compNo = Random.Range(0, COMPLETE_OBJ_NUM);
        string compNoStr = compNo.ToString("000");
        float compPoPY = Random.Range(groundPoPY_1, groundPoPY_2);
        GameObject obj = Instantiate(compPref, new Vector2(groundPoPX, compPoPY), Quaternion.identity);
        obj.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(COMP_FILE_PATH + COMP_FILE_NAME + compNoStr);

        float speed = Random.Range(MIN_SPEED, MAX_SPEED);
        // Item 4 moves twice as fast, so a roll of 0.03 becomes 0.06 per frame.
        if (compNo == 4) {
            moveSpeed = speed * 2;
        }
        else {
            moveSpeed = speed;
        }
        ArrayList data = new ArrayList();
        data.Add(compNo);
        data.Add(moveSpeed);
        obj.SendMessage("SetSpeed", data);
    }
}
