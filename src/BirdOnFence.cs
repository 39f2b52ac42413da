/*
 * Bird on a fence, frozen in ice until the electric box sends it Shock. Hit while frozen, the ice
 * breaks and it scores deathScore; hit after the shock, it plays its fly sprite clip and its
 * movement animation. ChangeToDeath scores 25, passes the alien achievement and opens the door of
 * the AlienInBox.
 */
using UnityEngine;

public class BirdOnFence : Enemy
{
    bool shocked = false;
    public GameObject ice;
    public GameObject fly;

    public AudioClip deathAfterBoxSound;
    public AudioClip newBoxHitSound;
    public AudioClip breakSound;

    #region MonoBehaviour
    void Start()
    {
        fly.active = false;
        // Anim is rebound to the fly child's sprite, so every clip call in this class plays on
        // that child.
        Anim = fly.GetComponent<tk2dAnimatedSprite>();
    }
    void ChangeToDeath()
    {
        fly.active = true;
        AddScore(25);
        AchieveCounter.SetAchievePassed(AchieveCounter.Achieves_E01L00.FindAlien, gameObject);
        Anim.Play("death");
        AlienOpenDoor();
        this.PlayAudioSource(deathAfterBoxSound);
        Destroy(gameObject, 0.5f);
    }

    public virtual void AlienOpenDoor()
    {
        // Expects an AlienInBox in the scene; the first one found plays its door animation.
        AlienInBox alienInBox = FindObjectOfType(typeof(AlienInBox)) as AlienInBox;
        alienInBox.PlayOpenDoor();
    }

    void Shock()
    {
        shocked = true;
        fly.active = enabled;
        Destroy(ice);
        Anim.Play("idle");
    }

    #endregion

    #region Enemy Overrides
    public override void OnHit()
    {
        if (die)
        {
            return;
        }
        
        // die is set before branching, so only the first hit has any effect.
        die = true;

        if (!shocked)
        {
            this.PlayAudioSource(breakSound);
            ice.animation.Play();
            Destroy(gameObject, 1);
            AddScore(deathScore);
        }
        else
        {
            Anim.Play("fly");
            animation.Play();
        }
    }

    #endregion

}
