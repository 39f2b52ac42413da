/*
 * Animates a menu snowman that pops up every two to six seconds and can be shot. A hit plays the
 * death sprite and nudges the snowman 0.03 deeper than its starting z. When the death sprite
 * finishes, AfterDeath moves it back to that original z and sends messageName to messageObject if
 * one is set.
 */
using UnityEngine;

public class SnowmanMenuAnimation : Enemy {
    public string messageName;

    private float nextShow = 0.0f;
    /// <summary>
    /// Both drift clips aim relative to this z, so repeated hits do not push the snowman further
    /// back.
    /// </summary>
    private float origZ;

    private float deltaZ = 0.03f;

    void Start() {
        origZ = transform.localPosition.z;
    }

    void FixedUpdate() {
        if (Time.time >= nextShow) {
            Anim.Play("show");
            // Returns the sprite to idle after each show.
            Anim.animationCompleteDelegate = AfterShow;
            
            nextShow = Time.time + Random.Range(2.0f, 6.0f);
        }
    }

    public override void OnHit() {
        Anim.Play("death");
        Anim.animationCompleteDelegate = AfterDeath;

        animation.AddClip(
            createFallAwayByZAnim(
                transform.localPosition.z,
                transform.localPosition.x,
                transform.localPosition.y,
                origZ + deltaZ),
            "move_back_by_z");
        animation.Play("move_back_by_z");
    }

    /// <summary>
    /// Holds x and y in place and moves z to targetZ.
    /// </summary>
    private static AnimationClip createFallAwayByZAnim(float currentZ, float currentX, float currentY, float targetZ) {
        // The clip lasts 0.1 s.
        float clipLength = 0.1f;
        AnimationCurve x = AnimationCurve.Linear(0.0f, currentX, clipLength, currentX);
        AnimationCurve y = AnimationCurve.Linear(0.0f, currentY, clipLength, currentY);
        AnimationCurve z = AnimationCurve.Linear(0.0f, currentZ, clipLength, targetZ);

        AnimationClip localClip = new AnimationClip();

        localClip.SetCurve("", typeof(Transform), "localPosition.x", x);
        localClip.SetCurve("", typeof(Transform), "localPosition.y", y);
        localClip.SetCurve("", typeof(Transform), "localPosition.z", z);

        return localClip;
    }

    void SendMessage() {
        if (messageObject)
            messageObject.SendMessage(messageName);
    }

    void AfterShow(tk2dAnimatedSprite sprite, int clipId) {
        Anim.Play("idle");
    }

    void AfterDeath(tk2dAnimatedSprite sprite, int clipId) {
        animation.AddClip(
            createFallAwayByZAnim(
                transform.localPosition.z,
                transform.localPosition.x,
                transform.localPosition.y,
                origZ),
            "move_by_z");
        animation.Play("move_by_z");        
        SendMessage();
    }
}
