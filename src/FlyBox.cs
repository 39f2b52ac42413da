/*
 * Box carried by a propeller or a parachute and tinted with one of the color enum values. Start
 * caches the box sprite, rebinds Anim to the fly module, and applies the color and fly type. A hit
 * asks the controller whether this color triggers, then plays either the matching color sound or a
 * generic hit sound. Death swaps in the broken-box sprite, plays the module's death clip and
 * falls; boxes below y = -2 are destroyed.
 */
using UnityEngine;

public class FlyBox : Enemy
{
    public AudioClip[] boxSounds;
    public AudioClip boxHitSound;
    public AudioClip vintSound;
    public AudioClip vintBrokenSound;
    public enum FlyType { vint, parashute };
    /// <summary>
    /// Colors run from 0 for red through 6 for violet, with none at -1; these values also serve as
    /// indexes into boxSounds.
    /// </summary>
    public enum BoxColor  {none = -1,  red, orange, yellow, green, lightblue, blue, violet }
    public GameObject flyModule;
    public GameObject box;
    tk2dSprite boxSprite;
    public FlyType flyType=FlyType.vint;
    public BoxColor boxColor;

    void Start()
    {
        boxSprite = box.GetComponent<tk2dSprite>();
        Anim = flyModule.GetComponent<tk2dAnimatedSprite>();
        SetCollor(boxColor);
        SetFlyType(flyType);
    }

    /// <summary>
    /// Stores the color, then tints the box sprite; values without a case leave the tint unchanged.
    /// </summary>
    public void SetCollor(BoxColor color=BoxColor.red) 
    {
        boxColor = color;
        switch (boxColor) 
        {
            case BoxColor.red:
                boxSprite.color = Color.red;
                break;
            case BoxColor.orange:
                boxSprite.color = new Color(1.0f, 0.5f, 0.0f);
                break;
            case BoxColor.yellow:
                boxSprite.color = Color.yellow;
                break;
            case BoxColor.green:
                boxSprite.color = Color.green;
                break;
            case BoxColor.lightblue:
                boxSprite.color = new Color(0.0f, 0.5f, 1.0f);
                break;
            case BoxColor.blue:
                boxSprite.color = Color.blue;
                break;
            case BoxColor.violet:
                boxSprite.color = Color.magenta;
                break;

        }
    }

    public void SetFlyType(FlyType type=FlyType.vint) 
    {
        flyType = type;
        // The parachute type plays the "parashut" clip; every other type plays "vint".
        Anim.Play(flyType==FlyType.parashute?"parashut":"vint");
    }

    void FixedUpdate() 
    {
        if (transform.position.y < -2.0f) 
        {
            Destroy(this.gameObject);
        }
    }

    public override void OnHit() 
    {
        base.OnHit();
        if(controller.BoxTrigger(boxColor))
        {
            // The sound is picked by color value; for example, green (3) plays boxSounds[3].
            this.PlayAudioClip(boxSounds[(int)boxColor]);
        }
        else
        {
            this.PlayAudioClip(boxHitSound);
        }
    }

    public override void Death()
    {
        // The die flag and the disabled collider make death run once and block further hits.
        if (!die)
        {
            die = true;
            collider.enabled = false;
            
            AddScore(deathScore);
            boxSprite.spriteId = boxSprite.GetSpriteIdByName("box_death");
            if (flyType == FlyType.parashute)
            {
                Anim.Play("parashut_death");
            }
            else
            {
                // Propeller boxes replace the current sound with a looping broken-propeller sound
                // whose max distance is 6.
                this.StopAudioSource();
                audio.volume = 0.7f;
                audio.minDistance = 0.1f;
                audio.maxDistance = 6.0f;
				audio.loop = true;
                this.PlayAudioSource(vintBrokenSound);
                Anim.Play("vint_death");
            }
            Fall(1.5f, "fall", -2.5f);
        }
    }
}
