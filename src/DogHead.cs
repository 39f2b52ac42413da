/*
 * A dog head that eats snowballs, swells its body in stages and, after the ninth ball, spits an
 * artefact out once. FixedUpdate checks absolute Time.time timers in priority order: the spit
 * moment, the end of the spit pose, head nods, the end of eating and eye blinks. OnTriggerEnter
 * pulls each locked snowball into the mouth and counts it; the nod animation calls RotationStop
 * when it ends. The two spit timers use zero to mean none is pending.
 */
using UnityEngine;
using System.Collections;

public class DogHead : Enemy
{
    public GameObject body;
    public GameObject artefact;
    public GameObject animatedHead;

    public Vector2 nextNodInterval;
    public Vector2 nodTimeInterval;
    public float nodAngel;

    DogNodStates nodState;
    float nextNodTime;
    float openEyeTime;
    float closeEyeTime;
    bool opened = true;

    void Start()
    {
        // The first blink comes 0.1 s after start.
        closeEyeTime = Time.time + 0.1f;
        nextNodTime = Time.time + Random.Range(nextNodInterval.x, nextNodInterval.y);
    }

    /// <summary>
    /// Called at the end of a nod animation; it frees the nod state and sets the next nod at a
    /// random delay in nextNodInterval.
    /// </summary>
    public void RotationStop()
    {
        nodState = DogNodStates.NOT_IN_NOD;
        nextNodTime = Time.time + Random.Range(nextNodInterval.x, nextNodInterval.y);
    }

    void Nod()
    {
        string animationName = (Random.value > 0.5f) ? "DogHeadRight" : "DogHeadLeft";
        animation.Play(animationName);
    }

    public int eatScore;
    public Vector2 mouthCenter;
    public float eatSpeed;
    public float eatTime;

    /// <summary>
    /// Balls eaten in the current round; counts 3, 6 and 9 switch the body sprite.
    /// </summary>
    int numberEated = 0;
    bool eating = false;

    float stopEatingTime;

    /// <summary>
    /// Time of the pending spit, or 0 when none is pending.
    /// </summary>
    float plevokTime = 0.0f; 
    float plevokStopTime = 0.0f;
    /// <summary>
    /// Once true, a later ninth ball only resets the body and no second artefact is made.
    /// </summary>
    bool artefactPulled = false;
    public Vector2 targetPosition;
	public AudioClip spitSound;
	
	tk2dAnimatedSprite _bodyAnim; 
	/// <summary>
	/// Fetches the body sprite on first use and caches it.
	/// </summary>
	public tk2dAnimatedSprite bodyAnim
	{ 
		get 
		{ 
			if (_bodyAnim == null)
				_bodyAnim = body.GetComponent<tk2dAnimatedSprite>(); 
			
			D.Assert(_bodyAnim);
			return _bodyAnim; 
		} 
	}
  
	tk2dAnimatedSprite _animatedHeadAnim; 
	public tk2dAnimatedSprite animatedHeadAnim
	{ 
		get 
		{ 
			if (_animatedHeadAnim == null)
				_animatedHeadAnim = animatedHead.GetComponent<tk2dAnimatedSprite>(); 
			
			D.Assert(_animatedHeadAnim);
			return _animatedHeadAnim; 
		} 
	}
	
    DogStates state = DogStates.NO_PUT_ON_WEIGHT;

