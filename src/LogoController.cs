/*
 * Fades a splash logo in, holds it briefly, fades it out, then loads the GameMain scene, with
 * iTween feeding each interpolated alpha to SplashLogo.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LogoController : MonoBehaviour {
    public GameObject logo;

    private void Start() {
        // Resets time scale because WaitForSeconds uses scaled time and would never finish if a
        // previous scene left the game paused.
        Time.timeScale = 1f;
        StartCoroutine("ShowLogo");
    }

    private IEnumerator ShowLogo() {
        yield return new WaitForSeconds(1.0f);

        Hashtable logoHash = new Hashtable();
        logoHash.Add("from", 0f);
        logoHash.Add("to", 1f);
        logoHash.Add("time", 2f);
        logoHash.Add("onupdate", "SplashLogo");
        logoHash.Add("easetype", iTween.EaseType.linear);
        iTween.ValueTo(gameObject, logoHash);

        // Covers the 2-second fade-in plus 0.5 seconds fully visible.
        yield return new WaitForSeconds(2.5f);


        logoHash = new Hashtable();
        logoHash.Add("from", 1f);
        logoHash.Add("to", 0f);
        logoHash.Add("time", 1f);
        logoHash.Add("onupdate", "SplashLogo");
        logoHash.Add("easetype", iTween.EaseType.linear);
        iTween.ValueTo(gameObject, logoHash);

        yield return new WaitForSeconds(1f);
        Application.LoadLevel("GameMain");        
    }

    private void SplashLogo(float value) {
        // White tint keeps the sprite's own colours while only alpha changes.
        logo.GetComponent<Image>().color = new Color(1,1,1,value);
    }
}
