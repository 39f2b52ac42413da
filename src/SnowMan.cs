/*
 * Drives a walking snowman enemy and its deaths. WALK is the enum's first value, so a new instance
 * walks: Start builds a legacy clip that carries it across the screen, changing depth and scale,
 * and destroys it when the clip ends. Hits choose a sprite death clip from where the ball struck
 * or from a random roll. Death scores once, schedules destruction after one second and gives near
 * snowmen a short drift in z.
 */
using UnityEngine;

public class SnowMan : Enemy {
    /// <summary>
    /// Sets how long x and y are held in the fall-away clip; z uses its own 0.6 s.
    /// </summary>
    private static float timeToFallBack = 0.3f;
    private SnowmanState state;

    public float Speed { get; set; }
    public float DeltaYPosition { get; set; }
    public float DeltaZPosition { get; set; }
    public float DeltaScale { get; set; }
    public bool UseEasyInOutX { get; set; }
    public bool UseEasyInOutY { get; set; }

    public AudioClip[] deathSounds;

    public float leftStop;
    public float rightStop;

    private GameObject obj;

    public SnowmanState GetState() {
        return state;
    }

    void Start() {        
        if (state == SnowmanState.WALK)
            Walk();
    }

    public void Walk() {
        animation.Stop();
        Anim.Play("walk", Random.Range(0.0f, 10.0f));
                
        // A zero speed would make the walk time infinite in PlayWalkAnimation, so it falls back to
        // 1.
        if (Speed == 0)
            Speed = 1.0f;

        PlayWalkAnimation();
    }

    public void PlayWalkAnimation() {
        // This compares the quaternion's y component, so an unrotated snowman heads to x = -9 and
        // a turned one to 9.
        float target = transform.localRotation.y == 0.0f ? -9.0f : 9.0f;
        // Horizontal speed drops with depth. For example, Speed 1 at z 4 gives 0.5, so walking
        // from x 1 to -9 takes 20 s.
        float xSpeed = (Speed * 2.0f) / transform.position.z;
        float path = Mathf.Abs(target - transform.localPosition.x);
        float time = Mathf.Abs(path / xSpeed);

        AnimationCurve x = UseEasyInOutX ? AnimationCurve.EaseInOut(0.0f, transform.localPosition.x, time, target) : AnimationCurve.Linear(0.0f, transform.localPosition.x, time, target);
        AnimationCurve y = UseEasyInOutY ? AnimationCurve.EaseInOut(0.0f, transform.localPosition.y, time, transform.localPosition.y + DeltaYPosition) : AnimationCurve.Linear(0.0f, transform.localPosition.y, time, transform.localPosition.y + DeltaYPosition);
        AnimationCurve z = AnimationCurve.Linear(0.0f, transform.localPosition.z, time, transform.localPosition.z + DeltaZPosition);

        AnimationCurve scaleX = AnimationCurve.Linear(0.0f, transform.localScale.x, time, transform.localScale.x + DeltaScale);
        AnimationCurve scaleY = AnimationCurve.Linear(0.0f, transform.localScale.y, time, transform.localScale.y + DeltaScale);
        AnimationCurve scaleZ = AnimationCurve.Linear(0.0f, transform.localScale.z, time, transform.localScale.z + DeltaScale);

        AnimationClip clip = new AnimationClip();

        clip.SetCurve("", typeof(Transform), "localPosition.x", x);
        clip.SetCurve("", typeof(Transform), "localPosition.y", y);
        clip.SetCurve("", typeof(Transform), "localPosition.z", z);

        clip.SetCurve("", typeof(Transform), "localScale.x", scaleX);
        clip.SetCurve("", typeof(Transform), "localScale.y", scaleY);
        clip.SetCurve("", typeof(Transform), "localScale.z", scaleZ);

        clip.name = "walk";

        // Fires at the clip's full length, removing the snowman when it reaches its target x.
        AnimationEvent dieEvent = new AnimationEvent();
        dieEvent.time = time;
        dieEvent.functionName = "DestroySnowman";

        clip.AddEvent(dieEvent);

        animation.AddClip(clip, clip.name);
        animation.Play(clip.name);
    }

