/*
 * Castle table whose reaction to a hit depends on the SnowManInCastle. If he is outside, he plays
 * his hit animation and the table falls; otherwise the table rolls. Nothing happens if no such
 * snowman exists.
 */
using UnityEngine;

public class CastleTable : Enemy
{
    public override void OnHit()
    {
        Anim.animationEventDelegate = onTrigger;
        SnowManInCastle snowMan = FindObjectOfType(typeof(SnowManInCastle)) as SnowManInCastle;

        if (snowMan)
        {
            if (snowMan.isOutside())
            {
                snowMan.DoHitAnimation();
                Anim.Play("fall");
            }
            else
            {
                animation.Play("TableRoll");
            }
        }
    }

    /// <summary>
    /// Sprite animation event handler: an event on frame 0 disables this component and one on frame
    /// 3 re-enables it; other frames change nothing.
    /// </summary>
    void onTrigger(tk2dAnimatedSprite sprite, tk2dSpriteAnimationClip clip, tk2dSpriteAnimationFrame frame, int i)
    {
        if (i == 0)
        {
            enabled = false;
        }
        if (i == 3)
        {
            enabled = true;
        }
    }
}
