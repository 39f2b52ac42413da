/*
 * Switches the scene into and out of the eclipse that MoonPlace drives. StartEclipse hides the
 * snow animators, moves the moon and lake planes toward the camera, adds a duplicate set of
 * parallax planes, hides the gopher and canon renderers, and starts sounds while pausing music.
 * EndEclipse undoes the move, the planes and the renderers, and clears snowballs and eyes. While
 * addEyes is set, FixedUpdate shades snowballs by depth and gives each snowman an eye. The
 * parallax arrays are filled by the true call of moveParticipatingInEclipseObjects and read by the
 * false call, so StartEclipse must come before EndEclipse.
 */
using UnityEngine;

public class EclipseController : Enemy
{
    public GameObject eclipseEye;

    public AudioClip windSound;

    public AudioClip eclipseStartSound;
    
    private PlaneScroller planeScroller;
    
    private Parallax[] savedParalaxes;

    private Parallax[] createdParalaxes;
    
    private GameObject gopher;

    private GameObject canon;

    /// <summary>
    /// Set by EclipseServiceFunction and cleared by EyesTurnOff; it gates the per-step work in
    /// FixedUpdate.
    /// </summary>
    private bool addEyes = false;
    

    /// <summary>
    /// Z offset applied on entering the eclipse and reversed on leaving it; it is also the depth at
    /// which snowballs show at full brightness.
    /// </summary>
    private float zPositionOfEclipse = -23;

    private void Start()
    {
        planeScroller = FindObjectOfType(typeof (PlaneScroller)) as PlaneScroller;
        if (planeScroller == null)
        {
            D.Error("No PlaneScroller on the scene");
        }
    }

    public void StartEclipse()
    {
        //To turn off snow effect when we in eclipse.
        CamSnowAnim[] snowAnimators = FindObjectsOfType(typeof (CamSnowAnim)) as CamSnowAnim[];
        foreach (CamSnowAnim animator in snowAnimators)
        {
            animator.gameObject.active = false;
        }

        EclipseServiceFunction(true);

        PlayAudioClip(eclipseStartSound);

        PlayAudioSource(windSound);

        MusicFx.PauseAll();
    }

    public void EndEclipse()
    {
        MusicFx.UnpauseAll();
        StopAudioSource();

        // Eyes are removed while addEyes is still true, before EclipseServiceFunction(false)
        // clears it; if MoonPlace already called EyesTurnOff, this is skipped.
        if (addEyes)
        {
            EyesTurnOff();
        }

        SnowBall[] snowballs = FindObjectsOfType(typeof (SnowBall)) as SnowBall[];
        foreach (SnowBall sball in snowballs)
        {
            Destroy(sball.gameObject);
        }

        EclipseServiceFunction(false);
    }

    public void EyesTurnOff()
    {
        SnowMan[] snowManArray = FindObjectsOfType(typeof(SnowMan)) as SnowMan[];
        foreach (SnowMan snowMan  in snowManArray)
        {
            // GetComponentInChildren returns one eye, matching the single eye FixedUpdate adds per
            // snowman.
            EclipseEye eye = snowMan.transform.GetComponentInChildren<EclipseEye>();
            if (eye != null)
            {
                Destroy(eye.gameObject);
            }
        }
        // MoonPlace also calls this when the moon is knocked down, which stops FixedUpdate from
        // adding new eyes for the rest of the eclipse.
        addEyes = false;
    }

    private void EclipseServiceFunction(bool eclipse)
    {
        moveParticipatingInEclipseObjects(eclipse);

        Gopher gopherComponent = FindObjectOfType(typeof (Gopher)) as Gopher;
        if (gopherComponent != null)
        {
            gopherComponent.gameObject.renderer.enabled = !eclipse;
        }

        WickedCanon canonComponent = FindObjectOfType(typeof(WickedCanon)) as WickedCanon;
        if (canonComponent != null)
        {
            canonComponent.gameObject.renderer.enabled = !eclipse;
        }
        
        addEyes = eclipse;
    }

