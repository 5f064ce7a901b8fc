/*
 * Runs the hand that grabs bottles: joystick events set a move direction, Update moves and shakes
 * the hand, and a grab is judged when the stick is released. A release over a bottle counts a
 * drink, raises drunkenness and attaches the hand to the bottle; after one second the bottle is
 * destroyed and the next one spawns. A release elsewhere adds miss progress, and the game ends
 * once that reaches 3. Counters change through setters that broadcast events, and GameStart,
 * GameRestart and GameEnd all call ResetGame.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using DG.Tweening;

public class Player : MonoBehaviour {

	public float currentBeerDegree;
	public float Drunkiness;
	public int Bottles;
	public GameObject OverBeerOutline;
	public GameObject MissOutline;
	public GameObject GrabOutline;
	[Header("Runtime")]
	public bool OverBeerBottle;
	public bool ReadyToGrab;
	public float DrunkMovementFrequency;

	public float InputMoveSpeed;

	public float GrabCooldown;

	public Transform BottleSpawn;

	public Sprite HandSprite;
	public Sprite HandMissSprite;
	public Sprite HandGrabSprite;

	public Transform BottlePrefab;
	public Transform BottleTransform;
	private Vector3 targetPosition;
	private Vector3 targetDrunkOffset;
	private float lastDrunkMovementChange;
	public Vector2 touchPosition;
	/// <summary>
	/// One-shot grab trigger: set by a joystick release or RunAnimatorStop, and cleared by Update
	/// when it resolves the grab.
	/// </summary>
	private bool returnCode;

	public float MissProgress;
	public CutoffMeter CutoffMeter;
	public GameObject EndGamePanel;

	public AudioSource MusicPlayer;
	public AudioClip MissSound;
	public AudioClip GrabSound;
	public GameCamera GameCamera;

	private SpriteRenderer spriteRenderer;
	private AudioSource audioSource;

	public Vector2 boundPos1;
	public Vector2 boundPos2;
	/// <summary>
	/// True from the miss that reaches 3 until GameEnd runs. While it is set, Update does nothing
	/// and no second GameEnd is scheduled.
	/// </summary>
	bool waitingForEnd;
	void Awake () {
		this.spriteRenderer = GetComponent<SpriteRenderer>();
		this.audioSource = GetComponent<AudioSource>();

		this.MusicPlayer.enabled = false;
		Invoke ("EnableMusic", 4);

		returnCode = false;
		UFEventCenter.AddListener<Vector2>(GalveRelEvent.JoyStickOnMove, JoyStickOnMoveHandler);
		UFEventCenter.AddListener(GalveRelEvent.JoyStickOnUp, JoyStickOnUpHandler);
		UFEventCenter.AddListener (GalveRelEvent.GameRestart, GameRestartHandler);
		UFEventCenter.AddListener (GalveRelEvent.GameStart, GameStartHandler);
		UFEventCenter.AddListener<BeerUnitData> (GalveRelEvent.SelectBeer, SelectBeerHandler);
		UFEventCenter.AddListener<bool> (GalveRelEvent.SoundChange, SoundChangeHandler);
		UFEventCenter.AddListener<bool> (GalveRelEvent.MusicChange, MusicChangeHandler);
		UFEventCenter.AddListener (GalveRelEvent.GameEnd, GameEndHandler);

		UFEventCenter.AddListener (GalveRelEvent.TempStopMusic, TempStopMusicHandler);
		UFEventCenter.AddListener (GalveRelEvent.RecoverMusic, RecoverMusicHandler);

		// Corners of the orthographic view. ClampPosition treats boundPos1 as the left and top
		// limit and boundPos2 as the right and bottom limit.
		Vector2[] pos = UFUnityTools.GetOrthCameraViewPoints (Camera.main);
		this.boundPos1 = pos [0];
		this.boundPos2 = pos [2];
	}
	void EnableMusic(){
		MusicPlayer.enabled = true;   
	}
	void OnDestroy(){
		UFEventCenter.RemoveListener<Vector2>(GalveRelEvent.JoyStickOnMove, JoyStickOnMoveHandler);
		UFEventCenter.RemoveListener(GalveRelEvent.JoyStickOnUp, JoyStickOnUpHandler);
		UFEventCenter.RemoveListener (GalveRelEvent.GameRestart, GameRestartHandler);
		UFEventCenter.RemoveListener (GalveRelEvent.GameStart, GameStartHandler);
		UFEventCenter.RemoveListener<BeerUnitData>(GalveRelEvent.SelectBeer, SelectBeerHandler);
		UFEventCenter.RemoveListener<bool> (GalveRelEvent.SoundChange, SoundChangeHandler);
		UFEventCenter.RemoveListener<bool> (GalveRelEvent.MusicChange, MusicChangeHandler);
		UFEventCenter.RemoveListener (GalveRelEvent.GameEnd, GameEndHandler);

		UFEventCenter.RemoveListener (GalveRelEvent.TempStopMusic, TempStopMusicHandler);
		UFEventCenter.RemoveListener (GalveRelEvent.RecoverMusic, RecoverMusicHandler);
	}
	void JoyStickOnMoveHandler(Vector2 position){
		touchPosition = position;
	}
	void JoyStickOnUpHandler(){
		touchPosition.x = 0;
		touchPosition.y = 0;
		// Releasing the stick stops movement and arms a grab attempt for the next Update.
		returnCode = true;
	}
	void GameRestartHandler(){
		ResetGame ();
	}
	void GameStartHandler(){
		ResetGame ();

	}
	void GameEndHandler(){
		ResetGame ();
	}
	void TempStopMusicHandler(){
		MusicPlayer.enabled = false;
	}
	void RecoverMusicHandler(){
		Debug.Log ("RecoverMusicHandler");
		MusicPlayer.enabled = true;
	}
	void SelectBeerHandler(BeerUnitData data){
		this.currentBeerDegree = data.degree;
	}
	void SoundChangeHandler(bool soundOn){
		
	}
	void MusicChangeHandler(bool musicOn){
		this.MusicPlayer.mute = !musicOn;
	}
	void Start () {
		// Start also resets, so the first round begins with zeroed counters and a spawned bottle
		// without needing a GameStart event.
		this.ResetGame();
		MusicChangeHandler (AudioManager.musicOn);
	}

	public void SetMissProgress(float progress)
	{
		this.MissProgress = progress;
		UFEventCenter.BroadCast<float>(GalveRelEvent.MissProgress, progress);
		// Example: if MISS_ADDED_PROGRESS were 1, the third miss brings progress to 3 and GameEnd
		// runs one second later.
		if (progress >= 3 && !waitingForEnd) {
			waitingForEnd = true;
			Invoke ("GameEnd", 1);
		}
	}


	//monitor end of game state
	void GameEnd(){
		UFSingleton<UFUIManager>.Instance.ShowUIForm(UIFormName.GameEndForm);
		GameEndArgs args = new GameEndArgs();
		// Bottles is read before broadcasting GameEnd, because this object's own GameEnd handler
		// calls ResetGame, which sets Bottles back to 0.
		int amount = this.Bottles;
		if (amount > UFSingleton<GameData>.Instance.GetBestScore()){
			UFSingleton<GameData>.Instance.SetBestScore(amount);
			args.bestScore = true;
		}
		args.score = amount;
		args.miss = 0;
		UFEventCenter.BroadCast(GalveRelEvent.GameEnd);
		UFEventCenter.BroadCast(GalveRelEvent.GameEndArgs, args);
		UFSingleton<AudioManager>.Instance.PlayAudio("GameLose");
		RunAnimatorStop ();
		// Cleared last, so Update resumes only after ResetGame has already prepared a new round.
		waitingForEnd = false;
	}

	public void SetDrunkiness(float value)
	{
		this.Drunkiness =  value;
		// Only the upper bound is enforced; a value above DRUNKINESS_MAX is stored and broadcast
		// as DRUNKINESS_MAX.
		if (this.Drunkiness > GameData.DRUNKINESS_MAX)
		{
			Drunkiness = GameData.DRUNKINESS_MAX;
		}
		UFEventCenter.BroadCast<float>(GalveRelEvent.Drunkiness, Drunkiness);
	}
	private void SetBottles(int value)
	{
		this.Bottles =  value;
		UFEventCenter.BroadCast<int>(GalveRelEvent.Bottles, Bottles);
	}
	public void RunAnimatorOpen()
	{
		Debug.Log ("RunAnimatorOpen");
	}
	//When move up right joytick
	public void MoveInRightJoyStick(Vector2 weizhi){
	}
	public void RunAnimatorStop()
	{
		Debug.Log ("RunAnimatorStop");
		this.touchPosition.x = 0;
		this.touchPosition.y = 0;
		returnCode = true;
	}

	private void ClampPosition()
	{
		float xPos = Mathf.Clamp(this.transform.position.x, boundPos1.x, boundPos2.x);
		float yPos = Mathf.Clamp(this.transform.position.y, boundPos2.y, boundPos1.y);
		float zPos = this.transform.position.z;

		this.transform.position = new Vector3(xPos, yPos, zPos);
	}
	void Update () {
		if(waitingForEnd){
			return;
		}
		if (this.ReadyToGrab && this.MissProgress<100f)
		{
			float moveX = touchPosition.x;
			float moveY = touchPosition.y;
			if(waitingForEnd){
				moveX = 0;
				moveY = 0;
			}
			if (moveX != 0f || moveY != 0f)
			{
				var pos = new Vector3 (moveX, moveY, 0);
				// The direction is normalized, so a small push such as (0.3, 0) and a full push
				// (1, 0) both aim one HAND_SPEED step to the right.
				this.targetPosition = this.transform.position + (pos.normalized * GameData.HAND_SPEED);
			}
			else
			{
				this.targetPosition = this.transform.position;
			}
			this.transform.position = Vector3.Lerp(this.transform.position, this.targetPosition, Time.deltaTime * this.InputMoveSpeed);
		}

		if (this.ReadyToGrab && this.MissProgress<100f)
		{
			// Set after this frame's movement, so the new speed applies from the next frame. At
			// Drunkiness 0 it is 3, and it grows as the player gets drunker.
			this.InputMoveSpeed = this.Drunkiness + 3f;

			if (Time.time - this.lastDrunkMovementChange >= this.DrunkMovementFrequency)
			{
				this.lastDrunkMovementChange = Time.time;
				// Picks a new random unit-length shake direction every DrunkMovementFrequency
				// seconds.
				this.targetDrunkOffset = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0)
					.normalized;
			}
		}
		else
		{
			this.targetDrunkOffset = Vector3.zero;
		}
		// The shake step scales with Drunkiness * HAND_SHAKE_SPEED, so at Drunkiness 0 the hand
		// does not shake.
		this.transform.position = Vector3.Lerp(this.transform.position, this.transform.position + this.targetDrunkOffset, Time.deltaTime * Drunkiness * GameData.HAND_SHAKE_SPEED);
		this.OverBeerOutline.SetActive(this.OverBeerBottle && this.ReadyToGrab);

		if(this.ReadyToGrab && this.MissProgress<100f && this.returnCode){
			returnCode = false;
			if (this.OverBeerBottle)
			{
				this.ReadyToGrab = false;

				this.SetBottles(this.Bottles + 1);
				// Drunkiness is recomputed from the count, not added to. For example, 10 bottles
				// give 0.5 * DRUNK_SPEED * currentBeerDegree before the cap.
				this.SetDrunkiness((this.Bottles / 20f) * GameData.DRUNK_SPEED * this.currentBeerDegree);
				this.spriteRenderer.sprite = this.HandGrabSprite;
				this.GrabOutline.SetActive(true);

				// Parenting with worldPositionStays false makes the fixed offset below relative to
				// the bottle.
				this.transform.SetParent(this.BottleTransform, false);

				this.transform.localPosition = new Vector3(0.52f, -2.08f, 0f);
				transform.localRotation = Quaternion.identity;

				if(AudioManager.soundOn){
					audioSource.PlayOneShot (GrabSound);
				}

				// After one second, ResetHand detaches the hand, destroys this bottle and spawns
				// the next one.
				this.Invoke("ResetHand", 1f);
			}
			else
			{
				this.ReadyToGrab = false;

				this.spriteRenderer.sprite = this.HandMissSprite;
				this.MissOutline.SetActive(true);

				this.SetMissProgress (this.MissProgress + GameData.MISS_ADDED_PROGRESS);

				if(AudioManager.soundOn){
					audioSource.PlayOneShot (MissSound);
				}
				// A miss leaves the hand in place; after 0.75 seconds ResetGrab restores the
				// sprite and readiness.
				this.Invoke("ResetGrab", 0.75f);
			}
		}

		// While attached, the hand is pinned back to the offset every frame, undoing the shake
		// step above.
		if (this.CatchBottle())
		{
			this.transform.localPosition = new Vector3(0.52f, -2.08f, 0f);
		}

		// Runs last, in world space, so the final position each frame lies within the camera's
		// corners.
		ClampPosition ();
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.gameObject.tag == "Bottle")
		{
			this.OverBeerBottle = true;
			// BottleTransform keeps the last bottle entered even after OnTriggerExit2D clears
			// OverBeerBottle.
			this.BottleTransform = other.transform;
		}
	}

	void OnTriggerExit2D(Collider2D other)
	{
		if (other.gameObject.tag == "Bottle")
		{
			this.OverBeerBottle = false;
		}
	}

	public void ResetGrab()
	{
		this.spriteRenderer.sprite = this.HandSprite;
		this.MissOutline.SetActive(false);

		this.ReadyToGrab = true;
	}

	public void ResetHand()
	{
		this.ResetGrab();
		this.GrabOutline.SetActive(false);
		this.transform.SetParent(null);

		// BottleTransform is null until a bottle has first been touched.
		if (this.BottleTransform != null)
		{
			Destroy(this.BottleTransform.gameObject);
		}

		// Puts the hand back at a fixed world position and scale before a fresh bottle spawns at
		// BottleSpawn.
		this.transform.position = new Vector3(3.5f, -2f, 0f);
		this.transform.localScale = new Vector3(0.6f, 0.6f, 1f);
		this.targetPosition = this.transform.position;
		this.transform.localRotation = Quaternion.identity;
		this.SpawnBottle();
	}

	public void ResetGame()
	{
		this.SetBottles(0);
		this.SetMissProgress(0f);
		// Old bottles are cleared before ResetHand spawns the new one.
		foreach (GameObject bottle in GameObject.FindGameObjectsWithTag("Bottle"))
		{
			Destroy(bottle);
		}
		this.targetPosition = this.transform.position;
		this.targetDrunkOffset = Vector3.zero;
		this.SetDrunkiness(0f);
		this.lastDrunkMovementChange = Time.time;
		this.OverBeerBottle = false;
		this.ReadyToGrab = true;

		this.ResetHand();

		this.GameCamera.Reset();
		this.EndGamePanel.SetActive(false);
		this.MusicPlayer.Play();
	}

	public void SpawnBottle()
	{
		GameObject.Instantiate<Transform>(this.BottlePrefab, this.BottleSpawn.position, Quaternion.identity);
	}

	private bool CatchBottle()
	{
		// The hand counts as holding a bottle exactly while it has a parent; ResetHand sets the
		// parent to null.
		return this.transform.parent != null;
	}
}
