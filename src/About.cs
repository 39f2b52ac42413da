/*
 * Shows an overlay that, after a 0.1-second animation clip, freezes game time until Hide is
 * called. Start plays the clip, and the clip's animation event calls EndShow, which sets the
 * shared isDisplayed flag and stops time. Hide restores time, destroys the overlay and re-enables
 * the menu's game buttons if a MenuController exists.
 */
using UnityEngine;

public class About : MonoBehaviour {
	public static bool isDisplayed = false;
	
	void Start()
	{
		isDisplayed = false;
		var time = 0.1f;
		// Each curve starts and ends at the current coordinate, so the clip holds the position
		// still and only serves to fire EndShow after 0.1 seconds.
		var curveX = AnimationCurve.Linear(0F, transform.localPosition.x, time, transform.localPosition.x);
        var curveY = AnimationCurve.Linear(0F, transform.localPosition.y, time, transform.localPosition.y);
        var curveZ = AnimationCurve.Linear(0F, transform.localPosition.z, time, transform.localPosition.z);
        var clip = new AnimationClip ();
        clip.SetCurve (string.Empty, typeof (Transform), "localPosition.x", curveX);
        clip.SetCurve (string.Empty, typeof (Transform), "localPosition.y", curveY);
        clip.SetCurve (string.Empty, typeof (Transform), "localPosition.z", curveZ);
        clip.name = "show";
        var evt = new AnimationEvent ();
        evt.time = time;
        evt.functionName = "EndShow";
        clip.AddEvent (evt);
        animation.AddClip (clip, clip.name);
        animation.Play (clip.name);       
	}
	
	void EndShow()
	{
		isDisplayed = true;
		Time.timeScale = 0;
	}
	
	public void Hide()
    {
        Time.timeScale = 1;
		isDisplayed = false;
		Destroy(gameObject);
		MenuController menuController = FindObjectOfType(typeof(MenuController)) as MenuController;
		if (menuController)
			menuController.EnableMenuGameButtons(true);
	}
}
