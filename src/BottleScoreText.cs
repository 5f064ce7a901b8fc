/*
 * Mirrors the bottle count of the first Player found at wake into this object's Text, every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class BottleScoreText : MonoBehaviour {

	private Player player;
	private Text text;

	void Awake () {
		this.player = GameObject.FindObjectOfType<Player>();
		this.text = GetComponent<Text>();
	}

	void Start () {
		
	}
	
	void Update () {

		this.text.text = this.player.Bottles.ToString();
	}
}
