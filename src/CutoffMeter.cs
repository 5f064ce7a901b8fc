/*
 * Tracks misses on a child slider, with each Miss adding CutoffIncreasePerMiss to its value. When
 * the bartender text is hidden while the value is 100 or more, the lose sound plays and the
 * end-game panel appears.
 */
using UnityEngine;

public class CutoffMeter : MonoBehaviour {

	public float CutoffIncreasePerMiss;

	public BartenderText BartenderText;

	public GameObject EndGamePanel;

	public AudioClip BubbleSound;

	public AudioClip LoseSound;

	public AudioSource AdditionalSoundPlayer;

	public UnityEngine.UI.Slider Slider;

	void Awake () {
		this.Slider = this.GetComponentInChildren< UnityEngine.UI.Slider >();
	}

	void Start () {
		
	}
	
	void Update () {
		
	}

	public void Miss()
	{
		// The Slider clamps value to its own min and max, so the 100 check in HideBartenderText
		// can only pass if the slider's range reaches 100.
		Slider.value += CutoffIncreasePerMiss;
		CheckValue();
	}

	public void CheckValue()
	{
	}

	public void HideBartenderText()
	{
		this.BartenderText.Hide();

		if (Slider.value >= 100f)
		{
			AdditionalSoundPlayer.PlayOneShot(LoseSound);
			this.EndGamePanel.SetActive(true);
		}
	}
}
