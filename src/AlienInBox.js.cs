/*
 * Drives a box alien through a timed animation cycle: the door opens, the alien peeks out, then
 * rises with an antenna and sends up to three expanding wave sprites. Two callbacks move it along.
 * When a tk2d clip completes, the state advances and a deadline is set in timeNextAnimation, and
 * FixedUpdate plays the next clip once that deadline passes. While waving it handshakes with the
 * scene's Antenna. If the connection was made, the alien ends with the success clip; otherwise it
 * retreats and the cycle repeats. A hit closes the door and restarts the cycle at open_door.
 */
using System;
using UnityEngine;
using System.Collections;

public class AlienInBox : Enemy {

    /// <summary>
    /// Phase of the cycle, switched on by both AnimationComplete and FixedUpdate; none is the value
    /// until PlayOpenDoor is called, and no handler acts on it.
    /// </summary>
    enum State {
        none,
        open_door,
        exit_alien_out,
        exit_alien_in,
        exit_alien_with_antena,
        exit_alien_success,
        wave_animation
    }

    /// <summary>
    /// Seconds the alien keeps waving; StartWaveAnimation adds it to Time.time to get
    /// timeEndWaveAnimation.
    /// </summary>
    public int durationWaveAnimation = 3;
    /// <summary>
    /// Cap on wave sprites alive at once in listWave.
    /// </summary>
    private const int max = 3;
    /// <summary>
    /// Delay in seconds between spawning one wave sprite and the next.
    /// </summary>
    private const float timeWave = 0.7f;
    public AudioClip openDoorSound;
    public AudioClip closeDoorSound;
    public AudioClip upsetSound;
    public AudioClip findsTheShipSound;
    public AudioClip jumpsOfTheBoxSound;
    public GameObject waveObj;
    public GameObject alienJump;
    public Vector3 alienJumpPosition;

    /// <summary>
    /// Time.time deadline for FixedUpdate's next action; 0 means nothing is scheduled, and 1 acts
    /// as a deadline already passed once game time is past one second.
    /// </summary>
    private float timeNextAnimation;
    /// <summary>
    /// Wave GameObjects currently alive, all destroyed together by StopWaveAnimation.
    /// </summary>
    private ArrayList listWave = new ArrayList ();		
    private Antenna antenna;
    /// <summary>
    /// Set when the handshake with the Antenna succeeds from either side; OnStopWaveAnimation reads
    /// it to pick the closing state.
    /// </summary>
    private bool signalConnection; 
    private State state; 
	
    /// <summary>
    /// Time.time at which the next wave sprite is due, or 0 when no further sprite is pending.
    /// </summary>
    private float timeStartWaveAnimation;
    /// <summary>
    /// Time.time at which waving ends, or 0 when not waving; the Antenna copies this value so both
    /// stop together.
    /// </summary>
    private float timeEndWaveAnimation;
	
    void  Start () {
        // Clip completion advances the cycle, and the frame-event handler reacts to the jump
        // event.
        Anim.animationCompleteDelegate  = new tk2dAnimatedSprite.AnimationCompleteDelegate(AnimationComplete);

        Anim.animationEventDelegate = new tk2dAnimatedSprite.AnimationEventDelegate(OnTriggerAlien);
        // The alien cannot be hit until it shows itself.
        collider.enabled = false;

        // Cached for the handshake in CheckSignalConnection, which expects an Antenna in the
        // scene.
        antenna = FindObjectOfType(typeof(Antenna)) as Antenna;
    }

    /// <summary>
    /// Frame-event callback: on a frame tagged jump it spawns the jumping-alien prefab as a child
    /// at alienJumpPosition, plays the jump sound and awards deathScore; other tags are ignored.
    /// </summary>
    void  OnTriggerAlien ( tk2dAnimatedSprite sprite ,  tk2dSpriteAnimationClip clip ,  tk2dSpriteAnimationFrame frame ,  int i  ){
        switch (frame.eventInfo) {
        case "jump":
            GameObject jumpingAlien = Instantiate(alienJump) as GameObject;
            jumpingAlien.transform.parent = this.enemyTransform;
            jumpingAlien.transform.localPosition = alienJumpPosition;
            this.PlayAudioSource(jumpsOfTheBoxSound);
            AddScore (deathScore);
            break;
        }		
    }
	

