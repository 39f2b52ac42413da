/*
 * Owl that starts pushed 20 units back in z and comes forward once all six flags have been
 * reported through FlagDestroyed. A hit wakes it, disables its collider and passes an achievement;
 * 1.3 s later FixedUpdate returns it to idle.
 */
using UnityEngine;

public class Owl : Enemy
{
    float timeHit = 0;
    int flagsLeft = 6;

    void Start()
    {
        enemyTransform.Translate(new Vector3(0, 0, 20));
    }

    void FixedUpdate()
    {
        if (timeHit != 0 && Time.time - timeHit > 1.3f)
        {
            Anim.Play("idle");
            timeHit = 0;
        }
    }

    /// <summary>
    /// Re-enables the collider that OnHit disabled.
    /// </summary>
    public void OnOwlIdle()
    {
        collider.enabled = true;
    }

    public override void OnHit()
    {
        this.PlayAudioClip(hitSound);
        Anim.Play("wake_up");
        collider.enabled = false;
        timeHit = Time.time;
        AchieveCounter.SetAchievePassed(AchieveCounter.Achieves_E01L00.ShootInOwl, gameObject);
    }

    public void FlagDestroyed(GameObject obj)
    {
        // The sixth call brings the owl forward again; later calls push the count below zero and
        // do nothing else.
        flagsLeft--;
        if (flagsLeft == 0)
        {
            enemyTransform.Translate(new Vector3(0, 0, -20));
            AchieveCounter.SetAchievePassed(AchieveCounter.Achieves_E01L00.ShootInAllFlag, obj);
        }
    }
}
