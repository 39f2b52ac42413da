/*
 * A hand rising from the snow that holds a horseshoe, lamp or vinyl record; hitting it breaks the
 * item, and a broken record brings out a gramophone. Start picks the item; lastTimeVinilShow is
 * static, so once any hand has shown a record, records are held back for 25 s. Animation end
 * events added at run time chain show into idle and death into Death. HitHand swaps the intact
 * shoulder group for the broken group, showing the piece for the chosen item.
 */
using UnityEngine;

public class HandUnderSnow : Enemy
{
    public GameObject gramophone;

    enum TypeThing{ VINIL = 1, LAMP, HORSESHOE}
    TypeThing typeThing;
	
	GameObject thing;
	
    public GameObject theBrokenGroup;
    public GameObject theShoulderGroup;
    GameObject lampBroken;
    GameObject vinilBroken;
    GameObject horseshoeBrocken;
    
    static readonly float TIME_INTERVAL_VINIL_SHOW = 25;
    static float lastTimeVinilShow = 0;

	 void Start () 
	{ 
		D.Assert(theShoulderGroup != null);
		D.Assert(theBrokenGroup != null);
		
         // About 10% record; otherwise about 60% lamp and 40% horseshoe.
         typeThing = Random.value > 0.9f ? TypeThing.VINIL : Random.value >= 0.4f ? TypeThing.LAMP : TypeThing.HORSESHOE;
         if (typeThing == TypeThing.VINIL)//new vinil
         {
             // A record is allowed if none has been shown or the 25 s window has passed; otherwise
             // it falls back to lamp or horseshoe at the same odds.
             if (lastTimeVinilShow == 0 || lastTimeVinilShow < Time.time)
             {
                 lastTimeVinilShow = Time.time + TIME_INTERVAL_VINIL_SHOW;
             }
             else
             {
                 typeThing = Random.value >= 0.4f ? TypeThing.LAMP : TypeThing.HORSESHOE;
             }
         }
        // The record and horseshoe pieces are looked up as children of LampBroken.
        lampBroken = theBrokenGroup.transform.FindChild("LampBroken").gameObject;
        vinilBroken = lampBroken.transform.FindChild("VinilBroken").gameObject;
        horseshoeBrocken = lampBroken.transform.FindChild("HorseshoeBroken").gameObject;

        // The broken group stays hidden until HitHand.
        theBrokenGroup.SetActiveRecursively(false);

        var hand = theShoulderGroup.transform.FindChild("Arm").transform.FindChild("Hand").gameObject;
		D.Assert(hand != null);
        GameObject horseShoeUnderHand = hand.transform.Find("Horseshoe").gameObject;
        GameObject lampUnderHand = hand.transform.Find("Lamp").gameObject;
        GameObject vinilUnderHand = hand.transform.Find("Vinil").gameObject;

        // Hides everything under the hand, turns the hand itself back on, then turns on just the
        // held item.
        hand.SetActiveRecursively(false);
        hand.active = true;
		
		switch (typeThing)
		{
			case TypeThing.HORSESHOE:
				thing = horseShoeUnderHand;
				break;

			case TypeThing.LAMP:
				thing = lampUnderHand;
				break;

			case TypeThing.VINIL:
				thing = vinilUnderHand;
				break;
		}
		thing.active = true;

		SetStopEventToAnim("death", "StopDeathAnim");
		SetStopEventToAnim("show", "PlayIdle");
		animation.Play("show");
    }

	void PlayIdle()
	{
		animation.Play("idle");
	}
	
	/// <summary>
	/// Adds an event at the clip's end that calls functionName on this object, e.g. the end of show
	/// calls PlayIdle.
	/// </summary>
	void SetStopEventToAnim(string nameAnim, string functionName)
	{
        AnimationClip clip = animation.GetClip(nameAnim);
        AnimationEvent evt = new AnimationEvent();
        evt.time = clip.length;
        evt.functionName = functionName;
        clip.AddEvent(evt);
	}
	
	/// <summary>
	/// Empty override, so no sound plays through it; HitHand plays hitSound itself.
	/// </summary>
	public override void OnPlayHitSound(){}

    public void HitHand()
    {
        theShoulderGroup.SetActiveRecursively(false);
        theBrokenGroup.SetActiveRecursively(true);
        // All three pieces are turned off before the chosen one is turned back on.
        horseshoeBrocken.active = false;
        lampBroken.active = false;
        vinilBroken.active = false;

        switch (typeThing)
        {
            case TypeThing.HORSESHOE:
                horseshoeBrocken.active = true;
                break;

            case TypeThing.LAMP:
                lampBroken.active = true;
                break;

            case TypeThing.VINIL:
				AchieveCounter.SetAchievePassed(AchieveCounter.Achieves_E02L00.Gramophone, gameObject);
                vinilBroken.active = true;
               
                DanceMusicPauseSnowmen();
                break;
        }
        animation.Play("death");
        PlayAudioSource(hitSound);
    }

    void DanceMusicPauseSnowmen()
    {
        ShowGramophone();
    }
    
    void ShowGramophone()
    {
         // The gramophone appears at the hand's local position under the same parent.
         GameObject snotGrammofon = Instantiate(gramophone) as GameObject;
         snotGrammofon.transform.parent = enemyTransform.parent;
         snotGrammofon.transform.localPosition = enemyTransform.localPosition;
    }
    
	/// <summary>
	/// Called by the end event of the death clip.
	/// </summary>
	void StopDeathAnim()
	{
		Death();
	}
}
