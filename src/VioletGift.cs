/*
 * Violet present that plays a jump clip on hits until Enable(true) is called. After that, a hit
 * plays its open animation and disables the collider. When that animation completes, the present's
 * renderer is hidden and the violet button is activated.
 */
using UnityEngine;

public class VioletGift : Enemy
{
    public AudioClip hitOpenSound;
    public GameObject violetButton;
    bool isActive = false;

    void Start()
    {
        isActive = false;
        // Set once here, so every sprite clip that completes on Anim runs OpenAnimationComplete.
        Anim.animationCompleteDelegate = OpenAnimationComplete;
    }

    public void OpenAnimationComplete(tk2dAnimatedSprite sprite, int clipId)
    {
        gameObject.renderer.enabled = false;
        violetButton.active = true;
    }

    public void Enable(bool enable) 
    {
        isActive = enable;
    }

    public override void OnPlayHitSound()
    {
        this.PlayAudioSource(isActive?hitOpenSound:hitSound);
    }

    public override void OnHit()
    {
        if (isActive)
        {
            Anim.Play();
            collider.enabled = false;                  
        }
        else
        {
            animation.Play("VioletGiftJump");
        }
    }
}
