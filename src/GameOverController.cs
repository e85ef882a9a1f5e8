/*
 * At start, names itself gameOverWindow, gives the gameoverLine object its distance Text and
 * requests interstitial slot 2. Its Twitter, Retry and title buttons forward to that GameOverObj.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOverController : MonoBehaviour {
    private GameOverObj gameOverObj;      //ゲームオーバーの処理を行う
    public Text distance;       //距離を表示するのに使うテキスト

    void Start() {
        this.name = "gameOverWindow";
        gameOverObj = GameObject.Find("gameoverLine").GetComponent<GameOverObj>();
        // Shares this window's Text with GameOverObj through its distance field.
        gameOverObj.distance = distance;
        GameObject.Find("AdfurikunManager").GetComponent<AdfurikunManager>().ShowAdfurikunInters(2);
    }

    /// <summary>
    /// 距離を記述
    /// </summary>
    /// <param name="text">距離</param>
    public void WriteDistance(string text) {
        distance.text = text;
    }

    /// <summary>
    /// ゲームオーバー画面からgameoverLineの「twitter」を呼びます
    /// </summary>
    public void Twitter() {
        gameOverObj.Twitter();
    }

    /// <summary>
    /// ゲームオーバー画面から、gameoverLineの「リトライ」を呼びます
    /// </summary>
    public void Retry() {
        // Passes this window's GameObject along with the retry request.
        gameOverObj.Retry(this.gameObject);
    }

    /// <summary>
    /// ゲームオーバー画面から、gameoverLineの「タイトルへ行く」を呼びます
    /// </summary>
    public void GoTitle() {
        gameOverObj.ReturnTitle();
    }
}
