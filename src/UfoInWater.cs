/*
 * A UFO resting in water. PlayAnimation plays its sound and sprite animation. Once the clip
 * completes, Update waits 0.15 seconds, spawns the flying UFO at height ufoPosY, hides this object
 * and destroys it two seconds later.
 */
using UnityEngine;

public class UfoInWater : Enemy
{
	public AudioClip ufoStartSound;
	/// <summary>
	/// Zero means no launch is pending. AnimationComplete sets this to the launch time.
	/// </summary>
	private float timeAnimStart = 0f;
	public float ufoPosY = 0.34f;
	public GameObject ufoFlyObj;
	private const float deltaAnim = 0.15f;
	
	// Use this for initialization
	void Start()
	{
		Anim.animationCompleteDelegate = AnimationComplete;
	}
	
	private void AnimationComplete(tk2dAnimatedSprite sprite, int clipId)
	{
		timeAnimStart = Time.time + deltaAnim;
	}
	
	public void PlayAnimation()
	{
	    AudioFx.PlayAudioClip(this.gameObject,ufoStartSound);
		Anim.Play();
	}
	
	void Update()
	{
		if (timeAnimStart != 0f && timeAnimStart < Time.time) {
			timeAnimStart = 0f;
			
			GameObject ufo = Instantiate(this.ufoFlyObj) as GameObject;
			ufo.transform.parent = enemyTransform.parent;
			ufo.transform.localPosition = new Vector3(this.transform.localPosition.x,this.ufoPosY,enemyTransform.localPosition.z);
			this.gameObject.active = false;
			Destroy(gameObject,2f);
		}
	}
	
}
