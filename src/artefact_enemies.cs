/*
 * An artefact that runs on legs in jumps until it leaves the scene rect, and its head part that
 * passes hits to it. Animation callbacks chain the jumps: FlyOutStopped starts ArtefactJump, and
 * each JumpStopped starts ArtefactJumpLeft again while inside the scene. ArtefactHit hides the
 * legs, stops animation and deletes the body.
 */
using UnityEngine;

public class ArtefactWithLegs : EnemyWithAnimation
{
    public GameObject leg1;
    public GameObject leg2;
    public AudioClip runSound;

    void Start()
    {
        noRotation = true; 
        PlayAudioSource(runSound);
    }

    void Jump()
    {
        leg1.animation.Play("ArtefactLeg");
        leg2.animation.Play("ArtefactLeg");
    }

    public void FirstJumpStop()
    {
        StartAnimationInLocalCoordinates("ArtefactJumpLeft");
    }


    public void FlyOutStopped()
    {
        StartAnimationInLocalCoordinates("ArtefactJump");
    }

    public void JumpStopped()
    {
        if (controller.scenaRect.Contains(transform.position))
            StartAnimationInLocalCoordinates("ArtefactJumpLeft", false, true, false);
        else
            DeleteObject(0f);
    }

    public void ArtefactHit()
    {
        leg1.SetActiveRecursively(false);
        leg2.SetActiveRecursively(false);

        animation.Stop();
        DeleteObject(0f);
    }
}

public class ArtefactWithLegsHead : Artefact
{
    public override void OnHit()
    {
        // Tells the legged body first, then runs the base hit handling.
        enemyTransform.parent.gameObject.SendMessage("ArtefactHit");
        base.OnHit();
    }
}
