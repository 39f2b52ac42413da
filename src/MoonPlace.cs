/*
 * Runs the moon eclipse and the moon's fall. The moon's collider stays off until every DarkStar
 * has reported through StarDied. A hit then starts the FixedUpdate state machine, which slides the
 * eclipse shadow over the moon while fading it in, calls EclipseController.StartEclipse, opens a
 * hit window near the end, and on timeout slides the shadow away again. A hit during that window
 * runs MoonFall, whose circle animation ends in MoonCircleEnd and whose fall ends in MoonFalled,
 * both relayed by Moon. alphaChangeInterval is an alpha change per second, and zero means the next
 * state step recomputes it.
 */
using UnityEngine;

[RequireComponent(typeof(Animation))]
public class MoonPlace : EclipseEnemy
{
    public GameObject moon;
    public GameObject eclipse;
    public GameObject moonGlow;
    public GameObject eclipsePlane;
    public GameObject artefact;

    public float eclipseSpeed;
    public float eclipseLength;
    public float timeWhenHitable;
    public float moonFallSpeed;
    public Vector3 moonMoveTo;

    private GameObject iceWhole;
    private tk2dSprite eclipseSprite;
    private RageSpline eclipsePlaneSpline;
    private float alphaChangeInterval;
    private float targetAlpha = 1.0f;
    private float afterEclipsePosition = -0.465f;
    private EclipseStates eclipseState;
    private float eclipseEnd;
    /// <summary>
    /// Counted once at Start from the DarkStar objects present then.
    /// </summary>
    private int numberOfStars;

    // Use this for initialization
    void Start()
    {
        iceWhole = (FindObjectOfType(typeof(IceWhole)) as IceWhole).gameObject;
        D.Assert(iceWhole != null, "iceWholeNotFound");
        DarkStar[] darkStars = FindObjectsOfType(typeof(DarkStar)) as DarkStar[];
        D.Assert(darkStars != null);
        numberOfStars = darkStars.Length;
        iceWhole.active = false;
        // The moon cannot be hit until StarDied reaches zero.
        collider.enabled = false;
        eclipseSprite = eclipse.GetComponent<tk2dSprite>();
        eclipseSprite.color = new Color(0f, 0f, 0f, 0f);
        eclipse.active = false;
        eclipsePlane.active = false;
        eclipsePlaneSpline = eclipsePlane.GetComponent<RageSpline>();
    }

    public bool StarDied()
    {
        // Only the call that reaches exactly zero enables the collider and returns true; later
        // calls go negative and return false.
        numberOfStars--;
        if (numberOfStars == 0)
        {
            collider.enabled = true;
            return true;
        }

        return false;
    }

    public override void OnHit()
    {
        // Hits in other states, including IN_ECLIPSE before the window opens, do nothing here.
        switch (eclipseState)
        {
	        case EclipseStates.NOT_ECLIPSE:
	            eclipse.active = true;
	            eclipsePlane.active = true;
                eclipseState = EclipseStates.ECLIPSE_START;
                AchieveCounter.SetAchievePassed(AchieveCounter.Achieves_E02L00.EclipseHitTheMoon, moon);
	            break;
	        case EclipseStates.IN_ECLIPSE_AND_HITABLE:
                AchieveCounter.SetAchievePassed(AchieveCounter.Achieves_E02L00.EclipseMoonFalls, moon);
	            MoonFall();
                // Zero makes MOON_FALLS compute its own fade rate.
                alphaChangeInterval = 0;
	            eclipseState = EclipseStates.MOON_FALLS;
	            EclipseController eclipseController =  FindObjectOfType(typeof(EclipseController)) as EclipseController;
	            eclipseController.EyesTurnOff();
	            break;
	    }
    }

    public void MoonFalled()
    {
        moon.active = false;
        iceWhole.active = true;
        GameObject lakeGhosts = GameObject.Find("LakeGhosts");
        lakeGhosts.SetActiveRecursively(false);

        
        GameObject falledArtefact     = Instantiate(artefact) as GameObject;
        falledArtefact.transform.parent = enemyTransform;
        falledArtefact.transform.localPosition = new Vector3(0.0f, 0.0f, -0.1f);
        
        IceWhole iceWholeComponent = iceWhole.GetComponent<IceWhole>();
        if(iceWholeComponent != null)
        {
            iceWholeComponent.StartSpawn();
        }
    }

    public void MoonFall()
    {
        // Arcs the moon between angles π/2 and 3π/2 at half the eclipse speed; its CircleEnd
        // callback reaches MoonCircleEnd through Moon.
        AnimationFactory.CircleMove(moon, moon.collider.bounds.size.y / 2f, new Vector2(Mathf.PI / 2f, 3f * Mathf.PI / 2f),
                                    new Vector2(0f, -gameObject.collider.bounds.size.y / 2f), Mathf.PI / 2f, eclipseSpeed / 2f,
                                    "Circle", "CircleEnd");
    }

    public void MoonCircleEnd()
    {
        // StopEclipse switches the state to ECLIPSE_END, so the shadow slides away while the moon
        // falls.
        StopEclipse();
        GameObject plane2 = GameObject.Find("Plan2");
        D.Assert(plane2 != null, "Missing Plan2");
        moon.transform.parent = plane2.transform;
        moon.transform.localPosition = new Vector3(moon.transform.localPosition.x, moon.transform.localPosition.y, -0.2f);
        // Flies to moonMoveTo while turning a further 180 degrees about z and keeping scale;
        // FallStoped then leads to MoonFalled.
        AnimationFactory.FlyXYZRotateXYZWScaleXYZ(moon, moonMoveTo, moonFallSpeed,
            Quaternion.Euler(0, 0, moon.transform.localRotation.eulerAngles.z + 180f), moon.transform.localScale, "Fall", "FallStoped");
    }