    /// <summary>
    /// Runs when any clip ends and decides what follows from the current state, not from clipId.
    /// Example: after the door clip, in state open_door, the alien waits a random 1 to 2 seconds
    /// and FixedUpdate then plays exit_out. The close clip started by OnHit also ends in state
    /// open_door, so a hit leads back to exit_out the same way.
    /// </summary>
    public void  AnimationComplete (  tk2dAnimatedSprite sprite  ,  int clipId ){
        switch (this.state) {
        case State.open_door:
            timeNextAnimation = Time.time + UnityEngine.Random.Range (1.0f, 2.0f);
            this.state = State.exit_alien_out;
            break;
        case State.exit_alien_out:
            collider.enabled = false;
            this.state = State.exit_alien_with_antena;
            timeNextAnimation = Time.time + UnityEngine.Random.Range (1.0f, 2.0f);
            break;
        // After the antenna clip the alien becomes hittable and starts waving; setting
        // timeNextAnimation to 1, a time already past, makes FixedUpdate call UpdateWaveAnimation
        // on every step until waving ends.
        case State.exit_alien_with_antena:
            collider.enabled = true;
            this.state = State.wave_animation;
            timeNextAnimation = 1.0f;
            StartWaveAnimation ();

            // Runs after StartWaveAnimation so timeEndWaveAnimation is already set when the
            // Antenna copies it.
            CheckSignalConnection ();
            break;
        case State.exit_alien_in:
            // After retreating, the alien comes back up with the antenna after a random 1 to 2
            // seconds.
            timeNextAnimation = Time.time + UnityEngine.Random.Range (1.0f, 2.0f);
            this.state = State.exit_alien_with_antena;
            break;
        // The success clip ends the cycle: no new state or deadline is set here, so nothing
        // further runs.
        case State.exit_alien_success:
            break;
        }
    }
	
    /// Check is Alien is have a signal
    public float  CheckSignalAlien (){
        // Returns the waving end time while waving and 0 otherwise, so the Antenna reads 0 as no
        // signal and any other value as the end time to share.
        return this.state == State.wave_animation ? this.timeEndWaveAnimation : 0;
    }

    /// <summary>
    /// Called by the Antenna when it is hit while this alien is waving.
    /// </summary>
    public void  SignalConnectionSuccess (){
        this.signalConnection = true;
    }

    private void  CheckSignalConnection (){
        // Asks the Antenna whether it is transmitting; if so the Antenna adopts this end time. A
        // false answer overwrites any earlier success flag.
        this.signalConnection = antenna.CheckSignalConnection (this.timeEndWaveAnimation);
    }
	
    //=============================================================
    /// RUN Animation
    void  FixedUpdate () {
        // A zero deadline means idle; every case except wave_animation zeroes it, so each clip
        // starts only once.
        if (this.timeNextAnimation != 0 && this.timeNextAnimation < Time.time ) {
            switch (this.state) {
            case State.exit_alien_out:
                this.timeNextAnimation = 0;
                Anim.Play("exit_out");
                collider.enabled = true;
                break;
            case State.exit_alien_with_antena:
                this.collider.enabled = true;
                this.timeNextAnimation = 0;
                Anim.Play("exit_antenna");
                break;
            case State.exit_alien_in:
                collider.enabled = false;
                this.timeNextAnimation = 0;
                this.PlayAudioSource(upsetSound);
                Anim.Play("exit_in");
                break;
            case State.exit_alien_success:
                collider.enabled = false;
                this.timeNextAnimation = 0;
                this.PlayAudioSource(findsTheShipSound);
                Anim.Play("signal_success");
                break;
            // Waving leaves the deadline at 1, so this case runs on every step.
            case State.wave_animation:
                UpdateWaveAnimation ();
                break;
            }			
        }
    }

    /// PLAY Animation
    public void  PlayOpenDoor () {
        // Entry point of the cycle; completion of the door clip schedules the first peek.
        this.state = State.open_door;
        this.PlayAudioSource(openDoorSound);
        this.Anim.Play("door");
    }
	
    //===============================================================
    //	// START DAMAGE
    public override void OnHit () {		
        this.PlayAudioSource(closeDoorSound);
        this.Anim.Play("close");
        // This reset is made pointless by the assignment below, which always sets the deadline again.
        timeNextAnimation = 0;
		
        // Removes the wave sprites and zeroes both wave times, so CheckSignalAlien reports 0 from
        // now on.
        StopWaveAnimation ();
        collider.enabled = false;
		
        timeNextAnimation = Time.time + UnityEngine.Random.Range (1.0f, 2.0f);
        // In state open_door, completion of the close clip leads to exit_out after a random delay,
        // restarting the cycle.
        this.state = State.open_door;
    }
	
