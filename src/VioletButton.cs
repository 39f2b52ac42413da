/*
 * Button hidden at start and revealed by VioletGift. The first hit plays its animation,
 * reactivates the Alien_part2 object with all its children and passes an achievement; later hits
 * only play the hit sound.
 */
using UnityEngine;

public class VioletButton : Enemy
{
    public AudioClip openAchiveSound;
    private bool isOpenAchive = false;
    public void Start()
    {
        gameObject.active = false;
    }

    /// <summary>
    /// Left empty so no generic hit sound plays here; OnHit plays its own sounds.
    /// </summary>
    public override void OnPlayHitSound()
    {
        //Mute ;)
    }

    #region Enemy Overrides
    public override void OnHit()
    {
        if (!isOpenAchive)
        {
            isOpenAchive = true;
            this.PlayAudioSource(openAchiveSound);
            Anim.Play();
            (FindObjectOfType(typeof(Alien_part2)) as Alien_part2).gameObject.SetActiveRecursively(true);
            AchieveCounter.SetAchievePassed(AchieveCounter.Achieves_E01L00.ShootInButton, gameObject);
        }
        else
        {
            this.PlayAudioSource(hitSound);
        }
    }
    #endregion

}
