/*
 * Firecracker that ignites on its first hit, then launches upward and explodes. OnHit marks it
 * dead, plays the start clips and queues StartFly for their completion. StartFly builds a rise
 * clip whose event calls StopFly at the top, which triggers the MammothGroup's PetardBoom and
 * removes the petard 2 s later.
 */
using UnityEngine;

[RequireComponent(typeof(Animation))]
public class Petard : Enemy {

    public AudioClip destroySound;
    public tk2dAnimatedSprite fire;
    /// <summary>
    /// Its signature matches the sprite completion delegate, so OnHit can queue it.
    /// </summary>
    void StartFly(tk2dAnimatedSprite sprite, int i)
    {
        // The petard rises 4 units in a third of destroyTime; StopFly is keyed at the end of the
        // rise.
        float animTime = destroyTime / 3f;
        AnimationCurve curveX = AnimationCurve.Linear(0f, enemyTransform.position.x,animTime, enemyTransform.position.x);
        AnimationCurve curveY = AnimationCurve.EaseInOut(0f, enemyTransform.position.y, animTime, enemyTransform.position.y + 4);

        AnimationClip ac = new AnimationClip();
        ac.SetCurve(string.Empty, typeof(Transform), "localPosition.x", curveX);
        ac.SetCurve(string.Empty, typeof(Transform), "localPosition.y", curveY);

        AnimationEvent animationEvent = new AnimationEvent();
        animationEvent.functionName = "StopFly";
        animationEvent.time = animTime;
        ac.AddEvent(animationEvent);
        gameObject.animation.AddClip(ac, "move");
        gameObject.animation.Play("move");
    }
    /// <summary>
    /// Does nothing unless the petard has been hit.
    /// </summary>
    void StopFly() 
    {
        if (die)
        {
            MammothGroup mammothGroup = FindObjectOfType(typeof(MammothGroup)) as MammothGroup;
            mammothGroup.PetardBoom();
            this.PlayAudioSource(destroySound);
            Destroy(gameObject, 2f);
        }
    }

    public override void OnHit()
    {
        // The guard and the disabled collider limit ignition to the first hit.
        if (!die)
        {
            die = true;
            collider.enabled = false;
            this.PlayAudioSource(deathSound);

            Anim.animationCompleteDelegate = StartFly;
            Anim.Play("start");
            fire.Play("start");

        }
    }
}
