/*
 * An eye that blinks on its own timers and can only be hit while open. It stays shut 0.7 to 1.8 s
 * (0.5 to 1.2 s at start), then open 2 to 3 s at 30% odds or 0.1 to 0.3 s otherwise.
 */
using UnityEngine;

public class Eye : Enemy
{
    public Vector2 eyeLifeTime;
    bool opened = false;
    
    float openEyeTime;
    float closeEyeTime;
    float deathTime;

	public AudioClip openSound;
	
    void Start()
    {
        openEyeTime = Time.time + Random.Range(0.5f, 1.2f);
        deathTime = Time.time + Random.Range(eyeLifeTime.x, eyeLifeTime.y);
    }

    void FixedUpdate()
    {
        if (!opened && openEyeTime < Time.time)
        {
            // Lifetime is checked only when the eye is about to open.
            if (Time.time > deathTime)
                Destroy(gameObject);
            Anim.Play("open");
			PlayAudioSource(openSound);
            opened = true;
            closeEyeTime = Time.time + (Random.Range(0f, 1f) > 0.7f ? Random.Range(2f, 3f) : Random.Range(0.1f, 0.3f));
        }

        if (opened && Time.time > closeEyeTime)
        {
            Anim.Play("close");
            opened = false;
            openEyeTime = Time.time + Random.Range(0.7f, 1.8f);
        }
    }

    void SendMessageToEyeSpawner(string message)
    {
        var spawner = FindObjectOfType(typeof(EyeSpawner)) as EyeSpawner;
        if (spawner != null)
        {
            // The parent object is the eye's place, which the spawner marks free.
            var eyeObj = enemyTransform.parent.gameObject;
            spawner.SendMessage(message, eyeObj);
        }
    }

    public override void OnHit()
    {
        if (!opened)
            return;

		SendMessageToEyeSpawner("EyeKilled");
        base.OnHit();
    }	
}
