/*
 * Animates an alien pushing a dynamite plunger. A press frame event starts a press: alien and
 * plunger move down together to a target height, move back up past the start, then snap into
 * place. A normal press only replays the sprite and marks an achievement. After the dynamite is
 * hit, OnDinamitHit makes presses deeper and slower and flags detonation. The press that then
 * completes triggers the explosion, whose boom event removes the antenna, breaks the ice and
 * spawns the UFO. The state runs none, down, up, anim, then back to none.
 */
using UnityEngine;

public class AlienPressTrigger : Enemy {

    enum State {
        none,
        down,
        up,
        anim
    }

    public uint maxCount = 4; // count of the press

    public AudioClip alienJumpDinamitSound;
    private GameObject dinamitTrigger;
    private Dinamit dinamit;
    public GameObject alienBlackObj;
    public GameObject explosionObj;
    public Vector3 positionExplosion;
    public GameObject ufoObj;
    public Vector3 positionUfo;
    private GameObject explosion;
    /// <summary>
    /// Units per second for the press movement; OnDinamitHit lowers it to 0.1.
    /// </summary>
    private float speed = 0.3f;

    /// <summary>
    /// Shallow target, 0.019 below the alien's height at the press event.
    /// </summary>
    private float triggerMinPosY;
    /// <summary>
    /// Deep target, a further 0.03 below triggerMinPosY.
    /// </summary>
    private float triggerMaxPosY;
    /// <summary>
    /// Height the downward move must pass before it turns back up.
    /// </summary>
    private float triggerPosY;
    /// <summary>
    /// Set by OnDinamitHit; makes the end of a press explode instead of repeat.
    /// </summary>
    private bool detonation;
    /// <summary>
    /// With detonation set, the up move leads to anim only once this is true; otherwise the plunger
    /// goes down once more.
    /// </summary>
    private bool pressTriggerToExplosion;

    private State state;
    /// <summary>
    /// Positions captured at the press event and restored exactly in the anim state, whatever
    /// distance the per-step moves covered.
    /// </summary>
    private Vector3 startPosAlien;
    private Vector3 startPosTrigger;

    void  Start (){
        // The plunger object is found through its marker component, so a DinamitTrigger must exist
        // in the scene.
        DinamitTrigger dt = FindObjectOfType(typeof(DinamitTrigger)) as DinamitTrigger;
        dinamit = FindObjectOfType(typeof(Dinamit)) as Dinamit;
        dinamitTrigger = dt.gameObject;
		
        // The press frame event, handled by OnTrigger, starts each press.
        Anim.animationEventDelegate = new tk2dAnimatedSprite.AnimationEventDelegate(OnTrigger);	
        Anim.Play ();
    }

    void  FixedUpdate () {
        // none: waiting for the next press event.
        if (state == State.none) {
            return;
        }

        // Transitions are checked before moving, so a state changed here already sets this step's
        // movement.
        if ( state == State.down ) {
            if ( enemyTransform.localPosition.y < triggerPosY ) {
                state = State.up;
                // Reaching the bottom with detonation set arms the explosion.
                if (detonation) {
                    pressTriggerToExplosion = true; // Explosion ON
                }
            }
        }
        if ( state == State.up ) {
            if ( enemyTransform.localPosition.y > startPosAlien.y ) {
                // Back at the top, the press finishes if there is no detonation or it is armed.
                // Example: if detonation is set while a shallow press is on its way up, it is not
                // armed yet, so the plunger goes down again to the deep target, comes back up and
                // then explodes.
                if ( pressTriggerToExplosion || !detonation ) {
                    state = State.anim;
                } else if ( detonation && !pressTriggerToExplosion ) {
                    pressTriggerToExplosion = true; // Explosion ON
                    state = State.down;
                }
            }
        }
		
        switch (state) {
        case State.down:
		
            // Alien and plunger move by the same frame-scaled step, for example 0.006 units at 0.3
            // units per second and a 0.02 second step.
            float ddelta = speed * Time.deltaTime;
            enemyTransform.Translate(Vector3.down * ddelta);
            dinamitTrigger.transform.Translate (Vector3.down * ddelta);
            break;
        case State.up:
            float udelta = speed * Time.deltaTime;
            enemyTransform.Translate(Vector3.up * udelta);
            dinamitTrigger.transform.Translate (Vector3.up * udelta);
            break;
        case State.anim:	
            // Both are snapped back to the positions recorded at the press event.
            enemyTransform.localPosition = startPosAlien;
            dinamitTrigger.transform.localPosition = startPosTrigger;
			
            if (!detonation) {
                // A normal press marks the achievement and replays the sprite, whose next press
                // event starts another press.
                AchieveCounter.SetAchievePassed(AchieveCounter.Achieves_E01L00.ShootinLocator, this.gameObject);
                Anim.Play();
            } else {
                // Detonation: explosion and flying black alien, then this object is hidden and
                // destroyed after 2 seconds, and the dynamite and plunger are removed.
                DetonationAnim ();
                AlienBlackFlyAnim ();
				
                this.gameObject.active = false;
                Destroy(this.gameObject, 2);
				
                AlienRunSmoke ars = FindObjectOfType(typeof(AlienRunSmoke)) as AlienRunSmoke;
                ars.DestroyDinamitObject ();
            }
            // Back to idle until the next press event.
            state = State.none;
            break;
        }
    }

