using System;
using UnityEngine;

/// <summary>
/// Base of every target. A thrown snowball reaching its trigger counts once (SnowBall.TryLock):
/// the hit sound plays and, unless the target is static, messageHit is sent and the hit goes to
/// OnHitPosition, OnHit and by default Death, which scores, sends messageDestroy and removes it.
/// </summary>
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
	// The level's GameController; null in the menu.
	protected GameController controller;
	public Transform enemyTransform { get; private set; }
	public tk2dAnimatedSprite Anim { get; set; }

	// No subclass declares Awake, so the set-up is here.
	void Awake()
	{
		enemyTransform = transform;
		Anim = GetComponent<tk2dAnimatedSprite>();
		controller = FindObjectOfType(typeof(GameController)) as GameController;
	}

	public virtual void OnTriggerEnter(Collider collider)
	{
		if (!hitable || die)
		{
			return;
		}
		SnowBall ball = collider.GetComponent<SnowBall>();
		if (ball != null)
		{
			// One snowball counts for one hit, even when it reaches several targets.
			if (ball.TryLock())
			{
				OnPlayHitSound();
				if (isStatic)
				{
					return;
				}
				if (messageObject != null && messageHit.Length > 0)
				{
					messageObject.SendMessage(messageHit);
				}
				OnHitPosition(ball.snowBallTransform.position);
			}
		}
		else
		{
			OnHitOther(collider);
		}
	}

	public virtual void OnPlayHitSound()
	{
		if (hitSound != null)
		{
			PlayAudioSource(hitSound);
		}
	}

	public virtual void OnHit()
	{
		Death();
	}

	public virtual void OnHitPosition(Vector3 snowballPosition)
	{
		OnHit();
	}

	// Something other than a snowball entered the trigger.
	public void OnHitOther(Collider collider)
	{
	}

	public virtual void Death()
	{
		Death(destroyTime);
	}

	public void Death(float destroyTime)
	{
		if (!die)
		{
			die = true;
			AddScore(deathScore);
			Destroy(gameObject, destroyTime);
			if (messageObject != null && messageDestroy.Length > 0)
			{
				messageObject.SendMessage(messageDestroy);
			}
		}
	}

	public void AddScore(int score)
	{
		if (controller != null)
		{
			controller.AddScore(score);
		}
	}

	public virtual void Visible(bool isVisible)
	{
		if (renderer != null)
		{
			renderer.enabled = isVisible;
		}
		if (collider != null)
		{
			collider.enabled = isVisible;
		}
	}

	/// <summary>
	/// Plays clipName, a clip made here that moves local y down to yMin at speed units per second;
	/// its end calls FallStop.
	/// </summary>
	public void Fall(float speed, string clipName, float yMin)
	{
		float y = enemyTransform.localPosition.y;
		float length = Mathf.Abs(y - yMin) / speed;
		AnimationClip clip = new AnimationClip();
		clip.SetCurve(string.Empty, typeof(Transform), "localPosition.y", AnimationCurve.Linear(0f, y, length, yMin));
		AnimationEvent evt = new AnimationEvent();
		evt.functionName = "FallStop";
		evt.time = length;
		clip.AddEvent(evt);
		animation.AddClip(clip, clipName);
		animation.Play(clipName);
	}

	public virtual void FallStop()
	{
		Destroy(gameObject);
	}

	public new void PlayAudioSource(AudioClip clip = null, Action onComplete = null)
	{
		base.PlayAudioSource(clip, onComplete);
	}
}
