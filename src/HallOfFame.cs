/*
 * Shows a per-level high-score table with the player's own scores merged in, plus a passed/total
 * achievement count. Start hides Joystick finger sprites and, outside the Menu scene, stops
 * spawners, hides non-static enemies and changes audio volume. It then loads the stored scores,
 * names and player scores, seeding defaults on first run, and HandleScores builds the text rows
 * from textPrefab. Keys carry a level-name prefix, except E01L00, which has none. Repeat, Menu and
 * Close leave the table; the fade animations slide the panel and keep moving true until a clip
 * event clears it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class HallOfFame : MonoBehaviour {
	
	/// <summary>
	/// Static flags read by other scripts; onlyOneYou makes PushNewMyScore keep only the newest
	/// player score.
	/// </summary>
	public static bool isDisplayed = false;
	public static bool onlyOneYou;

	
	
	public string LEVEL_NAME;

	public tk2dTextMesh[] textLines;
	public GameObject textPrefab;
	public float topYPosition;
	public float leftColXPosition;
	public float middleColXPosition;
	public float rightColXPosition;
	/// <summary>
	/// Brown for ordinary rows, white for the player's latest score, black for the achievement
	/// count.
	/// </summary>
	public Color brownCol = new Color(0.314f, 0.126f, 0.000f, 1f);
	public Color whiteCol = new Color(1, 1, 1, 1f);
	public Color blackCol = new Color(0, 0, 0, 1f);
	
	public string userName = "YOU";
	

	public GameObject repeatButton;
	public GameObject snowBall;
	

	
	
	
	//First time save
	public int[] scoresInit;
	/// <summary>
	/// Paired by index with scoresInit; HandleScores reads names[i] for every score, so the names
	/// array must be at least as long as the scores array.
	/// </summary>
	public string[] namesInit;
	
	private int[] scores;
	private string[] names;
	private int[] myScores;
	private int myLastScore;
	
	/// <summary>
	/// When false, Repeat shows the Advertising prefab instead of reloading the level.
	/// </summary>
	private bool licensed = true;
	private bool moving;
	
	private List<ScoreItem> items;

	public bool IsMoving() {
		return moving;
	}
	
	private void DisableAllEnemies() {
		Spawner[] spawners = FindObjectsOfType(typeof(Spawner)) as Spawner[];
		foreach(Spawner spawner in spawners) {
			spawner.EnableSpawn(false);
		}
		
		Enemy[] enemies = FindObjectsOfType(typeof(Enemy)) as Enemy[];
		foreach(Enemy enemy in enemies) {
			if(!enemy.isStatic) enemy.Visible(false);
		}

		AudioFx.ChangeAllVolumeAudio(false);
	}
	
	private string GetScoresKey() {
		return getLevelKeyPrefix() + "scores";
	}
	
	private string GetMyScoresKey() {
		return getLevelKeyPrefix() + "myScores";
	}
	
	private string GetNamesKey() {
		return getLevelKeyPrefix() + "names";
	}

	private string getLevelKeyPrefix() {
		// E01L00 keys have no prefix ("scores"); any other level yields, e.g., "E02L00_scores".
		return LEVEL_NAME == "E01L00" ? string.Empty : LEVEL_NAME + "_";
	}
		
	//Methods
	void Start () {
		AdMob.HideBanner();
		object[] objs = FindSceneObjectsOfType(typeof(Joystick));
		foreach(object obj in objs) {
			(obj as Joystick).NeedShowFingerSprite = false;
		}
		isDisplayed = true;
		if(Application.loadedLevelName != "Menu") {
			DisableAllEnemies();
		}
		
		scores = PlayerPrefsX.GetIntArray(GetScoresKey());
		if(scores.Length == 0) {
			scores = this.scoresInit;
			PlayerPrefsX.SetIntArray(GetScoresKey(), this.scoresInit);
			PlayerPrefsX.SetStringArray(GetNamesKey(), this.namesInit);
		}
		names = PlayerPrefsX.GetStringArray(GetNamesKey());
		myScores = PlayerPrefsX.GetIntArray(GetMyScoresKey());
		HandleScores();
	}

	/// <summary>
	/// Copies the stored list into an array one longer and appends newScore; duplicates are kept
	/// here and collapsed only when displayed. With onlyOneYou the whole list is replaced by the
	/// single score.
	/// </summary>
	public void PushNewMyScore(int newScore) {
		if(onlyOneYou) {
			PlayerPrefsX.SetIntArray(GetMyScoresKey(), new int[]{newScore});
			return;
		}

		int[] tmpList = PlayerPrefsX.GetIntArray(GetMyScoresKey());
		int[] newList = new int[(tmpList.Length + 1)];
		for(int i=0;i<tmpList.Length;i++) {
			newList[i] = tmpList[i];
		}
		newList[tmpList.Length] = newScore;
		PlayerPrefsX.SetIntArray(GetMyScoresKey(), newList);			

	}
	
	/// <summary>
	/// Without the bezier slide, the panel snaps into place and game time is frozen; OnDestroy and
	/// Menu set timeScale back to 1.
	/// </summary>
	public void FallAnimation() {
		if(this.isBezierAnimation) {
			AddFadeInAnimation();
		}else {
			this.transform.localPosition = new Vector3(0, -0.10f, 0.9f);
			Time.timeScale = 0;
		}
	}
	public bool isBezierAnimation = true;
	
	private void HandleScores() {
		items = new List<ScoreItem>();
		
		for(int i=0; i<scores.Length; i++) {
			items.Add(new ScoreItem(names[i], scores[i]));
		}
	
		// The last pushed score is the one highlighted; -1 is used when the player has none.
		int lastScore = -1;
		if(myScores.Length > 0) {
			lastScore = myScores[myScores.Length-1];
		}
		
		//удаляем повторяющиеся наши очки
		HashSet<int> hashMyScores = new HashSet<int>();
		for(int i=0; i<myScores.Length; i++) {
			hashMyScores.Add(myScores[i]);
		}
	
		// Each distinct player score gets one row under userName; the set's order does not matter
		// because the list is sorted next.
		foreach(int myscore in hashMyScores) {
			items.Add(new ScoreItem(this.userName, myscore));
		}
		
		// Sorts by ScoreItem.CompareTo, which puts higher scores first.
		items.Sort();
		bool itWasMe = false;

		
		int line = 1;
		int index = 0;
		
		foreach(ScoreItem item in items) {
			index++;
			if(line <= 8 || itWasMe || (userName == item.name && item.score == lastScore)) {
				
				//numbers
				float lineDelta = 0.139f;
				GameObject scoreTextObj = (GameObject) Instantiate(textPrefab);
				tk2dTextMesh scoreText = scoreTextObj.GetComponent<tk2dTextMesh>();
				scoreTextObj.transform.parent = this.gameObject.transform;
				// Rows are spaced 0.139 units down from topYPosition, the first at one step below
				// it.
				scoreTextObj.transform.localPosition = new Vector3(rightColXPosition, topYPosition - line*lineDelta, -0.01f);
				scoreText.text = "" + item.score;
				scoreText.scale = new Vector3(0.3f, 0.3f, 0.0f);
				
				GameObject nameTextObj = (GameObject) Instantiate(textPrefab);
				tk2dTextMesh nameText = nameTextObj.GetComponent<tk2dTextMesh>();
				nameTextObj.transform.parent = this.gameObject.transform;
				nameTextObj.transform.localPosition = new Vector3(middleColXPosition, topYPosition - line*lineDelta, -0.01f);
				nameText.text = item.name.ToUpper();
				nameText.anchor = TextAnchor.UpperLeft;
				nameText.scale = new Vector3(0.28f, 0.28f, 0.0f);
				
				GameObject indexTextObj = (GameObject) Instantiate(textPrefab);
				tk2dTextMesh indexText = indexTextObj.GetComponent<tk2dTextMesh>();
				indexTextObj.transform.parent = this.gameObject.transform;
				indexTextObj.transform.localPosition = new Vector3(leftColXPosition, topYPosition - line*lineDelta, -0.01f);
				// index counts every sorted entry, including skipped ones, so a row below the top
				// 8 shows its true rank.
				indexText.text = "" + index + "";
				indexText.scale = new Vector3(0.3f, 0.3f, 0.0f);

				if (userName == item.name && item.score == lastScore) {
					nameText.color = whiteCol;
					scoreText.color = whiteCol;
					indexText.color = whiteCol;
					itWasMe = true;
				} else {
					nameText.color = brownCol;
					scoreText.color = brownCol;
					indexText.color = brownCol;					
				}
				
				nameText.Commit();
				scoreText.Commit();
				indexText.Commit();
				
				line++;
				if(line > 9) {
					break;
				}
			}
		}
		
		ShowAchieves();
	}
	
	/// <summary>
	/// Restores the time scale that FallAnimation may have set to 0.
	/// </summary>
	void OnDestroy() {
		Time.timeScale = 1;
	}
	
	public void Repeat(){
		isDisplayed = false;
		if(licensed) {
			Application.LoadLevel(LEVEL_NAME);
		}else {
			// Shows the advertising only once, moving this panel 50 units aside instead of
			// destroying it.
			if(!Advertising.isDisplayed){
				transform.Translate(new Vector3(50,50,0));//hide all HallOfFame objects
				GameObject adv = Instantiate(Resources.Load("Advertising")) as GameObject;
				adv.transform.parent = this.transform.parent;
				adv.transform.localPosition = new Vector3(0, 0, 0.5f);
			}
		}
	}
	
	/// <summary>
	/// Used in the Menu scene: restores the menu state, re-enables the menu buttons and removes the
	/// panel.
	/// </summary>
	public void Close() {
		GameState.State = GameState.StateEnum.MENU;
		MenuController controller = FindObjectOfType(typeof(MenuController)) as MenuController;
		if(controller) controller.EnableMenuGameButtons(true);
		Destroy(this.gameObject);
	}

	/// <summary>
	/// In the Menu scene the panel closes in place; elsewhere MenuPreload is loaded. A
	/// DualHallOfFame, if found, is told to leave too.
	/// </summary>
	public void Menu() {
		
		Time.timeScale = 1;
		isDisplayed = false;
		if(Application.loadedLevelName == "Menu") {
			Close();
		}else {
			Application.LoadLevel("MenuPreload");
		}

		// hall of fame dual
		DualHallOfFame dhof = FindObjectOfType(typeof(DualHallOfFame)) as DualHallOfFame;
		if(dhof != null) {
			dhof.Menu();
		}
	}
	
	/// <summary>
	/// Counts for E01L00 when that is the level name; any other name shows the E02L00 counts.
	/// </summary>
	private void ShowAchieves() {
		GameObject scoreTextObj = (GameObject) Instantiate(textPrefab);
		tk2dTextMesh scoreText = scoreTextObj.GetComponent<tk2dTextMesh>();
		scoreTextObj.transform.parent = this.gameObject.transform;
		scoreTextObj.transform.localPosition = new Vector3(0.011f, -0.77f, 0f);
		if(this.LEVEL_NAME == "E01L00") {
			scoreText.text = AchieveCounter.PassedAchievesE01L00() + "/" + AchieveCounter.TotalAchievesE01L00();
		} else {
			scoreText.text = AchieveCounter.PassedAchievesE02L00() + "/" + AchieveCounter.TotalAchievesE02L00();
		}
		scoreText.scale = new Vector3(0.4f, 0.4f, 0f);
		scoreText.color = blackCol;
		scoreText.Commit();
	}
	
	/// <summary>
	/// The first call moves the panel to y=2 and builds a 1.25 s clip. It holds at y=2 until 0.5 s,
	/// drops to 0.02 at 0.75 s, rises to 0.05 at 1.0 s and settles at 0, giving a small bounce.
	/// Later calls reuse the stored clip without moving the panel first. moving stays true until
	/// OnStopAnimationDown fires at the clip end.
	/// </summary>
	public void AddFadeInAnimation() {
			transform.animation.Stop();
			string animationName = "moveDown";
			if(transform.animation[animationName] == null) {
				transform.localPosition = new Vector3(0, 2, transform.localPosition.z);
				AnimationClip clip = new AnimationClip();
				AnimationCurve curvePosX, curvePosY, curvePosZ;
				float duration = 1.25f;
				
				curvePosX = AnimationCurve.EaseInOut(0.0f, transform.localPosition.x, 0.0f + duration, transform.localPosition.x);
				curvePosY = AnimationCurve.EaseInOut(0.0f, transform.localPosition.y, 0.0f + duration, transform.localPosition.y - 2);
				curvePosZ = AnimationCurve.EaseInOut(0.0f, transform.localPosition.z, 0.0f + duration, transform.localPosition.z);
				float yy = transform.localPosition.y;
				
				curvePosY.AddKey(0.5f, yy);
				curvePosY.AddKey(0.75f, yy - 1.98f);
				curvePosY.AddKey(1.00f, yy - 1.95f);
				
				clip.SetCurve(string.Empty, typeof(Transform), "localPosition.x", curvePosX);
				clip.SetCurve(string.Empty, typeof(Transform), "localPosition.y", curvePosY);
				clip.SetCurve(string.Empty, typeof(Transform), "localPosition.z", curvePosZ);
				
				AnimationEvent eventDown = new AnimationEvent();
				eventDown.functionName = "OnStopAnimationDown";
				eventDown.time = duration;
				clip.AddEvent(eventDown);
				transform.animation.AddClip(clip, animationName);
			}else {
			}
				transform.animation[animationName].layer = 1;
				transform.animation.Play(animationName);
				this.moving = true;
	}
	
	/// <summary>
	/// Built from wherever the panel is on the first call, with the same curve shape as the
	/// fade-in: a hold, then a 2-unit drop with a bounce. OnStopAnimationUp fires at 1.25 s to
	/// clear moving.
	/// </summary>
	public void AddFadeOutAnimation() {
		transform.animation.Stop();
		string animationName = "moveUp";
		if(transform.animation[animationName] == null) {
			AnimationClip clip = new AnimationClip();
			AnimationCurve curvePosX, curvePosY, curvePosZ;
			float duration = 1.25f;
			
			curvePosX = AnimationCurve.EaseInOut(0.0f, transform.localPosition.x, 0.0f + duration, transform.localPosition.x);
			curvePosY = AnimationCurve.EaseInOut(0.0f, transform.localPosition.y, 0.0f + duration, transform.localPosition.y - 2);
			curvePosZ = AnimationCurve.EaseInOut(0.0f, transform.localPosition.z, 0.0f + duration, transform.localPosition.z);
			float yy = transform.localPosition.y;
			
			curvePosY.AddKey(0.5f, yy);
			curvePosY.AddKey(0.75f, yy - 1.98f);
			curvePosY.AddKey(1.00f, yy - 1.95f);
			
			clip.SetCurve(string.Empty, typeof(Transform), "localPosition.x", curvePosX);
			clip.SetCurve(string.Empty, typeof(Transform), "localPosition.y", curvePosY);
			clip.SetCurve(string.Empty, typeof(Transform), "localPosition.z", curvePosZ);
			
			//событие обработка доигравания анимации; это событие вообще может быть одно - при анимации в мгновенном выключении
			AnimationEvent eventUp = new AnimationEvent();
			eventUp.functionName = "OnStopAnimationUp";
			eventUp.time = duration;
			clip.AddEvent(eventUp);
			transform.animation.AddClip(clip, animationName);
		}else {
		}
			transform.animation[animationName].layer = 1;
			transform.animation.Play(animationName);
		
					this.moving = true;
	}
	
	private void OnStopAnimationUp() {
		this.moving = false;
	}
	
	private void OnStopAnimationDown() {
		this.moving = false;
	}
	
	
	//Inner class for scores
	private class ScoreItem : IComparable {
		public string name;
		public int score;
		
		public ScoreItem (string name, int score){
			this.name = name;
			this.score = score;
		}
		/// <summary>
		/// Returns the other score minus this one, so higher scores sort first; e.g. this 100 and
		/// other 250 gives 150, placing this after other. Any other object type throws.
		/// </summary>
		public int CompareTo(object obj)
		{
			if(obj is ScoreItem)
			{
				return (obj as ScoreItem).score - this.score;
			}
			throw new ArgumentException("wrong object");
		}
	}
}
