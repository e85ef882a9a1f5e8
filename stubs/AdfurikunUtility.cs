// Stand-in for the ad SDK's Unity component: there is no ad network, and no network at all.
// It prints each ad it would show; an interstitial closes at once and reports its close back.
using UnityEngine;

public class AdfurikunUtility : MonoBehaviour {
    public void showBannerAd(int index) {
        Debug.Log("ad: banner " + index + " shows");
    }

    public void showIntersAd(GameObject target, int index) {
        Debug.Log("ad: interstitial " + index + " shows");
        target.SendMessage("AdfurikunIntersAdClose", index);
    }
}