    void DestroySnowman() {
        Destroy(gameObject);
    }

    public void OnHeadShot() {
        // Only one roll in ten plays the head death; the rest fall through to a body death.
        if (Random.value >= 0.9) {
            Anim.Play("deathHead");            
            return;
        }

        OnBodyShot();
    }

    public void OnLegShot() {
        Anim.Play("deathLegs");        
    }

    public void OnBodyShot() {
        // The floor of a value in the range 1 to 3.99 is 1, 2 or 3, which picks death1, death2 or
        // death3.
        Anim.Play("death" + Mathf.Floor(Random.Range(1.0f, 3.99f)));        
    }

    public void DeathFromMassDestructionWeapon() {
        animation.Stop();

        float rand = Random.Range(0.0f, 1.0f);

        // Below 0.3 gives a leg death, above 0.6 the head path, and the middle band a body death.
        if (rand < 0.3) {
            OnLegShot();
        } else if (rand > 0.6) {
            OnHeadShot();
        } else {
            OnBodyShot();
        }

        Death();
    }

    public void SnowManStand() {
        state = SnowmanState.STAND;

        animation.Stop();
        Anim.Stop();
    }

    public void DeathAnimate() {
        PlayDeathSound();

        state = SnowmanState.STAND;

        animation.Stop();

        OnBodyShot();

        Death();
    }

    public override void Death() {
        // This is set before the die guard, so repeated calls still leave DEATH while score and
        // destruction happen once.
        state = SnowmanState.DEATH;

        if (die)
            return;

        die = true;

        AddScore(deathScore);

        Destroy(gameObject, 1.0f);

        // Uses world z: only snowmen nearer than 5.8 get the drift clip, which ends at 0.6 s,
        // before the one-second destroy.
        if (transform.position.z < 5.8) {
            animation.AddClip(createFallAwayByZAnim(transform.localPosition.z, transform.localPosition.x, transform.localPosition.y), "move");
            animation.Play("move");
        }
    }

    public override void OnHit() {
    }

    private void PlayDeathSound() {
        if (deathSounds == null || deathSounds.Length == 0)
            return;

        // Integer Random.Range excludes its upper bound, so every index is valid.
        PlayAudioClip(deathSounds[Random.Range(0, deathSounds.Length)]);
    }

    public override void OnHitPosition(Vector3 snowballPosition) {
        // Later hits on a dead snowman play no sound and start no new death.
        if (die)
            return;

        animation.Stop();

        CapsuleCollider collider = (CapsuleCollider)gameObject.collider;

        float colliderY = enemyTransform.position.y + collider.center.y;

        float colliderHeight = collider.height * enemyTransform.localScale.y;

        float colliderMin = colliderY - colliderHeight / 2.0f;

        float ballPos = snowballPosition.y - colliderMin;
        // This is the hit height as a fraction of the scaled collider. For example, centre y 1,
        // height 2 and ball y 0.5 give 0.25, a leg death; above 0.8 takes the head path.
        float ballRelative = ballPos / colliderHeight;

        PlayDeathSound();

        if (ballRelative < 0.4) {
            OnLegShot();
        } else if (ballRelative > 0.8) {
            OnHeadShot();
        } else {
            OnBodyShot();
        }

        Death();
    }

    private static AnimationClip createFallAwayByZAnim(float currentZ, float currentX, float currentY) {
        AnimationCurve x = AnimationCurve.Linear(0.0f, currentX, timeToFallBack, currentX);
        AnimationCurve y = AnimationCurve.Linear(0.0f, currentY, timeToFallBack, currentY);
        float zTarget = currentZ + 0.1f;
        AnimationCurve z = AnimationCurve.Linear(0.0f, currentZ, 0.6f, zTarget);

        AnimationClip localClip = new AnimationClip();

        localClip.SetCurve("", typeof(Transform), "localPosition.x", x);
        localClip.SetCurve("", typeof(Transform), "localPosition.y", y);
        localClip.SetCurve("", typeof(Transform), "localPosition.z", z);

        return localClip;
    }
}