    public void moveParticipatingInEclipseObjects(bool eclipse)
    {
        // The shift is -23 on entry and +23 on exit, so a moon at z 5 goes to -18 and back to 5.
        float zShift = eclipse ? zPositionOfEclipse : -zPositionOfEclipse;

        // This code moves moon  near the camera.
        MoonPlace moonPlace = FindObjectOfType(typeof (MoonPlace)) as MoonPlace;
         GameObject moonPlaceGameObject = moonPlace.gameObject;
          moonPlaceGameObject.transform.localPosition= new Vector3(moonPlaceGameObject.transform.localPosition.x, moonPlaceGameObject.transform.localPosition.y,
                                                    moonPlaceGameObject.transform.localPosition.z + zShift);

        // This code moves lake near the camera.
        PlaneScroller plane =  FindObjectOfType(typeof(PlaneScroller)) as PlaneScroller;
        GameObject planeGameObject = plane.gameObject;
        planeGameObject.transform.localPosition = new Vector3(planeGameObject.transform.localPosition.x, planeGameObject.transform.localPosition.y,
                                                  planeGameObject.transform.localPosition.z + zShift);

        if (eclipse)
        {
            // Keeps the current N planes, then rebuilds the scroller with N new planes 23 units
            // nearer in slots 0..N-1 and the originals in slots N..2N-1; for example, N=3 puts the
            // new planes in slots 0-2 and the originals in 3-5.
            savedParalaxes   = new Parallax[planeScroller.Length];
            createdParalaxes = new Parallax[planeScroller.Length];
            for (int i = 0; i < planeScroller.Length; i++)
            {
                savedParalaxes[i] = planeScroller [i];
            }
            planeScroller.Clear();
        
            for (int i = 0; i < savedParalaxes.Length; i++)
            {
                GameObject savedGameObject = savedParalaxes[i].gameObject;
                GameObject paralaxPlan = new GameObject();
                paralaxPlan.name = "EclipsePlan" + i;
                paralaxPlan.transform.position = new Vector3(savedGameObject.transform.position.x, savedGameObject.transform.position.y, 
                                                             savedGameObject.transform.position.z + zPositionOfEclipse);
                paralaxPlan.AddComponent("Parallax");
                Parallax parallax = paralaxPlan.GetComponent<Parallax>();
                parallax.PlanIndex = i;
                createdParalaxes [i] = parallax;
                // Each copy scrolls at the speed of the plane it shadows.
                parallax.PlanSpeed = savedParalaxes [i].PlanSpeed;
                planeScroller[i] = parallax;
                planeScroller[savedParalaxes.Length + i] = savedParalaxes [i];
            }
        }
        else
        {
            // Puts only the original planes back in their first slots, then destroys the copies'
            // GameObjects.
            planeScroller.Clear();
            for (int i = 0; i < savedParalaxes.Length; i++)
            {
                planeScroller[i] = savedParalaxes[i];
            }

            for (int i = 0; i < createdParalaxes.Length; i++)
            {
                Destroy(createdParalaxes [i].gameObject);
            }
        }
    }

    private void FixedUpdate()
    {
        if (addEyes == true)
        {
            SnowBall[] snowballs = FindObjectsOfType(typeof (SnowBall)) as SnowBall[];
            foreach (SnowBall sball in snowballs)
            {
                // Brightness is 1 at z -23 and falls linearly with distance from it: z -11.5 gives
                // 0.5 and z 0 gives 0.
                float deltazEquation = 1 - Mathf.Abs(zPositionOfEclipse - sball.snowBallTransform.position.z) / Mathf.Abs(zPositionOfEclipse);
                tk2dAnimatedSprite sprite = sball.gameObject.GetComponent<tk2dAnimatedSprite>();
                sprite.color = new Color(deltazEquation, deltazEquation, deltazEquation, 1.0f);
            }
            
            SnowMan[] snowManArray = FindObjectsOfType(typeof(SnowMan)) as SnowMan[];
            // Logs an error on every fixed step while eyes are wanted but no snowman exists.
            if (snowManArray.Length !=0 )
            {
                foreach (SnowMan snowMan in snowManArray)
                {
                    EclipseEye eye = snowMan.transform.GetComponentInChildren<EclipseEye>();
                    if (eye == null)
                    {
                        GameObject eyeClone = Instantiate(eclipseEye) as GameObject;
                        eyeClone.transform.parent = snowMan.transform;
                        // The sign of the eye's z follows the snowman's rotation: unrotated (y
                        // component 0) gives -23, otherwise +23.
                        eyeClone.transform.localPosition = new Vector3(0, 0, (snowMan.transform.localRotation.y == 0f) ? zPositionOfEclipse : -zPositionOfEclipse);
                        eyeClone.transform.localRotation = new Quaternion(0f, 0f, 0f, 1.0f);
                        eyeClone.transform.localScale = new Vector3(1f, 1f, 1f);
                    }
                }
            }
            else
            {
                D.Error("SnowMan not found.");
            }
        }
    }
}
