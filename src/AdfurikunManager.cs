/*
 * Finds the AdfurikunUtility object in Awake and shows banner slot 0 in Start. Interstitial
 * requests for a slot are passed on together with this component's GameObject.
 */
using UnityEngine;

/// <summary>
/// アドフリくんを表示するクラス
/// </summary>
public class AdfurikunManager : MonoBehaviour {
    private AdfurikunUtility adfurikunUtility;

    private void Awake() {
        // Find returns null when no active object has this name, and GetComponent on null then
        // throws here.
        adfurikunUtility = GameObject.Find("AdfurikunUtility")
           .GetComponent<AdfurikunUtility>();
    }

    private void Start() {
        adfurikunUtility.showBannerAd(0);
    }

    /// <summary>
    /// アドフリくんのインタースティシャル広告を表示するメソッド
    /// 引数にはアドフリくんのどの広告枠かを指定
    /// </summary>
    public void ShowAdfurikunInters(int index) {
        adfurikunUtility.showIntersAd(this.gameObject, index);
    }

    /// <summary>
    /// インタースティシャル広告が閉じられた時に呼ばれるメソッド
    /// </summary>
    private void AdfurikunIntersAdClose(int index) {
    }
}
