/*
 * Start sets a static shown flag, which HallOfFame.Repeat reads; the Later button clears it and
 * reloads the current scene.
 */
using UnityEngine;

public class Advertising : MonoBehaviour {

	public static bool isDisplayed = false;
	
	// Use this for initialization
	void Start () {
		isDisplayed = true;
	}
	
	public void OnButtonBuy() {
		
	}
	
	public void OnButtonLater() {
		isDisplayed = false;
		Application.LoadLevel(Application.loadedLevelName);
	}
}
