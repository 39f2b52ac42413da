/*
 * Replaces the trigger handling for eclipse enemies. A snowball is consumed only if TryLock
 * succeeds; the hit sound plays, static enemies stop there, and others get messageHit and
 * OnHitPosition. Other colliders go to OnHitOther.
 */
using UnityEngine;

public class EclipseEnemy : Enemy
{
    public override void OnTriggerEnter(Collider collider)
    {
        if (die)
        {
            return;
        }
        SnowBall sball = collider.GetComponent<SnowBall>();
        if (sball != null)
        {
            
            if (sball.TryLock() == true)
            {
                // The position is read before the ball is destroyed.
                Vector3 hitPos = sball.snowBallTransform.position;
                Destroy(sball.gameObject);
                OnPlayHitSound();

                if (isStatic)
                {
                    return;
                }
                if (messageObject != null && messageHit.Length > 0)
                {
                    messageObject.SendMessage (messageHit);
                }

                OnHitPosition(hitPos);
            }
        }
        else
        {
            OnHitOther(collider);
        }
    }
}
