/*
 * Flies a snowball into the scene across a stack of parallax planes. Start records the ball's
 * offset from each plane and, when a plane scroller is assigned, plays a three-second position
 * clip whose end event destroys the object. LateUpdate then keeps x and y between the targets of
 * the two planes whose depths bracket the ball, and FixedUpdate shrinks the ball with the depth it
 * has travelled. Without a scroller the ball is destroyed half a second later.
 */
using UnityEngine;

public class SnowBall : MonoBehaviour {
	private tk2dAnimatedSprite anim;
    /// <summary>
    /// Nothing in this class clears it, so only the first TryLock call can claim the ball.
    /// </summary>
    private volatile bool used = false;

    private PlaneScroller planeScroller = null;

    private Vector3 startPosition;

    private Transform _snowBallTransform = null;

    /// <summary>
    /// World offset from each parallax plane to the ball at Start, indexed like the scroller's
    /// planes; it stays null when no scroller is set.
    /// </summary>
    private Vector3[] localTargetPositionsOnPlanes = null;

    public PlaneScroller PlanScroller
    {
        get { return planeScroller; }
        set { planeScroller = value; }
    }

    /// <summary>
    /// Returns true on the first call and false on every later one, because used is never reset.
    /// </summary>
    public bool TryLock()
    {
        if (!used)
        {
            used = true;
            return true;
        } else
        {
            return false;
        }
    }

    public Transform snowBallTransform
    {
        get
        {
            if (null == _snowBallTransform)
            {
                _snowBallTransform = transform;
            }
            return _snowBallTransform;
        }
        protected set
        {
            _snowBallTransform = value;
        }
    }

	void Start () {
        if (null != planeScroller)
        {
            localTargetPositionsOnPlanes = new Vector3[planeScroller.Length];

            for (int i = 0; i < localTargetPositionsOnPlanes.Length; i++)
            {
                localTargetPositionsOnPlanes[i] = snowBallTransform.position - planeScroller[i].parallaxTransform.position;
            }
        }

        // FixedUpdate measures the depth travelled from this z.
        startPosition = snowBallTransform.localPosition;

        if(planeScroller!=null)
            PlayMoveAnimation();

        anim = gameObject.GetComponent<tk2dAnimatedSprite>();
        anim.Play("fly");
        AudioFx.PlayAudioSource(gameObject);
    }
	
    private void PlayMoveAnimation() {        
        var time = 3.0f;
        // Over 0.2 s the ball slides from one unit right and one unit down onto its current x and
        // y, while z runs from 1.5 to 26 units ahead over 3 s.
        var x = AnimationCurve.Linear(0.0f, 1.0f + snowBallTransform.position.x, 0.2f, 0.0f + snowBallTransform.position.x);
        var y = AnimationCurve.Linear(0.0f, -1.0f + snowBallTransform.position.y, 0.2f, 0.0f + snowBallTransform.position.y);
        var z = AnimationCurve.Linear(0.0f, snowBallTransform.position.z + 1.5f, 3.0f, snowBallTransform.position.z + 26.0f);

        AnimationClip clip = new AnimationClip();

        clip.SetCurve("", typeof(Transform), "localPosition.x", x);
        clip.SetCurve("", typeof(Transform), "localPosition.y", y);
        clip.SetCurve("", typeof(Transform), "localPosition.z", z);

        AnimationEvent stopMoveEvent = new AnimationEvent();
        stopMoveEvent.functionName = "StopMoveAnimation";
        // The event fires when the z curve ends, and StopMoveAnimation then removes the ball.
        stopMoveEvent.time = time;

        clip.AddEvent(stopMoveEvent);

        animation.AddClip(clip, "move");
        animation.Play("move");

        animation.AddClip(clip, "move");
        animation.Play("move");
    }

    private void StopMoveAnimation() {        
        Destroy(gameObject);
    }

    void LateUpdate()
    {
        // With no scroller, the ball has no plane offsets to follow, so it is only scheduled for
        // removal.
        if (null == planeScroller)
        {
            Destroy(gameObject, 0.5f);
            return;
        }

        // Stops one short of the end because each pass reads plane i and plane i + 1.
        for (int i = 0; i < localTargetPositionsOnPlanes.Length-1; i++)
        {
            Parallax currentPlane = planeScroller[i];
            Parallax nextPlane = planeScroller[i + 1];

            if(null!=currentPlane && null!=nextPlane)
            {
                if(snowBallTransform.position.z - currentPlane.parallaxTransform.position.z >= 0)
                {
                    if (transform.position.z - nextPlane.parallaxTransform.position.z <= 0)
                    {
                        Vector3 currentPlaneTarget = currentPlane.parallaxTransform.position + localTargetPositionsOnPlanes[i];
                        Vector3 nextPlaneTarget = nextPlane.parallaxTransform.position + localTargetPositionsOnPlanes[i + 1];

                        // This is a fraction of the gap between the planes and is negative when
                        // the next plane is deeper. For example, current z 0, next z 10 and ball z
                        // 4 give -0.4, so x moves 0.4 of the way from the current target toward
                        // the next.
                        float targetInterPolatedValue = (snowBallTransform.position.z - currentPlane.parallaxTransform.position.z) / (currentPlane.parallaxTransform.position.z - nextPlane.parallaxTransform.position.z);

                        float targetXValue = currentPlaneTarget.x + (currentPlaneTarget.x - nextPlaneTarget.x) * targetInterPolatedValue;
                        float targetYValue = currentPlaneTarget.y + (currentPlaneTarget.y - nextPlaneTarget.y) * targetInterPolatedValue;

                        snowBallTransform.position = new Vector3(targetXValue, targetYValue, snowBallTransform.position.z);
                        // Only the first bracketing pair positions the ball.
                        break;
                    }
                }
            }
        }
    }

    void FixedUpdate()
    {
        // Scale falls as depth grows: 4 units travelled gives 3 / 3 * 1.2 = 1.2, and anything from
        // 1 to 2.8 units reaches at least 2 and is clamped.
        float resultScale = 3.0f / (transform.position.z - startPosition.z - 1.0f) * 1.2f;

        if (resultScale > 2.0f)
            resultScale = 2.0f;

        if (planeScroller != null)
        {
            // This needs a CapsuleCollider, whose radius grows by 0.05 per second of fixed steps.
            CapsuleCollider capsule = (CapsuleCollider)transform.collider;
            capsule.radius += 0.05f * Time.deltaTime;
        }

        transform.localScale = new Vector3(resultScale, resultScale, resultScale);
    }
}
