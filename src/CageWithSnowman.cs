/*
 * Plays the fall of a cage holding a snowman prisoner and then frees the prisoner.
 * PlayFallAnimation starts the base-class fall toward ground. FallStop swaps the intact cage for
 * the broken one, spawns the rescued prisoner and removes the child enemies. FixedUpdate then runs
 * a timed sequence from FALLED to FADE_OUT that shrinks the remains, tells PlanSnowmanInCage and
 * destroys this object, about 1.5 seconds (0.5 + 1.0) after FallStop.
 */
using UnityEngine;

[RequireComponent(typeof(Animation))]
public class CageWithSnowman : Enemy
{
    private enum States
    {
        IDLE,
        FADE_OUT,
        FALLED
    };

    public GameObject rescuedPrisoner;

    private GameObject rescuedPrisonerClone;

    public GameObject cageBroken;
    public GameObject frontSide;
    public GameObject backSide;
    public GameObject prisoner;

    public AudioClip freedomSound;

    private float timeOut;

    private States state = States.IDLE;

    private float ground = -0.4f;

    void Start()
    {
        D.Assert(cageBroken != null);
        D.Assert(backSide != null);
        D.Assert(prisoner != null);
        D.Assert(frontSide != null);

        // The broken cage stays hidden until FallStop shows it in place of the front and back
        // sides.
        cageBroken.active = false;
    }


    public void PlayFallAnimation()
    {
        Fall(2.0f, "fall", ground);
    }

    private static float pauseFreedom = 0.5f;

    void FixedUpdate()
    {

        switch (state)
        {
            case States.FALLED:
                if (Time.time > timeOut)
                {
                    AnimationFactory.Scale(rescuedPrisonerClone, new Vector3(0, 0, 0), 0.4f, "FadeOut", null);
                    AnimationFactory.Scale(cageBroken, new Vector3(0, 0, 0), 0.4f, "FadeOut", null);
                    ParticleFactory.ShowParticle(gameObject, ParticleType.BLUE_PARTICLE, new Vector2(0, -0.55f));
                    state = States.FADE_OUT;
                    timeOut = Time.time + 1.0f;
                }
                break;
            case States.FADE_OUT:
                if (Time.time > timeOut)
                {
                    PlanSnowmanInCage planSnowmanInCage = FindObjectOfType(typeof(PlanSnowmanInCage)) as PlanSnowmanInCage;
                    D.Assert(planSnowmanInCage != null);
                    planSnowmanInCage.OnCageDestroyed();
                    state = States.IDLE;
                    Destroy(gameObject);
                }
                break;
        }
    }

    public override void FallStop()
    {
        PlayAudioSource(freedomSound);

        // The clone takes the prisoner's parent and the broken cage's local position, so it
        // appears where the cage lands; it is made before the prisoner is deactivated.
        rescuedPrisonerClone = Instantiate(rescuedPrisoner) as GameObject;
        rescuedPrisonerClone.transform.parent = prisoner.transform.parent;
        rescuedPrisonerClone.transform.localPosition = cageBroken.transform.localPosition;

        prisoner.SetActiveRecursively(false);

        // Only active children are returned, and the list includes this component, hence the self
        // check before destroying.
        Enemy[] allEnemies = GetComponentsInChildren<Enemy>(false);
        foreach (Enemy enemy in allEnemies)
        {
            if(enemy != this)
            {
                Destroy(enemy.gameObject);
            }
        }
        prisoner.animation.Stop();

        backSide.active = false;
        frontSide.active = false;
        cageBroken.active = true;
        // FixedUpdate waits pauseFreedom seconds before shrinking the clone and the broken cage.
        timeOut = Time.time + pauseFreedom;
        state = States.FALLED;

        enemyTransform.parent.animation.Stop();
    }
}
