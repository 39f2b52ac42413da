/*
 * Bird released from a gift that removes itself once it leaves the scene rectangle. When hit, it
 * stops its flight clip, plays its death sprite, falls, and is destroyed after 2 s.
 */
using UnityEngine;

/// <summary>
///  Bird (enemy) from gift animation class
/// </summary>
public class BirdGift : Enemy
{
    #region MonoBehaviour
    void Start() 
    {
        destroyTime = 2.0f;
    }

    void FixedUpdate() 
    {
        if (!controller.scenaRect.Contains(transform.position))
        {
            Destroy(gameObject);
        }
    }
    #endregion

    public override void Death()
    {
        if (die)
        {
            return;
        }
        // The flight animation is stopped first so it no longer drives the transform during the
        // fall.
        animation.Stop();        
        Anim.Play("death");
        enemyTransform.Translate(0f, 0f, -0.1f);
        Fall(1.5f, "fall", -2.5f);
        Death(destroyTime);
    }
}
