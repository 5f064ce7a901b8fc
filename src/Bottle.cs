/*
 * Keeps a bottle's beer sprite in step with the selected beer. It also plays a drop sound when the
 * bottle hits an object tagged "Bar" while sound is on, with that sound held off for four seconds
 * after the bottle wakes.
 */
using UnityEngine;

public class Bottle : MonoBehaviour {

	public AudioClip BottleDropSound;
	public SpriteRenderer beerSpr;
	private AudioSource audioSource;
	void Awake () {
		audioSource = GetComponent<AudioSource>();
		// The listener is removed in OnDestroy, so a destroyed bottle stops receiving SelectBeer
		// events.
		UFEventCenter.AddListener<BeerUnitData>(GalveRelEvent.SelectBeer, SelectBeerHandler);
		// Uses an already selected beer's sprite at once; later changes arrive through
		// SelectBeerHandler.
		if(UFSingleton<GameData>.Instance.selectedBeer != null){
			beerSpr.sprite =  UFSingleton<GameData>.Instance.selectedBeer.sprite;
		}
		//控制首次开始游戏时瓶子掉落时候的音效
		audioSource.enabled = false;
		Invoke ("RecoverAudio", 4);
	}
	void RecoverAudio(){
		audioSource.enabled = true;
	}
	void Start () {
	}
	void Update () {

	}

	void OnDestroy(){
		UFEventCenter.RemoveListener<BeerUnitData>(GalveRelEvent.SelectBeer, SelectBeerHandler);
	}
	void SelectBeerHandler(BeerUnitData data){
		beerSpr.sprite = data.sprite;
	}

	void OnCollisionEnter2D(Collision2D other)
	{
		if(other.gameObject.tag == "Bar" && AudioManager.soundOn){
			audioSource.PlayOneShot (BottleDropSound);
		}
	}
}
