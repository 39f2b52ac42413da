/*
 * Flag that plays its death clip, reports itself to the Owl, and runs Death once that clip
 * completes.
 */
using UnityEngine;

public class Flag : Enemy
{
    public override void OnHit()
    {
        Anim.Play("death");

        Owl owl = FindObjectOfType(typeof(Owl)) as Owl;
        owl.FlagDestroyed(gameObject);
        Anim.animationCompleteDelegate = AfterHit;
    }

    void AfterHit(tk2dAnimatedSprite sprite, int clipId)
    {
        Death();
    }
}
