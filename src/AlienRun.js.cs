/*
 * Spawned running alien: it plays its sprite clip with its audio source, then stops the audio and
 * destroys itself when the clip completes.
 */
using UnityEngine;

public class AlienRun : Enemy {

    public GameObject smokeObj;

    // Use this for initialization
    void  Start (){
        Anim.animationCompleteDelegate = new tk2dAnimatedSprite.AnimationCompleteDelegate(AnimationComplete);
	
        Anim.Play();	
        PlayAudioSource(null);
    }
	
    public void  AnimationComplete ( tk2dAnimatedSprite sprite  ,  int clipId  ){
        StopAudioSource();
        Destroy (this.gameObject);
    }
}
