/*
 * When the window starts, it requests interstitial slot 1 and fills itself with one button per
 * entry of GameManager.compData. On close it plays a click sound, re-enables the title buttons and
 * destroys itself.
 */
using UnityEngine;

public class CompleteWindowController : MonoBehaviour {
    //コンプリートアイテムのプレファブ
    public GameObject compItemPref;
    //コンポリートアイテムを挿入する場所
    public Transform compGrid;

    GameManager gameManager;

    void Awake() {
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
    }

    void Start() {
        //アドフリくんを表示
        GameObject.Find("AdfurikunManager").GetComponent<AdfurikunManager>().ShowAdfurikunInters(1);
        SetCompleteInfo();
    }

    /// <summary>
    /// コンプリートアイテムを必要分数作成
    /// </summary>
    public void SetCompleteInfo() {
        for (int i = 0; i < gameManager.compData.Length; i++) {
            GameObject compParent = Instantiate(compItemPref);
            compParent.GetComponent<CompButtonScript>().SetButtonInfo(i);
            compParent.transform.SetParent(compGrid);
            // The scale is reset after reparenting because SetParent keeps the world transform by
            // default, which can leave a changed local scale.
            compParent.transform.localScale = new Vector2(1, 1);
            // This overwrites the comp_NNN name that SetButtonInfo gave, so index 5 ends up named
            // compButton_005.
            compParent.name = "compButton_" + string.Format("{0:000}", i);
        }
    }

    /// <summary>
    /// ウィンドウを閉じる
    /// </summary>
    public void CloseWindow() {
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.BUTTON, 0.7f);
        GameObject.Find("title").GetComponent<Title>()
            .EnableButton();
        Destroy(this.gameObject);
    }
}