    /// <summary>
    /// Called by Dinamit when it is hit: switches the target to the deep height and slows the press
    /// to 0.1 units per second. Example: a press at y 0.5 gives a shallow target of 0.481 and a
    /// deep one of 0.451.
    /// </summary>
    public void  OnDinamitHit () {
        this.triggerPosY = this.triggerMaxPosY;
        this.speed = 0.1f;
        this.detonation = true;
    }
	
    private void DetonationAnim () {
        AddScore (deathScore);
		
        // The explosion is parented beside the alien rather than under it, and is kept in
        // explosion so the completion callback can destroy it.
        explosion = Instantiate(this.explosionObj) as GameObject;
        explosion.transform.parent = this.enemyTransform.parent;
        explosion.transform.localPosition = this.positionExplosion;
		
        tk2dAnimatedSprite anim = explosion.GetComponent<tk2dAnimatedSprite>();
        anim.animationCompleteDelegate = new tk2dAnimatedSprite.AnimationCompleteDelegate(ExplosionAnimationComplete);	
        anim.animationEventDelegate = new tk2dAnimatedSprite.AnimationEventDelegate(OnTriggerExplosion);	
        anim.Play ();	
		
        // achieve checking
        AchieveCounter.SetAchievePassed(AchieveCounter.Achieves_E01L00.ShootInTnT, this.gameObject);
    }
	
    /// <summary>
    /// On the boom frame: hides the Antenna and destroys it after 2 seconds, plays the IceBreak
    /// sprite and spawns the UFO at positionUfo; each lookup expects its object to exist.
    /// </summary>
    void  OnTriggerExplosion ( tk2dAnimatedSprite sprite ,  tk2dSpriteAnimationClip clip ,  tk2dSpriteAnimationFrame frame ,  
                                                                                                int i  ){
        switch (frame.eventInfo) {
        case "boom":
            Antenna antenna = FindObjectOfType(typeof(Antenna)) as Antenna;
            antenna.gameObject.active = false;
            Destroy(antenna.gameObject, 2);
			
            IceBreak iceBreak = FindObjectOfType(typeof(IceBreak)) as IceBreak;
            tk2dAnimatedSprite anim = iceBreak.GetComponent<tk2dAnimatedSprite>();
            anim.Play();
			
            GameObject ufo = Instantiate(this.ufoObj) as GameObject;
            ufo.transform.parent = this.enemyTransform.parent;
            ufo.transform.localPosition = this.positionUfo;			
            break;
        }		
    }
	
    private void AlienBlackFlyAnim () {
        // Spawns the black alien at this alien's local position, which the anim state has just
        // reset to the start, and plays its default animation.
        GameObject alienBlack = Instantiate(this.alienBlackObj) as GameObject;
        alienBlack.transform.parent = this.enemyTransform.parent;
        alienBlack.transform.localPosition = this.enemyTransform.localPosition;
		
        alienBlack.animation.Play ();
    }
	
    public void  ExplosionAnimationComplete ( tk2dAnimatedSprite sprite ,  int clipId ){
        Destroy (this.explosion);
    }

    /// <summary>
    /// Each press event enables the dynamite collider when the dynamite exists, starts a downward
    /// move and recomputes both target heights from the current height. Once detonation is set,
    /// triggerPosY is not reset here and keeps the deep value from OnDinamitHit.
    /// </summary>
    void  OnTrigger ( tk2dAnimatedSprite sprite ,  tk2dSpriteAnimationClip clip ,  tk2dSpriteAnimationFrame frame ,  int i  ){
        switch (frame.eventInfo) {
        case "press":
            this.PlayAudioClip(alienJumpDinamitSound);
		
            if (dinamit != null) {
                dinamit.collider.enabled = true;
            }
            this.state = State.down;

            this.triggerMinPosY = this.enemyTransform.localPosition.y - 0.019f;
            this.triggerMaxPosY = this.triggerMinPosY - 0.03f;

            if (!detonation) {
                this.triggerPosY = this.triggerMinPosY;
            }

            // x is read from transform, but y and z are read from enemyTransform.
            this.startPosAlien = new Vector3(transform.localPosition.x, this.enemyTransform.localPosition.y, this.enemyTransform.localPosition.z);
            this.startPosTrigger = new Vector3(this.dinamitTrigger.transform.localPosition.x, this.dinamitTrigger.transform.localPosition.y, this.dinamitTrigger.transform.localPosition.z);
			
            break;
        }		
    }
}
