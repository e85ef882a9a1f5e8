/*
 * Holds the shared game state that other scripts read: the status, the stop flag, the ground level
 * and the saved collection flags. GameStartProcess picks a random ninja and starts a chain of
 * timed steps: the announcement, then the puff and door tweens. When the door tween ends,
 * CreateNinja spawns the player, sets INGAME, starts the scenery and finally sets startFlag. After
 * that, Update advances the time-based score and the ground level, and Stop toggles pause through
 * Time.timeScale. Two shake methods call each other through iTween callbacks to keep two objects
 * shaking in turn.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class GameManager : MonoBehaviour {
    //プレイヤーの画像の頭部分
    private const string playerResouce = "Player/p_";

    //ドアは更新途中にしか使ってないので、この名前はなんかビミョー…
    private const float START_DOOR_X = 280;
    private const float START_DOOR_CLOSE_X = -180;

    #region 各オブジェクト
    public GameObject[] ninjaPref;          //忍者のプレファブ（画像セットごとに作る為、テンポラリオブジェクトが必要)
    public GameObject door;		            //玄関の戸
    public GameObject syutaPref;	        //主太画像
    public GameObject pusyuPref;            //ぷしゅプレファブ
    public GameObject game;                 //ゲーム画面に必要なテキストとかを扱っている親オブジェクト
    public Text sec;                        //スタートしてからの秒数
    public GameObject gatangoton;           //サンプルがったんごとんオブジェクト
    public GameObject gatan;                //がったんオブジェクト
    public GameObject goton;                //ごとんオブジェクト
    public GameObject announcePref;         //アナウンスくん
    public GameObject stopWindowPref;       //ストップウィンドウプレファブ
    public Transform windowPlace;           //ウィンドウを描画する位置
    public Transform popPlace;              //ポップするものを描画する位置
    #endregion

    #region フィールド
    public int modeMagnification;   //難しさごとの加算スコアの倍身数
    public float time;              //タイム（足して秒数にするよ）
    public bool startFlag;          //ゲームがスタートしているか
    public bool stop;               //止まっているか
    public string playerType;       //変更される忍者の画像の名前の先頭文字列
    /// <summary>
    /// Defaults to 100 false entries. Awake replaces it with the saved array when the compleate key
    /// exists, and CompItem writes it back under the same key.
    /// </summary>
    public bool[] compData = new bool[100];     //コンプリートかどうか取得するコレクション
    private int playerNum;          //忍者の何番を使うか
    #endregion

    #region 列挙型を保存しているフィールド
    public STATUS gameStatus;      //ゲーム画面の状態
    public MODE gameMode;          //ゲームのモード
    public GROUND_LEVEL groundLevel;   //地上物が出現し始めるグラウンドのレベルを格納（これが上がると、グラウンドのせりあがりのオブジェクトを出現させる）
    #endregion

    void Awake() {
        if (PlayerPrefs.HasKey("compleate")) {
            compData = PlayerPrefsX.GetBoolArray("compleate");
        }
    }

	// Use this for initialization
	void Start () {
        // vSync is turned off because Unity ignores targetFrameRate while vSync is on. Per-frame
        // movement in CompItem depends on this rate.
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = 30;
        gameStatus = STATUS.TITLE;
        GameObject.Find("AdfurikunUtility").GetComponent<AdfurikunUtility>().showBannerAd(0);
	}
	
	// Update is called once per frame
	void Update () {
		if(startFlag){
            time += Time.deltaTime;
            // The score shown is elapsed seconds times the mode multiplier, rounded by f0, so 12.6
            // s at multiplier 2 shows 25.
            sec.text = (time * modeMagnification).ToString("f0");

            //地上レベル1-2の分岐点
            if (time >= 30 && groundLevel == GROUND_LEVEL.GROUND_LEVEL_1) {
                // Levels advance one step at a time, to 2 at 30 seconds and to 3 at 60 seconds.
                // This method sets nothing past level 3.
                groundLevel = GROUND_LEVEL.GROUND_LEVEL_2;
            }

            //地上レベル2-3の分岐点
            if (time >= 60 && groundLevel == GROUND_LEVEL.GROUND_LEVEL_2) {
                groundLevel = GROUND_LEVEL.GROUND_LEVEL_3;
            }
		}
	}

   
    /// <summary>
    /// ゲーム開始処理
    /// ドアが閉じて、忍者が出現する流れ
    /// </summary>
    public void GameStartProcess() {
        SoundManager.Instance.StopBGM();
        SoundManager.Instance.PlayBGM(SoundManager.ENUM_BGM.MAIN_MUSIC, 0.5f, true);
        // The int overload gives 1 to 9. The value is used both as the sprite prefix number and as
        // the ninjaPref index, so that array needs at least 10 entries.
        playerNum = Random.Range(1, 10);
        playerType = playerResouce + playerNum.ToString();
        StartCoroutine("CloseDoor");
    }
    
    /// <summary>
    /// 玄関の扉を閉める
    /// 登校の準備ができたようです。
    /// 登校しよう。
    /// </summary>
    IEnumerator CloseDoor() {
        // Undoes the 0 that Stop sets. Without this, the scaled-time WaitForSeconds below would
        // stall when starting from a paused state.
        Time.timeScale = 1;     //ストップを戻す

        //アナウンスくん
        announcePref.SetActive(true);
        // Picks one of six sprites, announce_00 to announce_05.
        announcePref.GetComponent<Image>().sprite = Resources.Load<Sprite>("announce/announce_" + Random.Range(0, 6).ToString("00"));
        yield return new WaitForSeconds(1);
        announcePref.SetActive(false);
        
        //ぷしゅプレファブを生成
        GameObject pusyu = Instantiate(pusyuPref);
        pusyu.transform.SetParent(popPlace);
        pusyu.transform.localScale = new Vector2(2, 2);
        pusyu.transform.localPosition = Vector2.zero;
        Hashtable pusyuHash = new Hashtable();
        pusyuHash.Add("x", 100f);
        pusyuHash.Add("y", 200f);
        pusyuHash.Add("time", 1f);
        // When the 1 second move ends, iTween calls VanishObject on this object with the puff as
        // its argument, which destroys the puff.
        pusyuHash.Add("oncomplete", "VanishObject");
        pusyuHash.Add("oncompletetarget", this.gameObject);
        pusyuHash.Add("onCompleteParams", pusyu);
        pusyuHash.Add("isLocal", true);
        iTween.MoveTo(pusyu, pusyuHash);


        //玄関をこじあけるぞー
        Hashtable hash = new Hashtable();
        hash.Add("x", -67);
        hash.Add("time", 1f);
        // The ninja is created only when the door tween finishes, about 1 second later.
        hash.Add("oncomplete", "CreateNinja");
        hash.Add("oncompletetarget", this.gameObject);
        hash.Add("isLocal", true);
        iTween.MoveTo(door, hash);
    }
    
    /// <summary>
    /// オブジェクトを削除する用
    /// </summary>
    void VanishObject (GameObject obj) {
        Destroy(obj);
    }

    IEnumerator CreateNinja() {
        // Clearing stop lets CompItem objects move again.
        stop = false;   //止まるのをやめるぞ
        
        //隠れていた忍者が立ち上がり、ぴったし跳び出してくる。
        GameObject ninja = Instantiate(ninjaPref[playerNum]);
        ninja.transform.position = new Vector2(-0.4f, 1.1f);
        yield return new WaitForSeconds(0.3f);
        
        //主太
        GameObject syuta = Instantiate(syutaPref);
        syuta.transform.SetParent(popPlace);
        syuta.transform.localPosition = new Vector2(-140, 210);
        syuta.transform.localScale = Vector2.one;
        Hashtable syutaHash = new Hashtable();
        syutaHash.Add("y", 220f);
        syutaHash.Add("time", 0.4f);
        syutaHash.Add("oncomplete", "VanishObject");
        syutaHash.Add("oncompletetarget", this.gameObject);
        syutaHash.Add("onCompleteParams", syuta);
        syutaHash.Add("isLocal", true);
        iTween.MoveTo(syuta, syutaHash);


        // Setting INGAME starts the spawn timer in Complete, and groundLevel restarts at 1 for
        // each run.
        gameStatus = STATUS.INGAME;
        groundLevel = GROUND_LEVEL.GROUND_LEVEL_1;
        // After 0.2 s, both scenery pieces take the current speed of the ground object.
        yield return new WaitForSeconds(0.2f);
        //地上物と建物を動かすぞ
        GameObject.Find("frontBack_station").GetComponent<GroundPiece>()
            .SetSpeed(GameObject.Find("ground").GetComponent<Ground>().moveSpeed);
        GameObject.Find("building").GetComponent<GroundPiece>().SetSpeed(
            GameObject.Find("ground").GetComponent<Ground>().moveSpeed);
        
        //忍者を動かせるようにする
        yield return new WaitForSeconds(0.15f);
        // Control is enabled only after the short waits. The sprite comes from playerType plus 01,
        // so Player/p_3 becomes Player/p_301.
        ninja.GetComponent<Animator>().enabled = true;
        ninja.GetComponent<Player>().firstFlag = true;
        ninja.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(playerType + "01");
        game.SetActive(true);
        gatangoton.SetActive(true);
        ShakeGatan();
        
        
        // Set last so that Update starts counting time and score only after the whole start
        // sequence has run.
        startFlag = true;
    }


    /// <summary>
    /// サンプル（がったんごとん）ゆらゆらするよ
    /// 「がったん」揺れた後「ごとん」を揺らすよ。
    /// それを永遠にループ動作するよ。
    /// </summary>
    private void ShakeGatan() {
        // Each shake lasts 0.2 s, and its oncomplete starts ShakeGoton, which in turn starts this
        // one. The two objects keep shaking in turn until iTween.Stop breaks the chain.
        Hashtable hash = new Hashtable();
        hash.Add("x", 0.05f);
        hash.Add("y", 0.05f);
        hash.Add("time", 0.2f);
        hash.Add("oncomplete", "ShakeGoton");
        hash.Add("oncompletetarget", this.gameObject);
        iTween.ShakePosition(gatan, hash);
    }
    private void ShakeGoton() {
        Hashtable hash = new Hashtable();
        hash.Add("x", 0.05f);
        hash.Add("y", 0.05f);
        hash.Add("time", 0.2f);
        hash.Add("oncomplete", "ShakeGatan");
        hash.Add("oncompletetarget", this.gameObject);
        iTween.ShakePosition(goton, hash);
    }


    /// <summary>
    /// ストップ処理
    /// 開始           =>                   中止
    /// タイムを止める               タイムを元に戻す
    /// ウィンドウ非表示           ウィンドウ表示
    /// </summary>
    public void Stop() {
        //ゲームオーバーの1秒間は止めない（止めるとゲームオーバー後にゲームが動き出す）
        if (gameStatus == STATUS.GAMEOVER) {
            return;
        }
        if (stop) {
            SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.BUTTON, 0.7f);
            // Resuming restores normal time and restarts the shake chain, which iTween.Stop ended
            // when the game paused.
            Time.timeScale = 1;

            //進めるようにもどし、ストップを解除
            stop = !stop;

            ShakeGatan();

            //ストップウィンドウを削除
            Destroy(GameObject.Find("stopWindow"));

            game.SetActive(true);
            gameStatus = STATUS.INGAME;
        }
        else {
            SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.BUTTON, 0.7f);
            // Pausing sets scaled time to zero, which also halts WaitForSeconds and the
            // Time.deltaTime timers here and in Complete. All running iTween tweens are then
            // stopped.
            Time.timeScale = 0;

            //進めない
            stop = !stop;

            //ストップ前の動き
            iTween.Stop();

            //ストップウィンドウを表示
            GameObject window = Instantiate(stopWindowPref);
            window.transform.SetParent(windowPlace);
            window.transform.localPosition = Vector2.zero;
            window.transform.localScale = Vector2.one;
            game.SetActive(false);
            gameStatus = STATUS.STOP;
        }
    }

    void OnApplicationPause (bool pauseStatus) {
        //戻ってきた時
        if (!pauseStatus
            && gameStatus != STATUS.INGAME) {
            // OnApplicationPause receives false when the app resumes. In that case, if no run is
            // in progress, interstitial slot 3 is requested.
            GameObject.Find("AdfurikunManager").GetComponent<AdfurikunManager>().ShowAdfurikunInters(3);
        }
    }

    /// <summary>
    ///  グラウンドのレベル
    ///  スコアなどによって変更される
    /// </summary>
    public enum GROUND_LEVEL {
        GROUND_LEVEL_1,
        GROUND_LEVEL_2,
        GROUND_LEVEL_3,
        GROUND_LEVEL_4,
        GROUND_LEVEL_5,
    }

    /// <summary>
    /// 簡単、普通、難しい、...？
    /// </summary>
    public enum MODE {
        EASY,
        NORMAL,
        HARD,
        SPECIAL,
    }

    public enum STATUS {
        TITLE,      //タイトル画面   
        START,      //ゲーム開始画面
        INGAME,     //ゲーム実行中
        GAMEOVER,   //ゲームオーバー
        CLEAR,      //ゲームクリア
        STOP,       //ゲームストップ
    }
}
