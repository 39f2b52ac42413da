/*
 * Runs the castle bonus as a state machine, NONE → ZOOM → BONUS → ZOOM_OUT → NONE. StartBonus
 * pauses music, saves the player's position and movement limits, moves the player to the castle
 * door and starts zooming the camera in. When the zoom ends, the camera size returns, player and
 * manager move to the bonus scene and the game controller starts a timed bonus. Once
 * theDurationBonus seconds pass, everything saved is restored. The camera then snaps to a tight
 * size and zooms back out before music resumes. The Gopher and WickedCanon are hidden for the
 * bonus and shown again afterward.
 */
using UnityEngine;

public class CastleBonusManager : Enemy
{
	public Vector3 theBonusScenePosition;
	public Vector3 theMaxSceneBonusBound;
	public Vector3 theMinSceneBonusBound;
	public Vector3 theCastleDoor;
	private int theDurationBonus = 30;
	public float theDurationZoom = 0.8f;
	public AudioClip castleEntranceSound;
	public AudioClip castleBackgroundSound;

	/// <summary>
	/// The camera size that a zoom-in heads toward and that a zoom-out starts from.
	/// </summary>
	private static float zoomLimit = 0.05f; 
	private float timeStartBonus;
	private Vector3 prevMaxLimit;
	private Vector3 prevMinLimit;
	private Vector3 prevPlayerPosition;
	private Vector3 prevManagerPosition;
	
	private TouchController player;
	private GameController gameController;
	
	private States state;
	private float zoomPrev;
	private float timeZoom;
	private float speedSoom;
	
	private PlanSnowmanInCageManager planSnowmanInCageManager;
	private enum States {
		NONE,
		ZOOM,
		ZOOM_OUT,
		BONUS};
	
	// Use this for initialization
	void Start ()
	{
		this.state = States.NONE;
		this.gameController = FindObjectOfType (typeof(GameController)) as GameController;
		this.planSnowmanInCageManager = FindObjectOfType (typeof(PlanSnowmanInCageManager)) as PlanSnowmanInCageManager;
		D.Assert(this.planSnowmanInCageManager != null);
	}
		
	void FixedUpdate ()
	{
		switch(state) {
			case States.ZOOM:
				// The size shrinks at a constant speed. It reaches about zoomLimit when
				// theDurationZoom ends.
				Camera.main.orthographicSize -=  speedSoom * Time.deltaTime;
				
				if(this.timeZoom < Time.time) {
					this.state = States.BONUS;
					// The zoomed-in size is dropped at once. The bonus scene is shown at the size
					// the camera had before.
					Camera.main.orthographicSize = zoomPrev;
					this.timeStartBonus = Time.time;
					this.gameController.StartBonusInCastle (theDurationBonus);				
					player.transform.position = theBonusScenePosition;
					// The manager sits 7 units deeper than the bonus scene point.
					this.transform.position = new Vector3 (theBonusScenePosition.x, theBonusScenePosition.y, theBonusScenePosition.z + 7);
					PlayAudioSource(castleBackgroundSound);
				}
			break;
			
			case States.BONUS:
			    // Zero means no bonus is running. This keeps the exit steps from running more than
			    // once.
			    if(this.timeStartBonus != 0f && this.timeStartBonus + theDurationBonus < Time.time) {
					StopAudioSource();
					this.planSnowmanInCageManager.DeactivatePlanSnowManInCage();
					this.timeStartBonus = 0f;
					this.state = States.ZOOM_OUT;
					timeZoom = Time.time + this.theDurationZoom;
					this.gameController.StopBonusInCastle();		
					player.minLimit = prevMinLimit;
					player.maxLimit = prevMaxLimit;
					this.player.transform.position = prevPlayerPosition;
					this.transform.position = prevManagerPosition;
					// Zoom-out starts from the tight size, so the return plays as a zoom away from
					// the castle.
					Camera.main.orthographicSize = zoomLimit;
					
					Gopher gopher = FindObjectOfType(typeof(Gopher)) as Gopher;
					if (gopher != null) {
						gopher.gameObject.renderer.enabled = true;
					}
			
					WickedCanon wickedCanon = FindObjectOfType(typeof(WickedCanon)) as WickedCanon;
					if (wickedCanon != null) {
						wickedCanon.gameObject.renderer.enabled = true;
					}
				}
			break;
			
			case States.ZOOM_OUT:
				// The size grows at the same speed used for zoom-in, then snaps exactly to the
				// saved size.
				Camera.main.orthographicSize +=  speedSoom * Time.deltaTime;
				 
				if(this.timeZoom < Time.time) {
					Camera.main.orthographicSize = zoomPrev;
					this.state = States.NONE;
					// Pairs with PauseAll in StartBonus. Music is off from the start of the bonus
					// until the zoom-out ends.
					MusicFx.UnpauseAll();
				}				
			break;
		}
	}
	
	public void StartBonus()
	{
		MusicFx.PauseAll();
		
		// The entrance sound gets its own audio object under the manager, so the manager's own
		// audio source stays free for the background loop.
		GameObject soundObject = new GameObject();
		soundObject.transform.parent = this.transform;
		soundObject.transform.localPosition = Vector3.zero;
		soundObject.AddComponent(typeof(AudioSource));
		soundObject.AddComponent(typeof(AudioFx));
		AudioFx.PlayAudioSource(soundObject,castleEntranceSound);

		this.planSnowmanInCageManager.InitPlanSnowManInCage();
		
		this.player = FindObjectOfType (typeof(TouchController)) as TouchController;
		// These values must be read before they are overwritten below, because the BONUS exit puts
		// them back.
		this.prevManagerPosition = this.transform.position;
		this.prevPlayerPosition = player.transform.position;
		this.prevMinLimit = player.minLimit;
		this.prevMaxLimit = player.maxLimit;
		player.minLimit = theMinSceneBonusBound;
		player.maxLimit = theMaxSceneBonusBound;
		player.transform.position = new Vector3(this.theCastleDoor.x, this.theCastleDoor.y, this.prevPlayerPosition.z);
		state = States.ZOOM;
		zoomPrev = Camera.main.orthographicSize;
		timeZoom = Time.time + theDurationZoom;
		// Example: from size 5 toward 0.05 over 0.8 seconds, the speed is 4.95 / 0.8 ≈ 6.19 units
		// per second.
		speedSoom = Mathf.Abs(Camera.main.orthographicSize - zoomLimit) / theDurationZoom;
		
		Gopher gopher = FindObjectOfType(typeof(Gopher)) as Gopher;
		if (gopher != null) {
			gopher.gameObject.renderer.enabled = false;
		}

		WickedCanon wickedCanon = FindObjectOfType(typeof(WickedCanon)) as WickedCanon;
		if (wickedCanon != null) {
			wickedCanon.gameObject.renderer.enabled = false;
		}
		
		var snowAnims = FindObjectsOfType(typeof(CamSnowAnim)) as CamSnowAnim[];
		foreach (CamSnowAnim snowAnim in snowAnims) {
			snowAnim.gameObject.active = false;
		}
	}
}
