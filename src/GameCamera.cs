/*
 * Sways the camera with the player's drunkenness and keeps two side colliders just outside the
 * screen edges. While the player is ready to grab, new random position and angle targets are
 * picked at set intervals, within limits that grow with Drunkiness; otherwise the targets return
 * to the origin. The camera eases toward its targets at a rate that also scales with Drunkiness,
 * and Reset snaps it straight back.
 */
using UnityEngine;

public class GameCamera : MonoBehaviour {

	public float DrunkMovementFrequency;
	public float DrunkRotationFrequency;

	public Vector2 MaxDistance;
	public float MaxRotationAngle;

	public BoxCollider2D LeftBound;
	public BoxCollider2D RightBound;
	private Vector3 targetDrunkPosition;
	private float targetDrunkAngle;

	private float lastDrunkMovementChange;
	private float lastDrunkRotationChange;

	private Player player;
	void Awake () {
		this.player = GameObject.FindObjectOfType<Player>();
	}
	void Start () {
		targetDrunkPosition = new Vector3(0f, 0f, -10f);
		this.lastDrunkMovementChange = Time.time;
		this.lastDrunkRotationChange = Time.time;
		this.targetDrunkAngle = 0f;

	}
	
	void Update () {
		// World width of the view, measured between the bottom-left and bottom-right viewport
		// corners.
		float screenWidth = Vector2.Distance(Camera.main.ViewportToWorldPoint(new Vector2(0, 0)), Camera.main.ViewportToWorldPoint(new Vector2(1, 0)));

		// Puts each bound half its own width past the screen edge. For example, a 10-unit screen
		// and a 2-unit collider give x = -5 - 1 = -6 on the left and +6 on the right.
		LeftBound.transform.localPosition = new Vector3(screenWidth / -2f - LeftBound.size.x / 2f, LeftBound.transform.localPosition.y, LeftBound.transform.localPosition.z);
		RightBound.transform.localPosition = new Vector3(screenWidth / 2f + RightBound.size.x / 2f, RightBound.transform.localPosition.y, RightBound.transform.localPosition.z);

		if (this.player.ReadyToGrab)
		{
			// The horizontal sway limit is half of Drunkiness * BG_SHAKE_SPEED and the vertical
			// limit a quarter of it. Targets keep z at -10 so the camera keeps its depth.
			this.MaxDistance = new Vector2(((this.player.Drunkiness * GameData.BG_SHAKE_SPEED) / 2f), ((this.player.Drunkiness * GameData.BG_SHAKE_SPEED) / 4f));

			if (Time.time - this.lastDrunkMovementChange >= this.DrunkMovementFrequency)
			{
				this.lastDrunkMovementChange = Time.time;
				this.targetDrunkPosition = new Vector3(Random.Range(this.MaxDistance.x * -1f, this.MaxDistance.x), Random.Range(this.MaxDistance.y * -1f, this.MaxDistance.y), -10f);
			}

			this.MaxRotationAngle = ((this.player.Drunkiness * GameData.BG_SHAKE_SPEED));

			if (Time.time - this.lastDrunkRotationChange >= this.DrunkRotationFrequency)
			{
				this.lastDrunkRotationChange = Time.time;
				this.targetDrunkAngle = Random.Range(this.MaxRotationAngle * -1f, this.MaxRotationAngle);
			}
		}
		else
		{
			this.targetDrunkPosition = new Vector3(0f, 0f, -10f);
			this.targetDrunkAngle = 0f;
		}

		// With Drunkiness 0 the lerp factor is 0, so the camera does not drift back by itself;
		// Reset is what returns it to the origin.
		this.transform.position = Vector3.Lerp(this.transform.position, this.targetDrunkPosition, Time.deltaTime * ((this.player.Drunkiness * GameData.BG_SHAKE_SPEED) / 15f));
		this.transform.rotation = Quaternion.Lerp(this.transform.rotation, Quaternion.Euler(0, 0, targetDrunkAngle), Time.deltaTime * ((this.player.Drunkiness * GameData.BG_SHAKE_SPEED) / 15f));
	}

	public void Reset()
	{
		this.transform.position = new Vector3(0f, 0f, -10f);
		this.transform.rotation = Quaternion.identity;
	}
}