    void FixedUpdate()
    {
        switch (eclipseState)
        {
            case EclipseStates.ECLIPSE_START:
                if (alphaChangeInterval == 0)
                {
                    // This rate brings alpha from 0 to targetAlpha as x reaches 0; for example,
                    // start x 0.5 and speed 0.25 give 0.5 per second over 2 seconds.
                    alphaChangeInterval = targetAlpha * eclipseSpeed / eclipse.transform.localPosition.x;
                }

                float x = eclipse.transform.localPosition.x - (Time.deltaTime * eclipseSpeed);
                if (x > 0)
                {
                    eclipse.transform.localPosition = new Vector3(x, eclipse.transform.localPosition.y, eclipse.transform.localPosition.z);
                    Color color = new Color(0f, 0f, 0f, eclipseSprite.color.a + alphaChangeInterval * Time.deltaTime);
                    updateEclipseColor(color);
                }
                else
                {
                    // The last step can pass 0, so position and alpha are snapped to their end
                    // values.
                    eclipse.transform.localPosition = new Vector3(0, eclipse.transform.localPosition.y, eclipse.transform.localPosition.z);
                    eclipseState = EclipseStates.IN_ECLIPSE;
                    alphaChangeInterval = 0;
                    Color color = new Color(0f, 0f, 0f, targetAlpha);
                    updateEclipseColor(color);
                    EclipseController eclipseController =  FindObjectOfType(typeof(EclipseController)) as EclipseController;
                    eclipseController.StartEclipse();
                    eclipseEnd = Time.time + eclipseLength;
                    // The collider stays off until the hit window opens.
                    collider.enabled = false;
                }
                break;
            case EclipseStates.IN_ECLIPSE:
                // The window opens timeWhenHitable seconds before the end; a length of 10 and a
                // window of 3 make the moon hittable from 7 to 10 seconds.
                if (Time.time > eclipseEnd - timeWhenHitable)
                {
                    collider.enabled = true;
                    eclipseState = EclipseStates.IN_ECLIPSE_AND_HITABLE;
                    moonGlow.animation.Play(MoonGlow.SCALE_UP_ANIMATION);
                }
                break;
            case EclipseStates.IN_ECLIPSE_AND_HITABLE:
                if (Time.time > eclipseEnd)
                {
                    StopEclipse();
                }
                break;
            case EclipseStates.ECLIPSE_END:
                if (alphaChangeInterval == 0)
                {
                    // afterEclipsePosition is negative, so the rate is negative and alpha falls by
                    // targetAlpha while x travels from 0 to -0.465; speed 0.25 gives about -0.54
                    // per second.
                    alphaChangeInterval = targetAlpha * eclipseSpeed / afterEclipsePosition;
                }

                x = eclipse.transform.localPosition.x - (Time.deltaTime * eclipseSpeed);
                if (x > afterEclipsePosition)
                {
                    eclipse.transform.localPosition = new Vector3(x, eclipse.transform.localPosition.y, eclipse.transform.localPosition.z);
                    Color color = new Color(0f, 0f, 0f, eclipseSprite.color.a + alphaChangeInterval * Time.deltaTime);
                    updateEclipseColor(color);
                }
                else
                {
                    // x is reset to 0 once the shadow is hidden, ready for the next eclipse.
                    eclipse.transform.localPosition = new Vector3(0, eclipse.transform.localPosition.y, eclipse.transform.localPosition.z);
                    eclipse.active = false;
                    eclipsePlane.active = false;
                    Color color = new Color(0f, 0f, 0f, 0f);
                    updateEclipseColor(color);
                    eclipseState = EclipseStates.NOT_ECLIPSE;
                    // Another hit starts a new eclipse, unless the moon has fallen (it is under Plan2 now).
                    collider.enabled = moon.transform.parent == enemyTransform;
                }
                break;
            case EclipseStates.MOON_FALLS:
                if (alphaChangeInterval == 0)
                {
                    // Fades at half the eclipse speed until alpha drops to targetAlpha/2; this
                    // state lasts until MoonCircleEnd calls StopEclipse.
                    alphaChangeInterval = eclipseSpeed / 2;
                }

                if (eclipseSprite.color.a > targetAlpha / 2)
                {
                    Color color = new Color(0f, 0f, 0f, eclipseSprite.color.a - alphaChangeInterval * Time.deltaTime);
                    updateEclipseColor(color);
                }
                break;
        }
    }

    private void updateEclipseColor(Color color)
    {
        eclipseSprite.color = color;
        // The plane spline mesh is rebuilt so its fill shows the new colour.
        eclipsePlaneSpline.SetFillColor1(color);
        eclipsePlaneSpline.RefreshMesh();
    }

    private void StopEclipse()
    {
        MoonGlow moonGlowGlobe = moonGlow.GetComponent<MoonGlow>();
        // The glow finishes its current pulse and does not restart.
        moonGlowGlobe.StopBlink();
        EclipseController eclipseController =  FindObjectOfType(typeof(EclipseController)) as EclipseController;
        eclipseController.EndEclipse();
        eclipseState = EclipseStates.ECLIPSE_END;
        alphaChangeInterval = 0;
        // The collider stays off during the slide-out; ECLIPSE_END decides whether to enable it
        // again.
        collider.enabled = false;
    }
}
