/*
 * A gramophone that pauses the music and plays its own audio. FadeInStop, called at the end of the
 * fade-in, shows four notes for 4 s and asks a DanceSnowmenScenario, if one exists, to start
 * dancing. FixedUpdate then hides the notes, waits 0.1 s, plays the fade-out and resumes the
 * music; FadeOutStop destroys the object.
 */
using UnityEngine;

public class Gramophone : MonoBehaviour
{
	public GameObject note1;
	public GameObject note2;
	public GameObject note3;
	public GameObject note4;
	
	float animationStopTime;
	float animationLength = 4f;
	
	float standStopTime;
	float standLength = 0.1f;
	
	GramophoneStates state;

	void Start () 
	{
		// Notes stay hidden until the fade-in finishes.
		SetNotesActive(false);
		
		MusicFx.PauseAll();
		audio.Play();
	}
	
	void FixedUpdate () 
	{
		switch (state)
		{
			case GramophoneStates.GRAMOPHONE_PLAY:
				if (Time.time > animationStopTime)
				{
					note1.active = false;
					note2.active = false;
					note3.active = false;
					note4.active = false;
				
					state = GramophoneStates.GRAMOPHONE_STANDS;
					standStopTime = Time.time + standLength;
				}
				break;
				
			case GramophoneStates.GRAMOPHONE_STANDS:
				if (Time.time > standStopTime)
				{
					animation.Play("GramophoneFadeOut");
					audio.Stop();
					MusicFx.UnpauseAll();
				}
				break;
		}
	}
	
	public void FadeInStop()
	{
		SetNotesActive(true);
		animationStopTime = Time.time + animationLength;
		animation.Play("Take 001");
		state = GramophoneStates.GRAMOPHONE_PLAY;

		var scenario = FindObjectOfType(typeof(DanceSnowmenScenario)) as DanceSnowmenScenario;
		if (scenario != null)
		{
			scenario.StartDanceSnowmen();
		}
	}
	
	public void FadeOutStop()
	{
		Destroy(gameObject);
	}
	
	void SetNotesActive(bool active)
	{
		note1.active = active;
		note2.active = active;
		note3.active = active;
		note4.active = active;
	}
}
