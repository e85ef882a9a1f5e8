/*
 * Sets up one button in the collection list. The item number selects the unlock flag from
 * GameManager.compData, the object name and the sprite. ShowCompData later writes that item's text
 * into the shared compData label.
 */
using UnityEngine;
using UnityEngine.UI;

public class CompButtonScript : MonoBehaviour {
    GameManager gameManager;
    private const string LOCK_BUTTON_NAME = "compLock";

    public int compItemNo;  //コンプリートアイテムの番号
    private Text compDataText;
    public Image compImg;
    public Button compBtn;
    private bool unlockFlg; //解除されているか
    private CompData compData;  //取得済みの場合、取得報告のためのデータ

    void Awake() {
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();

        //初期化
        compData = new CompData();
        compDataText = GameObject.Find("compData").GetComponent<Text>();
    }
    
    /// <summary>
    /// コンプリートボタンを作成
    /// </summary>
    public void SetButtonInfo(int no) {
        //値の挿入
        compItemNo = no;

        //値の初期化
        unlockFlg = gameManager.compData[compItemNo];

        //オブジェクト名の命名
        this.gameObject.name = "comp_" + string.Format("{0:000}", compItemNo);

        // Locked items keep the prefab's default image, and the button stops responding to clicks.
        if (!unlockFlg) {
            compBtn.enabled = false;
        }
        else {
            // The number is zero-padded to three digits, so item 7 loads the Resources path
            // Comp/comp_007.
            compImg.sprite = Resources.Load<Sprite>("Comp/comp_" + string.Format("{0:000}", compItemNo));
        }
    }
    
    /// <summary>
    /// ボタン内で実行可能データを代入
    /// </summary>
    public void ShowCompData() {
        compDataText.text = compData.compData[compItemNo];
    }
}
