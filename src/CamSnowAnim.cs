/*
 * Plays a "delay" clip on Start whose curves hold the current position, so only its length
 * matters. Its event calls EventStop after timeOffsetAnim seconds. EventStop then calls the
 * inherited Fall with speedAnim, "fall" and -2.5. FallStop is overridden to destroy the whole game
 * object.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(Animation))]
public class CamSnowAnim : Enemy
{
    public float timeOffsetAnim = 1.5f;
    public float speedAnim = 1.5f;
    
	void Start () 
    {
        AnimationClip delay = new AnimationClip();
        delay.SetCurve(String.Empty, typeof(Transform), "localPosition.x", AnimationCurve.Linear(0, transform.localPosition.x, timeOffsetAnim, transform.localPosition.x));
        delay.SetCurve(String.Empty, typeof(Transform), "localPosition.y", AnimationCurve.Linear(0, transform.localPosition.y, timeOffsetAnim, transform.localPosition.y));
        delay.SetCurve(String.Empty, typeof(Transform), "localPosition.z", AnimationCurve.Linear(0, transform.localPosition.z, timeOffsetAnim, transform.localPosition.z));
        
        AnimationEvent ev = new AnimationEvent();
        ev.functionName = "EventStop";
        // EventStop is private; the animation event still reaches it by name through message
        // dispatch.
        ev.time = timeOffsetAnim;
        delay.AddEvent(ev);
        delay.name = "delay";
        animation.AddClip(delay, delay.name);
        animation.Play(delay.name);
	}

    private void EventStop()
    {
		Fall (speedAnim, "fall", -2.5f);
    }

    public override void FallStop()
    {
        Destroy(gameObject);
    }
}