    void FixedUpdate()
    {
        // The spit fires once, 0.4 s after the ninth ball, and returns so nothing else runs this
        // step.
        if (plevokTime != 0f && Time.time > plevokTime)
        {
            plevokTime = 0f;
            if (!artefactPulled)
            {
                animatedHeadAnim.Play("dog_head_plevok");
                plevokStopTime = Time.time + 0.5f;
				PlayAudioSource(spitSound);
				// The artefact is placed at the mouth in the dog's local space, then moved under
				// the dog's parent; that reparenting keeps its world spot, so it starts at the
				// mouth but flies in the parent's space.
				var artefactInst = Instantiate(artefact) as GameObject;
                artefactInst.transform.parent = enemyTransform; 
                artefactInst.transform.localPosition = new Vector3(mouthCenter.x, mouthCenter.y, -0.01f);
                artefactInst.transform.localScale = new Vector3(0.1f, 0.1f, 1f);
                artefactInst.transform.localRotation = new Quaternion(0f, 0f, -6f, 1f);
                artefactInst.transform.parent = enemyTransform.parent;
                // Flies the artefact to targetPosition, keeping its current z, with the FlyOut
                // clip ending in FlyOutStopped.
                AnimationFactory.FlyXYZRotateXYZWScaleXYZ(
                    artefactInst,
                    new Vector3(targetPosition.x, targetPosition.y, artefactInst.transform.localPosition.z), 1f,
                    new Quaternion(0f, 0f, Mathf.PI, 1f),
                    new Vector3(1f, 1f, 1f),
                    "FlyOut",
                    "FlyOutStopped");
                artefactPulled = true;
            }
            else
            {
                // The artefact is already out, so the body returns to its first stage and the
                // count restarts.
                bodyAnim.Play("dog_body_1");
                numberEated = 0;
            }
            return;
        }
        else if (plevokStopTime != 0f && Time.time > plevokStopTime)
        {
            // 0.5 s after the spit, head and body go back to their first looks and the count
            // restarts.
            animatedHeadAnim.Play("dog_head");
            plevokStopTime = 0f;
            bodyAnim.Play("dog_body_1");
            state = DogStates.NO_PUT_ON_WEIGHT;
            numberEated = 0;
            return;
        }

        if (nodState == DogNodStates.NOT_IN_NOD && Time.time > nextNodTime)
        {
            // A nod starts only when none is running, and the state stays off NOT_IN_NOD until
            // RotationStop.
            nodState = DogNodStates.NOD_BEGIN;
            Nod();
        }

        if (eating)
        {
            if (Time.time > stopEatingTime)
            {
                // When eating time runs out, the mouth closes and every snowball held under the
                // dog is destroyed.
                eating = false;
                animatedHeadAnim.Play("dog_head");
                for (int i = 0; i < snowBalls.Count; i++)
                    Destroy(snowBalls[i] as GameObject);
                snowBalls.Clear();
            }
        }
        else
        {
            // Blinks run only while not eating: the eye stays shut 0.1 to 0.3 s, then stays open
            // 0.2 to 0.4 s at 30% odds or 3 to 5 s otherwise.
            if (!opened && openEyeTime < Time.time)
            {
                animatedHeadAnim.Play("dog_head");
                opened = true;
                closeEyeTime = Time.time + (Random.value > 0.7f ? Random.Range(0.2f, 0.4f) : Random.Range(3f, 5f));
            }

            if (opened && Time.time > closeEyeTime)
            {
                animatedHeadAnim.Play("dog_head_closed_eye");
                opened = false;
                openEyeTime = Time.time + Random.Range(0.1f, 0.3f);
            }
        }
    }

    /// <summary>
    /// Snowballs pulled into the mouth and not yet destroyed.
    /// </summary>
    ArrayList snowBalls = new ArrayList();
    public override void OnHit()
    {
		animatedHeadAnim.Play("dog_head_opened_mouth");

		// Eating scores only once the artefact has been spat.
		if (artefactPulled)
		{
			AddScore(eatScore);
		}
	}
	
	public override void OnTriggerEnter(Collider collider)
    {
        if (!hitable)
            return;

        if (die)
            return;

        SnowBall ball = collider.GetComponent<SnowBall>();
        
        if (ball != null)
        {
            // Only a ball whose TryLock returns true is eaten; otherwise nothing happens.
            if (ball.TryLock())
            {	
				OnPlayHitSound(); 
                OnHit();
                // The ball's animation and collider are stopped and it is parented to the dog so
                // it flies to mouthCenter in the dog's space.
                ball.animation.Stop();
                ball.collider.enabled = false;
                ball.transform.parent = enemyTransform;
                AnimationFactory.FlyXYZRotateXYZWScaleXYZ(
                    ball.gameObject,
                    new Vector3(mouthCenter.x, mouthCenter.y, 0.01f),
                    eatSpeed,
                    ball.snowBallTransform.localRotation,
                    ball.snowBallTransform.localScale, "DogEating", null);
                snowBalls.Add(ball.gameObject);
                eating = true;
                // Each ball pushes the end of eating out again, e.g. eatTime 1 with balls at 5 and
                // 5.5 s eats until 6.5 s.
                stopEatingTime = Time.time + eatTime;
                if (state == DogStates.NO_PUT_ON_WEIGHT)
                {
                    numberEated++;

                    // Example: balls 1 and 2 keep dog_body_1, the 3rd shows dog_body_2, the 6th
                    // dog_body_3, and the 9th dog_body_4 with the spit set for 0.4 s later.
                    switch (numberEated)
                    {
                        case 3:
                            bodyAnim.Play("dog_body_2");
                            break;

                        case 6:
                            bodyAnim.Play("dog_body_3");
                            break;

                        case 9:
                            bodyAnim.Play("dog_body_4");
							AchieveCounter.SetAchievePassed(AchieveCounter.Achieves_E02L00.DogSpit, gameObject);
							
                            plevokTime = Time.time + 0.4f; 
                            break;
                    }
                }
            }
        }
        else
            OnHitOther(collider);
    }
}
