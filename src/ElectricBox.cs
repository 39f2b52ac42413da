/*
 * Electric box that advances one stage per hit, scoring 1 point each time. Stage 1 drops the snow
 * on top and destroys it after 1 s. Stage 2 opens the box with a looping sound. Stage 3 stops the
 * loop, shocks every Bird and the BirdOnFence, and passes an achievement; from stage 4 on, hits do
 * nothing.
 */
using UnityEngine;

public class ElectricBox : Enemy
{
    public AudioClip hit1Sound;
    public AudioClip hit2CycleSound;
    public AudioClip hit3Sound;
    public GameObject birds;
    public GameObject snow;
    int stage = 1;

    void StartStage3()
    {
        // This local array shadows the birds field; it holds every Bird in the scene, and each one
        // is sent Shock by message.
        Object[] birds = FindObjectsOfType(typeof(Bird));

        foreach (Bird bird in birds)
        {
            bird.SendMessage("Shock");
        }
        BirdOnFenceShock();

        AchieveCounter.SetAchievePassed(AchieveCounter.Achieves_E01L00.ShootTransformer, gameObject);
    }

    public virtual void BirdOnFenceShock()
    {
        BirdOnFence birdOnFence = (BirdOnFence)FindObjectOfType(typeof(BirdOnFence));
        if (birdOnFence != null)
        {
            birdOnFence.SendMessage("Shock");
        }
    }

    public override void OnHit()
    {
        if (stage == 1)
        {
            this.PlayAudioSource(hit1Sound);
            snow.rigidbody.useGravity = true;
            Destroy(snow, 1f);
            Anim.Play();
            AddScore(1);
            stage++;
        }
        else if (stage == 2)
        {
            // Looping is switched on before playback so the stage-2 sound repeats until stage 3
            // stops it.
            audio.loop = true;
            this.PlayAudioSource(hit2CycleSound);
            Anim.Play("open");
            AddScore(1);
            stage++;
        }
        else if (stage == 3)
        {
            StopAudioSource();
            audio.loop = false;
            this.PlayAudioSource(hit3Sound);
            audio.clip = hit3Sound;
            Anim.Play("snow");
            AddScore(1);
            StartStage3();
            stage++;
        }
    }
}
