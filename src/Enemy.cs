using System;
using UnityEngine;

public class Enemy : AudioFx
{
	public int deathScore;
	public float destroyTime;
	public bool isStatic;
	public bool hitable = true;
	public AudioClip hitSound;
	public AudioClip deathSound;
	public GameObject messageObject;
	public string messageHit = "";
	public string messageDestroy = "";

	protected bool die;
	protected GameController controller;
	public Transform enemyTransform { get; private set; }
	public tk2dAnimatedSprite Anim { get; set; }

	public virtual void OnTriggerEnter(Collider collider) { }
	public virtual void OnPlayHitSound() { }
	public virtual void OnHit() { }
	public virtual void OnHitPosition(Vector3 snowballPosition) { }
	public void OnHitOther(Collider collider) { }
	public virtual void Death() { }
	public void Death(float destroyTime) { }
	public void AddScore(int score) { }
	public virtual void Visible(bool isVisible) { }
	public void Fall(float speed, string clipName, float yMin) { }
	public virtual void FallStop() { }
	public new void PlayAudioSource(AudioClip clip = null, Action onComplete = null) { base.PlayAudioSource(clip, onComplete); }
}
