/*
 * Backs the pause window's buttons. Start finds the GameManager and gameoverLine objects by name,
 * so both must exist in the scene. Close plays the button sound and calls GameManager.Stop, while
 * Retry and GoTitle hand off to GameOverObj.
 */
using UnityEngine;

public class StopController : MonoBehaviour
{
    private GameManager gameManager;
    private GameOverObj gameOverObj;
    // Start is called before the first frame update
    void Start()
    {
        this.name = "stopWindow";
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        gameOverObj = GameObject.Find("gameoverLine").GetComponent<GameOverObj>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Close()
    {
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.BUTTON,0.7f);
        gameManager.Stop();
    }
    
    public void Retry()
    {
        gameOverObj.Retry(this.gameObject);
    }


    public void GoTitle()
    {
        gameOverObj.ReturnTitle();
    }
}
