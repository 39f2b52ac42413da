/*
 * Runs the cage-rescue sequence. The cage ignores hits until EventOccurred has been called three
 * times, and a hit then lowers it by fallTo over 2 s. When the fall ends, CageFallStop swaps the
 * intact bars, chain and prisoner for the broken cage and a rescued prisoner, and awards the
 * score. Half a second later, FixedUpdate shows particles, shrinks both away and destroys the
 * cage.
 */
using UnityEngine;

enum PrisonerCageState { WAIT_DEATH, FALLED, FADEOUT };

public class PrisonerCage : Enemy {
	public GameObject rescuedPrisoner;
	private GameObject rescuedPrisonerClone;
	public GameObject prisoner; //Инстанциируемый заключенный в клетке
	public GameObject cageBroken; //Сломанная клетка
	public GameObject backSide; //Задняя часть решетки
	public GameObject frondSide; //Передняя часть решетки
	public GameObject chain; //Цепь
	public float fallTo; //На сколько опуститься клетка
	public AudioClip freedomSound;
	
	private float timeToFadeOut;
	private int scenarioEventsCount = 3; //Кол-во скриптовых событий, нужных для того, чтоб клетку можно было сбить
	private PrisonerCageState state;
	/// <summary>
	/// Delay in seconds between the cage landing and its fade-out; the value is shared by every
	/// cage.
	/// </summary>
	private static float pauseFreedom = 0.5f; 

	// Use this for initialization
	void Start () {
		D.Assert(prisoner != null);
        D.Assert(cageBroken != null);
        D.Assert(backSide != null);
	    D.Assert(frondSide != null);
	    D.Assert(chain != null);
		// Hits stay blocked until enough scenario events enable the collider.
		collider.enabled = false;
	}
	
	public void EventOccurred() {
		scenarioEventsCount -= 1;
		// The count is checked with ==, so calls past the third leave it negative and do not
		// re-enable the collider after OnHit turns it off.
		if (scenarioEventsCount == 0) {
			collider.enabled = true;
		}
	}
	
	public override void OnHit() {
		AchieveCounter.SetAchievePassed(AchieveCounter.Achieves_E02L00.PrisonerFreedom, gameObject);			
		collider.enabled = false;
		animation.Stop();
		AnimationFactory.FlyXYZRotateXYZWScaleXYZ(gameObject, new Vector3(enemyTransform.localPosition.x, enemyTransform.localPosition.y + fallTo, enemyTransform.localPosition.z), 2f, enemyTransform.localRotation, enemyTransform.localScale, "CageFall", "CageFallStop");
	}
	
	void FixedUpdate() {
		// state starts as WAIT_DEATH, so nothing runs until CageFallStop sets FALLED; FADEOUT then
		// ends the checks.
		if (state != PrisonerCageState.FALLED) return;
		if (Time.time > timeToFadeOut) {
			state = PrisonerCageState.FADEOUT;
			ParticleFactory.ShowParticle(gameObject, ParticleType.BLUE_PARTICLE, new Vector3(0, -0.9f, 0));
			AnimationFactory.Scale(rescuedPrisonerClone, new Vector3(0f, 0f, 0f), 0.6f, "FadeOut");
			AnimationFactory.Scale(cageBroken, new Vector3(0f, 0f, 0f), 0.6f, "FadeOut");
			Destroy(gameObject, 0.5f);
		}
	}
	
	public void CageFallStop() {
		this.PlayAudioClip(freedomSound);
		rescuedPrisonerClone = Instantiate(rescuedPrisoner) as GameObject;
		rescuedPrisonerClone.transform.parent = prisoner.transform.parent;
		rescuedPrisonerClone.transform.localPosition = cageBroken.transform.localPosition;
		cageBroken.SetActiveRecursively(true);
		backSide.SetActiveRecursively(false);
		frondSide.SetActiveRecursively(false);
		chain.SetActiveRecursively(false);
		prisoner.SetActiveRecursively(false);
		AddScore(deathScore);
		state = PrisonerCageState.FALLED;
		timeToFadeOut = Time.time + pauseFreedom;
	}
	
	
}