    //==============================================================
    //  WAVE ANIMATION
    //	START
    //==============================================================
    private void CreateWaveAnimation () {
        // At most max sprites exist; returning here leaves timeStartWaveAnimation at 0, so
        // spawning stops. With timeWave 0.7 the three waves start at roughly 0, 0.7 and 1.4
        // seconds into waving.
        if (this.listWave.Count == max) {
            return ;
        }
		
        GameObject waveAnimation = Instantiate(this.waveObj) as GameObject;
        waveAnimation.transform.parent = this.enemyTransform;
        waveAnimation.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        waveAnimation.transform.localPosition = new Vector3(0.17f, 0.07f, -0.1f);
        waveAnimation.transform.localRotation = new Quaternion( 0, 30, 0, 0 );
		
        tk2dSprite sprite = waveAnimation.GetComponent<tk2dSprite>();
        // Each wave grows linearly to twice its starting size over 2.1 seconds; with the 0.5 scale
        // set above, x and y grow from 0.5 to 1.0.
        AnimationCurve animationCurveX= 
                AnimationCurve.Linear(0.0f, sprite.transform.localScale.x, 2.1f,2.0f * sprite.transform.localScale.x);
        AnimationCurve animationCurveY = 
                AnimationCurve.Linear(0.0f, sprite.transform.localScale.y, 2.1f, 2.0f * sprite.transform.localScale.y);
       
        // Built at run time and named by its index, so each sprite's Animation gets a distinct
        // clip name.
        AnimationClip clip = new AnimationClip();
        clip.name = "wave" + this.listWave.Count;
        clip.SetCurve("", typeof(Transform), "localScale.x", animationCurveX);
        clip.SetCurve("", typeof(Transform), "localScale.y", animationCurveY);
		
        // The material colour's alpha runs from 0 to 1 over 2 seconds, alongside the growth.
        AnimationCurve animationCurveAlpha = 
               AnimationCurve.Linear(0, 0.0f, 2, 1.0f);
        clip.SetCurve("", typeof(Material), "_Color.a", animationCurveAlpha);
		
		
        sprite.animation.AddClip(clip, clip.name);
        sprite.animation.Play(clip.name);
        // Looping repeats the grow-and-alpha sequence until StopWaveAnimation stops it.
        sprite.animation.wrapMode = WrapMode.Loop;
		
        this.listWave.Add(waveAnimation);
		
        // Schedules the next wave for UpdateWaveAnimation to spawn.
        timeStartWaveAnimation = Time.time + timeWave;
    }
	
    /// <summary>
    /// Zeroes both wave times so UpdateWaveAnimation and CheckSignalAlien see no waving, then
    /// stops, hides and destroys every wave sprite.
    /// </summary>
    private void StopWaveAnimation () {
        timeEndWaveAnimation = 0;
        timeStartWaveAnimation = 0;
        foreach (GameObject go in this.listWave) {
            tk2dSprite sprite = go.GetComponent<tk2dSprite>();
            sprite.animation.Stop ();
			
            go.active = false;
            Destroy (go);
        }
        this.listWave.Clear ();
    }
	
    private void StartWaveAnimation () {
        // Waving ends durationWaveAnimation seconds from now unless a hit stops it first.
        this.timeEndWaveAnimation = Time.time + durationWaveAnimation;
        CreateWaveAnimation ();
    }

    /// <summary>
    /// Called on each FixedUpdate step while waving: spawns the next wave once it is due, and once
    /// the end time passes removes all waves and chooses the closing state.
    /// </summary>
    private void UpdateWaveAnimation () {
        if (timeStartWaveAnimation != 0 && timeStartWaveAnimation < Time.time) {
            timeStartWaveAnimation = 0;
            CreateWaveAnimation ();
        }
        if (timeEndWaveAnimation != 0 && timeEndWaveAnimation < Time.time) {
            timeEndWaveAnimation = 0;
            timeStartWaveAnimation = 0;
            StopWaveAnimation ();
            OnStopWaveAnimation ();
        }
    }

    private void OnStopWaveAnimation () {
        // timeNextAnimation 1 is already past, so the next FixedUpdate step plays signal_success
        // or exit_in at once.
        this.state = this.signalConnection ? State.exit_alien_success : State.exit_alien_in;
        timeNextAnimation = 1;
    }
	
    //==============================================================
    //  WAVE ANIMATION
    // END
    //==============================================================
}
