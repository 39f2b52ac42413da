/*
 * Bird that starts frozen in ice and, once shocked, flies away on a looping animation. Hit while
 * frozen, it shatters for 5 points; hit after the shock, it falls for 50. Shock destroys the ice
 * and plays the shock clip, and on its completion AfterShock reveals the flying sprite and builds
 * an 80-second sideways flight clip. The fly sprite's completion delegate then alternates between
 * plain and shocked flight, and the shocked flag controls both the off-screen cleanup and which
 * death branch runs.
 */
using UnityEngine;

public class Bird : Enemy
{
    // Can't move to prefab
    public GameObject shockObject;
    tk2dAnimatedSprite shockAnimate;
    public GameObject iceObject;
    public GameObject flyObject;
    tk2dAnimatedSprite flyAnimate;

    bool shocked = false;

    /// <summary>
    /// Both child sprites stay hidden until Shock and AfterShock reveal them, and their animators
    /// are cached here for those callbacks.
    /// </summary>
    void Start () 
    {
        shockObject.active = false;
        shockAnimate = shockObject.GetComponent<tk2dAnimatedSprite>();

        flyObject.active = false;
        flyAnimate = flyObject.GetComponent<tk2dAnimatedSprite>();
    }

    /// <summary>
    /// Only a shocked bird moves, so only it is checked against the scene rectangle.
    /// </summary>
    void FixedUpdate()
    {
        if (shocked && !controller.scenaRect.Contains(transform.position))
        {
            Destroy(gameObject);
        }        
    }

    /// <summary>
    /// Completion callback that replays the fly clip and picks the next callback with a coin flip,
    /// so about half the loops are followed by the shocked-flight variant.
    /// </summary>
    void PlayFly(tk2dAnimatedSprite sprite, int clipId)
    {
        flyAnimate.Play("fly");
        if (Random.value > 0.5)
        {
            flyAnimate.animationCompleteDelegate = PlayFlyShock;
        }
        else
        {
            flyAnimate.animationCompleteDelegate = PlayFly;
        }
    }

    /// <summary>
    /// Plays the shocked flight once with its sound, then hands control back to PlayFly.
    /// </summary>
    void PlayFlyShock(tk2dAnimatedSprite sprite, int clipId)
    {
        flyAnimate.Play("flyshock");
        flyAnimate.animationCompleteDelegate = PlayFly;
        audio.volume = 0.7f;
		audio.minDistance = 0.1f;
		audio.maxDistance = 50f;
        PlayAudioSource();
    }

    void AfterShock(tk2dAnimatedSprite sprite, int clipId)
    {
        Destroy(shockObject);
        flyObject.active = true;
        PlayFly(sprite, clipId);
        // Random.Range(0, 10) returns 0–9, so 0–4 fly right (+1) and 5–9 fly left (-1); a left
        // flyer is turned 180° around Y.
        int direction = Random.Range(0, 10) < 5 ? 1 : -1;

        if (direction < 0)
        {
            enemyTransform.Rotate(0f, 180f, 0f);
        }
        // Over 80 seconds x moves 20 units in the chosen direction while y and z stay constant;
        // for example, starting at x = 2 and going left, it ends at x = -18.
        AnimationCurve curveX = AnimationCurve.Linear(0f, enemyTransform.localPosition.x, 80f, enemyTransform.localPosition.x + direction * 20 );
        AnimationCurve curveY = AnimationCurve.EaseInOut(0f, enemyTransform.localPosition.y, 80f, enemyTransform.localPosition.y);
        AnimationCurve curveZ = AnimationCurve.EaseInOut(0f, enemyTransform.localPosition.z, 80f, enemyTransform.localPosition.z);

        AnimationClip ac = new AnimationClip();
        ac.SetCurve(string.Empty, typeof(Transform), "localPosition.x", curveX);
        ac.SetCurve(string.Empty, typeof(Transform), "localPosition.y", curveY);
        ac.SetCurve(string.Empty, typeof(Transform), "localPosition.z", curveZ);
        gameObject.animation.AddClip(ac, "fly");
        gameObject.animation.Play("fly");
    }

    public override void Death()
    {
        if (die)
        {
            return;
        }

        // Frozen bird: the ice shatter animation plays and the object is gone after 1 s.
        if (!shocked)
        {
            AudioFx.PlayAudioSource(iceObject);
            iceObject.animation.Play();
            
            die = true;
            Destroy(gameObject, 1);
            AddScore(5);
        }
        else
        {
            // Clearing the completion delegate stops PlayFly from restarting the flight loop over
            // the death clip.
            die = true;
            this.PlayAudioClip(deathSound);
            flyAnimate.Play("death");
            flyAnimate.animationCompleteDelegate = null;
            AddScore(50);
			Fall(1.5f, "fall", -2.5f);
        }
    }

    public void Shock()
    {
        Destroy(iceObject);
        shocked = true;

        shockObject.active = true;
        shockAnimate.Play();
        shockAnimate.animationCompleteDelegate = AfterShock;
        AddScore(5);
    }
}
