/*
 * Drives the title screen. Awake finds GameManager and ground by name, and Start shows an
 * interstitial, starts the title BGM if enabled and sets the sound button sprite. Each mode button
 * configures difficulty and then starts the game by hiding the title. The other buttons open the
 * stage panel or spawn windows, playing the button sound and disabling the title's own buttons
 * until EnableButton runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class Title : MonoBehaviour
{
    public GameObject stagePref;
    public GameObject compWindowPref;
    public GameObject howToWindowPref;
    public GameObject soundPref;
    public Transform windowPlace;
    private GameManager gameManager;
    private Ground ground;

    private void Awake()
    {
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        ground = GameObject.Find("ground").GetComponent<Ground>();
    }
    // Start is called before the first frame update
    void Start()
    {
        GameObject.Find("AdfurikunManager").GetComponent<AdfurikunManager>().ShowAdfurikunInters(0);

        if (SoundManager.Instance.soundEnableFlg)
        {
            SoundManager.Instance.PlayBGM(SoundManager.ENUM_BGM.TITLE);
            soundPref.GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/sound_on");
        }
        else
        {
            soundPref.GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/sound_off");
        }

    }

    /// <summary>
    /// Each mode sets the difficulty, the ground scroll speed and a multiplier on GameManager, then
    /// starts: easy 0.03 and 8, normal 0.04 and 12, hard 0.05 and 16, special 0.1 and 20.
    /// </summary>
    public void ModeEasy()
    {

        gameManager.gameMode = GameManager.MODE.EASY;
        ground.moveSpeed = 0.03f;
    
        gameManager.modeMagnification = 8;
        GameStart();
    }
    public void ModeNomal()
    {
        gameManager.gameMode = GameManager.MODE.NORMAL;
        ground.moveSpeed = 0.04f;

        gameManager.modeMagnification = 12;
        GameStart();

    }
    public void ModeHard()
    {
        gameManager.gameMode = GameManager.MODE.HARD;
        ground.moveSpeed = 0.05f;
   
        gameManager.modeMagnification = 16;
        GameStart();
    }
    public void ModeSpecial()
    {
        gameManager.gameMode = GameManager.MODE.SPECIAL;
        ground.moveSpeed = 0.1f;
        
        gameManager.modeMagnification = 20;
        GameStart();
    }

    void GameStart()
    {
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.BUTTON, 0.7f);

        // The title object is hidden before GameStartProcess runs, so these buttons stop
        // responding while the game plays.
        this.gameObject.SetActive(false);
        gameManager.GameStartProcess();
    }



    public void OpenSelectStage()
    {
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.BUTTON, 0.7f);
        stagePref.SetActive(true);
        UnEnableButton();
    }

    public void OpenCompItemWindow()
    {
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.BUTTON, 0.7f);
        // The new window is parented under windowPlace; SetParent keeps its world placement, so
        // local position and scale are then reset to centre it at unit size.
        var window = GameObject.Instantiate(compWindowPref);
        window.transform.SetParent(windowPlace);
        window.transform.localPosition = Vector2.zero;
        window.transform.localScale = Vector2.one;

        UnEnableButton();
    }
    public void OpenHowToWindow()
    {
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.BUTTON, 0.7f);
        var window = GameObject.Instantiate(howToWindowPref);
        window.transform.SetParent(windowPlace);
        window.transform.localPosition = Vector2.zero;
        window.transform.localScale = Vector2.one;
        UnEnableButton();
    }
    public void ReturnTitle()
    {
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.BUTTON, 0.7f);
        stagePref.SetActive(false);
        EnableButton();
    }

    /// <summary>
    /// Toggles the BGM and effect flags one after the other, each from its own current value, then
    /// picks the sprite from the BGM flag alone.
    /// </summary>
    public void SoundSetting()
    {
        SoundManager.Instance.ChangeSoundActive();
        SoundManager.Instance.ChangeSEActive();
        if (SoundManager.Instance.soundEnableFlg)
        {
            // Restarts the title music after it was turned back on, which works because turning
            // sound off cleared the BGM clip.
            SoundManager.Instance.PlayBGM(SoundManager.ENUM_BGM.TITLE);
            soundPref.GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/sound_on");
        }
        else
        {
            soundPref.GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/sound_off");
        }
    }

    public void UnEnableButton()
    {
        SetButtonInteractable(false);
    }
    public void EnableButton()
    {
        SetButtonInteractable(true);
    }

    /// <summary>
    /// タイトル直下のボタンだけを切り替える（ステージ選択のボタンは一段深いので対象外）
    /// </summary>
    private void SetButtonInteractable(bool interactable)
    {
        foreach (Transform child in transform)
        {
            Button button = child.GetComponent<Button>();
            if (button != null)
            {
                button.interactable = interactable;
            }
        }
    }

}
