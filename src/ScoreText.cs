/*
 * Writes the assigned Player's bottle count every frame, for example as "You Finished 7 Drinks".
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreText : MonoBehaviour {

	public Player Player;
	private Text text;

	void Awake () {
		this.text = GetComponent<Text>();
	}

	void Start () {
		
	}

	void Update () {
		this.text.text = string.Format("You Finished {0} Drinks", this.Player.Bottles.ToString());
	}
}
