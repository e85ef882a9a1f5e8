/*
 * Moves a collectible left each frame unless the game is stopped. When it touches the player, it
 * marks its number as collected, saves all flags, spawns a pickup effect and destroys itself.
 */
using UnityEngine;
using System.Collections;

public class CompItem : MonoBehaviour {
    public int compNo;
    public float speed;
    public GameObject getPref;

    GameManager gameManager;

    void Awake() {
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
    }

    public void SetSpeed(ArrayList data) {
        // These are unboxing casts, so data must hold an int and then a float in this order, as
        // PopGroundObject in Complete builds it.
        compNo = (int)data[0];
        speed = (float)data[1];
    }

	// Update is called once per frame
	void Update () {
		if(!gameManager.stop){
            transform.position = new Vector2(transform.position.x - speed, transform.position.y);
		}
	}

    void OnTriggerEnter2D(Collider2D other) {
        if (other.gameObject.tag == "player") {
            gameManager.compData[compNo] = true;
            PlayerPrefsX.SetBoolArray("compleate", gameManager.compData);
            GameObject obj = Instantiate(getPref);
            obj.GetComponent<GetObject>().ShowGet(other.gameObject);
            Destroy(this.gameObject);
        }
    }
}
