/*
 * Runs the shootable radio antenna. A hit plays its sprite and, driven by FixedUpdate, emits up to
 * three growing wave sprites for rangeAnimation seconds. It handshakes with the scene's AlienInBox
 * from both sides: on a hit it asks whether the alien is waving, and the alien asks whether it is
 * transmitting. On success the antenna adopts the alien's end time and stays connected. When
 * waving ends the collider comes back only if no connection was made.
 */
using UnityEngine;
using System.Collections;

public class Antenna : Enemy {
    // radio signal wave
    private const int max = 3;
    private const float timeWave = 0.7f;
    public int rangeAnimation = 10;
    public GameObject waveObj;
    private ArrayList listWave = new ArrayList ();
    /// <summary>
    /// Wave timers and connection flag are 0 or false when idle and are protected so subclasses can
    /// set them.
    /// </summary>
    protected float timeStartWaveAnimation;
    protected float timeEndWaveAnimation;
    protected bool signalConnection;

    // START radio signal wave
    private void  CreateWaveAnimation (){
        // Spawning matches the alien's waves: at most 3, 0.7 seconds apart, each doubling in scale
        // over 2.1 seconds while alpha goes from 0 to 1 over 2.
        if ( this.listWave.Count == max ) {
            return ;
        }

        GameObject waveAnimation = Instantiate(this.waveObj) as GameObject;
        waveAnimation.transform.parent = this.enemyTransform;
        waveAnimation.transform.localPosition = new Vector3(0.0f, 0.0f, -0.1f);

        tk2dSprite sprite = waveAnimation.GetComponent<tk2dSprite>();
        AnimationCurve animationCurveX= 
          AnimationCurve.Linear(0.0f, sprite.transform.localScale.x, 2.1f,2.0f * sprite.transform.localScale.x);
        AnimationCurve animationCurveY = 
          AnimationCurve.Linear(0.0f, sprite.transform.localScale.y, 2.1f, 2.0f * sprite.transform.localScale.y);

        AnimationClip clip = new AnimationClip();
        clip.name = "wave" + this.listWave.Count;
        clip.SetCurve("", typeof(Transform), "localScale.x", animationCurveX);
        clip.SetCurve("", typeof(Transform), "localScale.y", animationCurveY);

      AnimationCurve animationCurveAlpha = 
        AnimationCurve.Linear(0, 0.0f, 2, 1.0f);
      clip.SetCurve("", typeof(Material), "_Color.a", animationCurveAlpha);

        sprite.animation.AddClip(clip, clip.name);
        sprite.animation.Play(clip.name);
        sprite.animation.wrapMode = WrapMode.Loop;

        this.listWave.Add(waveAnimation);

        timeStartWaveAnimation = Time.time + timeWave;
    }

    private void  StopWaveAnimation (){
        foreach (GameObject go in this.listWave) {
            tk2dSprite sprite = go.GetComponent<tk2dSprite>();
            sprite.animation.Stop ();

            go.active = false;
            Destroy (go);
        }
        this.listWave.Clear ();
    }

    private void  StartWaveAnimation (){
        // Waving lasts rangeAnimation seconds, 10 by default, unless a handshake replaces the end
        // time.
        this.timeEndWaveAnimation = Time.time + rangeAnimation;
        PlayAudioSource(null);
        CreateWaveAnimation ();
    }

    private void  UpdateWaveAnimation (){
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

    private void OnStopWaveAnimation (){
        // Without a connection the antenna can be shot again; with one it stays unhittable.
        // Stopping the sprite also makes IsAntennaRun false.
        collider.enabled = !this.signalConnection;
        Anim.Stop ();
        StopAudioSource();
    }
// END radio signal wave

    void  FixedUpdate () {
        // Runs every step; the zero checks in UpdateWaveAnimation make it do nothing while idle.
        UpdateWaveAnimation ();
    }

    public override void  OnHit () {
        // Ignored once connected; disabling the collider first blocks repeat hits while waving.
        if (!signalConnection) {
            collider.enabled = false;
            Anim.Play ();
            StartWaveAnimation ();
            CheckSignalFromAlien ();
        }
    }

    protected virtual void  CheckSignalFromAlien (){
        AlienInBox alien = FindObjectOfType(typeof(AlienInBox)) as AlienInBox;
        // With no alien in the scene the antenna stays unhittable and just finishes its waves.
        if ( alien == null ){
            collider.enabled = false;
            return;
        }
		
        float time = alien.CheckSignalAlien ();
        // A nonzero time means the alien is waving: both sides mark the connection and the antenna
        // stops with the alien. Example: if the alien waves until t=12.5 and the antenna is hit at
        // t=11, the waves end at 12.5 instead of 21.
        if (time != 0) {
            alien.SignalConnectionSuccess ();
            timeEndWaveAnimation = time;
            collider.enabled = false;
            signalConnection = true;
        }
    }

    // Called by the alien when he is connected to the recieve signal
    public bool CheckSignalConnection (float timeEndAlienSignal) {
        // Transmitting means the antenna sprite is playing, which lasts from OnHit until waving
        // stops.
        bool isAntennaRun = IsAntennaRun ();
        if (isAntennaRun) {
            timeEndWaveAnimation = timeEndAlienSignal;
            collider.enabled = false;
            signalConnection = true;
        }
        return isAntennaRun;
    }
	
    private bool  IsAntennaRun () {
        return (Anim != null ? Anim.isPlaying() : false);
    }
	
    /// <summary>
    /// Ends the waves early by the same path as a natural end.
    /// </summary>
    public void  StopSearchSignal (){
        this.timeEndWaveAnimation = 0;
        this.timeStartWaveAnimation = 0;
        this.StopWaveAnimation ();
        this.OnStopWaveAnimation ();
    }
}
