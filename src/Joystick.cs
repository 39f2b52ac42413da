/*
 * Turns touches into a clamped two-axis stick value for one screen zone, with a finger sprite that
 * fades in and out. Each Joystick tags itself, and Awake builds a static list of all tagged sticks
 * and sizes its own touch zone from the camera. Every frame Update latches one finger that lands
 * in the zone and makes the other sticks drop that finger through latchedFinger. It then tracks a
 * floating anchor and writes position and State. SetAlpha runs first each frame and blends this
 * stick's fade with a fade flag shared by all sticks.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class Boundary 
{
	public Vector2 min = Vector2.zero;
	public Vector2 max = Vector2.zero;
}

public class Joystick : MonoBehaviour
{
	public string Name;

	/// <summary>
	/// Full uses the whole screen; Left and Right use padded screen halves, set up in
	/// InitTouchZone.
	/// </summary>
	public enum FillType	{ 
		None = 0x00, 
		Full = 0x01, 
		Left = 0x02, 
		Right = 0x03 
	}

	/// <summary>
	/// Down on the frame a finger latches, Pressed while it stays, Up on the frame it ends, None
	/// when no touch is on screen.
	/// </summary>
	public enum States		{ 
		None	= 0x00, 
		Down	= 0x01, 
		Pressed	= 0x02, 
		Up		= 0x03 
	}

	public FillType fillType;
	public States State { get; private set; }
	
	public tk2dSprite FingerSprite;
	public tk2dSprite[] arrowSprites;
	
	/// <summary>
	/// When set, a lifted finger leaves FingerSprite at the lift point, clamped inside this stick's
	/// half.
	/// </summary>
	public bool rememberPositionShowFinger = true;

	// После таймаута, в темноте показываем FingerSprite.
	public float timeAppearAfterPress = 5.0f;

	// Разрешение отрисовывать FingerSprite.
	public bool NeedShowFingerSprite { get; set; }
	
	// Прозрачность над FingerSprite.
	private float currentAlpha = 1.0f;
	/// <summary>
	/// Alpha units per second for every fade here, so a full fade takes about 0.67 s.
	/// </summary>
	private float fadeSpeed = 1.5f;
	
	public bool fadeGUI;
	public bool normalize;	
	
	// Dead zone for all axes
	public Vector2 deadZone = Vector2.zero;

	private Rect touchZone;
	
	// Filled on first touch
	private int lastFingerId = -1;
	
	// True if any touch has started and not ended on this joystick
	public bool isFingerDown
	{ 
		get 
		{ 
			return lastFingerId != -1; 
		} 
	}
	
	/// <summary>
	/// Another stick sets its newly latched finger id here; if this stick held that finger it
	/// restarts, so one finger drives only one stick.
	/// </summary>
	public int latchedFinger 
	{
		set 
		{
			if (lastFingerId == value) 
			{
				Restart();
			}
		}
	}
	
	// Start position of touch
	private Vector2 fingerDownPos;
	private float fingerMoveTime;
	private float fingerUpTime;

	private float alpha;
	private float animationAlpha;
	
	/// <summary>
	/// The touch zone size is divided by this to get JoystickMax, the drag distance that gives full
	/// deflection.
	/// </summary>
	private float devider = 3.0f;

	private Rect defaultRect;
	
	// Only X, max is usually +-1, but if jumping between sticks, it
	// may be up to twice that much
	public Vector2 position { get; private set; }
	
	Vector2 JoystickMax;
	
	/// <summary>
	/// Shared by all sticks and rebuilt lazily after any stick is destroyed.
	/// </summary>
	static List<Joystick> joysticks;
	static bool enumeratedJoysticks = false;
	static string joysticksTag = "joystick";
	
	private float xPadding = 0f;
	
	/// <summary>
	/// Unity editor Reset callback: tags the object so FindJoysticks can find it; assigning a tag
	/// absent from the Tag Manager throws, which is logged and rethrown.
	/// </summary>
	private void Reset()
	{
		try
		{
			gameObject.tag = joysticksTag;
		}
		catch (Exception)
		{
			D.Error("The \" {0} \" tag has not yet been defined in the Tag Manager.", joysticksTag);
			throw;
		}
	}
	
	/// <summary>
	/// Sets the alpha for finger.
	/// </summary>
	/// <param name='alphaValue'>
	/// any value between 0 and 1
	/// </param>
	private void SetAlphaForFinger (float alphaValue)
	{
		// finger
		FingerSprite.color = new Color (1.0f, 1.0f, 1.0f, alphaValue);

		foreach(tk2dSprite arrowSprite in arrowSprites)
		{
			arrowSprite.color = new Color(1, 1, 1, alphaValue);
		}
	}
	
	// finding joystick objects
	static void FindJoysticks ()
	{
		// The list is static; it is built again once a stick in it has been destroyed (OnDestroy).
		if (enumeratedJoysticks) 
		{
			return;
		}
		
		try
		{
			GameObject[] gameObjects = GameObject.FindGameObjectsWithTag(joysticksTag);
			joysticks = new List<Joystick>(gameObjects.Length);
			foreach(GameObject go in gameObjects)
			{
				Joystick joystick = go.GetComponent<Joystick>();
				if (joystick == null)
				{
					// A tagged object without this component stops the whole enumeration; the
					// catch below logs and rethrows.
					throw new NullReferenceException("Joystick gameObject found without a suitable Joystick component.");
				}
				joysticks.Add(joystick);
			}
			
			enumeratedJoysticks = true;
		}
		catch (Exception ex)
		{
			D.Error("Error collecting Joystick objects: {0}", ex.Message);
			throw;
		}
	}

	void Awake ()
	{
		// Padding is 15% of screen height, e.g. 108 px on a 720 px screen, and is used for zone
		// edges and sprite placement.
		xPadding = Camera.main.pixelHeight * 0.15f;
		
		NeedShowFingerSprite = true;
		
		FindJoysticks();
		InitTouchZone();
	}

	void OnDestroy ()
	{
		enumeratedJoysticks = false;
	}

	/// <summary>
	/// Builds the touch rectangle in screen pixels and moves FingerSprite horizontally to the
	/// padded edge. Example on 1280x720 with 108 px padding: Left gets width 640 - 108 = 532 and
	/// height 612, so JoystickMax is about 177 by 204 px. showMenu drops the inner padding of each
	/// half.
	/// </summary>
	public void InitTouchZone(bool showMenu = false)
	{
		float width = Camera.main.pixelWidth;
		
		if (fillType == FillType.Full)
		{
			defaultRect = new Rect (0.0f, 0.0f, Screen.width, Screen.height);
			defaultRect.x += transform.position.x * Screen.width;
			defaultRect.y += transform.position.y * Screen.height;
		}
		if (fillType == FillType.Left)
		{
			Vector3 pos = Camera.main.ScreenToWorldPoint(new Vector3(xPadding, 0, 1));
			FingerSprite.transform.position = new Vector3(
				pos.x, 
				FingerSprite.transform.position.y, 
				FingerSprite.transform.position.z);
			
			defaultRect = new Rect (
				0, 0, 
				Screen.width / 2.0f - (showMenu ? 0f : xPadding), Screen.height - xPadding);
			
		}
		if (fillType == FillType.Right)
		{
			Vector3 pos = Camera.main.ScreenToWorldPoint(new Vector3(width - xPadding, 0, 1));
			
			FingerSprite.transform.position = new Vector3(
				pos.x, 
				FingerSprite.transform.position.y, 
				FingerSprite.transform.position.z);

			defaultRect = new Rect
				(
				Screen.width / 2.0f + (showMenu ? 0f : xPadding), 
				0.0f, 
				Screen.width / 2.0f - (showMenu ? 2f*xPadding : 0), 
				Screen.height - xPadding);
		}
		
		// The other fill types get the transform offset here; Full has had it already.
		if (fillType != FillType.Full)
		{
			defaultRect.x += transform.position.x * Screen.width;
			defaultRect.y += transform.position.y * Screen.height;
		}
		
		touchZone = defaultRect;
		JoystickMax = new Vector2 (touchZone.width / devider, touchZone.height / devider);		
	}
	
	public void Enable (bool enale)
	{
		this.gameObject.active = enale;
	}

	/// <summary>
	/// Clears the latch and output. If the finger was lifted more than timeAppearAfterPress seconds
	/// ago, currentAlpha returns to 1 so SetAlpha fades the sprite back in; zeroing fingerUpTime
	/// makes this fire once per lift.
	/// </summary>
	public void Restart () 
	{
		lastFingerId = -1;
		position = Vector2.zero;
		fingerDownPos = Vector2.zero;
		
		if (fadeGUI && NeedShowFingerSprite
			&& fingerUpTime != 0 && Time.time - fingerUpTime > timeAppearAfterPress)
		{
			currentAlpha = 1.0f;
			
			fingerUpTime = 0f;
		}
	}

	/// <summary>
	/// Static, so StartFingerAlphaAnimation and StopFingerAlphaAnimation affect every stick at
	/// once.
	/// </summary>
	private static bool flagFingerAlphaAnimationStart = true;

	/// <summary>
	/// While the shared flag is on, the given alpha drops by fadeSpeed per second down to 0; when
	/// it is off the result jumps to 1.
	/// </summary>
	private float FingerAlphaAnimation(float alpha)
	{
		float resultAlpha;
		
		if (flagFingerAlphaAnimationStart)
		{
			resultAlpha = alpha - Time.deltaTime * fadeSpeed;
			if (resultAlpha < 0.0f) resultAlpha = 0.0f;
		}
		else
		{
			resultAlpha = 1.0f;
		}
		
		return resultAlpha;
	}

	public static void StartFingerAlphaAnimation()
	{
		flagFingerAlphaAnimationStart = true;
	}

	public static void StopFingerAlphaAnimation()
	{
		flagFingerAlphaAnimationStart = false;
	}
	
	/// <summary>
	/// Moves alpha toward currentAlpha, which is only ever set to 0 or 1, at fadeSpeed per second,
	/// then draws the lower of alpha and the shared animation alpha.
	/// </summary>
	void SetAlpha()
	{
		// init, if not value of the finger sprite - yet!!!
		if (alpha < 0.01) alpha = FingerSprite.color.a;

		if (!NeedShowFingerSprite)
		{
			// disable drawing
			alpha = 0.0f;
		}
		else
		{
			// normal mode => just trunk it again and again
			if (!alpha.Equals(currentAlpha))
			{
				// needs to change color
				if (currentAlpha.Equals(1.0f))
				{
					// change alpha to 1.0f
					if (alpha < 1.0f)
					{
						// A step may pass 1; on the next frame alpha is no longer below 1, so it
						// is set to exactly 1.
						alpha = alpha + Time.deltaTime * fadeSpeed;
					}
					else
					{
						alpha = 1.0f;
					}
				}
				else
				{
					// change alpha to 0.0f
					if (alpha > 0)
					{
							alpha = alpha - Time.deltaTime * fadeSpeed;
					}
					else
					{
						alpha = 0.0f;
					}
					
				}
			}
		}
		
		// animation alpha!
		animationAlpha = FingerAlphaAnimation(animationAlpha);
		
		// finding colors
		float colorAlpha = (animationAlpha < alpha) ? animationAlpha : alpha;

		SetAlphaForFinger(colorAlpha);
	}
	
	void Update() 
	{
		int touchCount = Input.touchCount;
		
		// set alpha elements
		SetAlpha();
		
		// touch zero -> just exit from this fhunction
		if (touchCount == 0) 
		{
			// With no touches the press timer and latch reset and State returns to None, which is
			// also how the frame after an Up ends.
			fingerMoveTime = 0f;
			Restart();
			State = States.None;
			return;
		}

		// Handle fingers

		for (int i = 0; i < touchCount; ++i) 
		{
			Touch touch = Input.GetTouch(i);

			// От момента нажатия на экран прошло ~0.4 секунды:
			// - проверяем по таймеру - если не нажавли больше чем 0.4 - то ['currentAlpha'] = 0.0f) =>
			// => Анимация 'Затухания' => FADE-OUT
			if (Time.time - fingerMoveTime > 0.4f && fingerMoveTime > 0.001)
			{
				// More than 0.4 s after the timed press the sprite starts fading out; zeroing the
				// timer makes this fire once.
				fingerMoveTime = 0f;
				currentAlpha = 0.0f;
			}

			// A touch in the zone with a new id takes over the latch, even if another finger was
			// latched.
			var containsTouch = touchZone.Contains(touch.position);
			
			var wasFingerDown = false;
			if (containsTouch) 
			{
				if (lastFingerId == -1 || lastFingerId != touch.fingerId) 
				{
					if (fadeGUI)
					{
						// Only the stick matching the left_right setting delays its fade by 0.4 s;
						// the other stick fades out at once.
						int leftRight = Settings.GetPref(Settings.Prefs.left_right);
						if ( (fillType == FillType.Left  && leftRight == (int)ToggleState.ON) ||
						     (fillType == FillType.Right && leftRight == (int)ToggleState.OFF))
						{
							if (fingerMoveTime <= 0.001)
							{
								fingerMoveTime = Time.time;
							}
						}
						else
						{
							currentAlpha = 0.0f;
						}
					}

					State = States.Down;
					wasFingerDown = true;
					lastFingerId = touch.fingerId;
					fingerDownPos = touch.position;
					
					lastFingerId = touch.fingerId;

					// Every other stick releases this finger id if it held it.
					foreach (Joystick j in joysticks) 
					{
						if (j == this) 
						{
							continue;
						}
						
						j.latchedFinger = touch.fingerId;
					}
				}
			}

			
			if (lastFingerId == touch.fingerId) 
			{
				// Overwrite if the finger is being held down
				if (wasFingerDown == false) 
				{
					State = States.Pressed;
				}

				// The anchor trails the finger so it is never more than JoystickMax away on either
				// axis. Example with JoystickMax.x 200: down at x 100 and finger at 350 gives
				// offset 250 and excess 50, so the anchor moves to 150 and position.x is 1; moving
				// back to 250 then gives 0.5 at once.
				float offset = touch.position.x - fingerDownPos.x;
				float offsetValue = Mathf.Abs(offset) - JoystickMax.x;
				if (offsetValue > 0) 
				{
					fingerDownPos.x += offset > 0 ? offsetValue : -offsetValue;
				}
				
				float offsetY = touch.position.y - fingerDownPos.y;
				float offsetYValue = Mathf.Abs(offsetY) - JoystickMax.y;
				if (offsetYValue > 0) 
				{
					fingerDownPos.y += offsetY > 0 ? offsetYValue : -offsetYValue;
				}
				
				// Each axis is the finger-to-anchor distance over JoystickMax, clamped to -1..1.
				position = new Vector2(Mathf.Clamp((touch.position.x - fingerDownPos.x) / JoystickMax.x, -1, 1),
				                       Mathf.Clamp((touch.position.y - fingerDownPos.y) / JoystickMax.y, -1, 1));

				// On lift, State becomes Up and the lift time is kept for the fade-in test in
				// Restart.
				if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) 
				{
					State = States.Up;
					
					// for fading.
					fingerUpTime = Time.time;

					if (rememberPositionShowFinger)
					{
						// Lift point in world space at depth 1, then clamped to the padded area of
						// this stick's half.
						Vector3 screenPos = Camera.main.ScreenToWorldPoint(
							new Vector3(touch.position.x, touch.position.y, 1));
						
						if (fillType == FillType.Left)
						{
							Vector3 vectMin = Camera.main.ScreenToWorldPoint(new Vector3(xPadding, xPadding, 1));
							Vector3 vectMax = Camera.main.ScreenToWorldPoint(new Vector3(
								Camera.main.pixelWidth / 2 - xPadding, 
								Camera.main.pixelHeight - xPadding, 
								1));
							
							FingerSprite.transform.position = new Vector3(
								Mathf.Clamp(screenPos.x, vectMin.x, vectMax.x), 
								Mathf.Clamp(screenPos.y, vectMin.y, vectMax.y), 
								FingerSprite.transform.position.z);
						}

						else if (fillType == FillType.Right)
						{
							Vector3 vectMin = Camera.main.ScreenToWorldPoint(
								new Vector3(Camera.main.pixelWidth / 2 + xPadding, xPadding, 1));
							Vector3 vectMax = Camera.main.ScreenToWorldPoint(
								new Vector3(Camera.main.pixelWidth, Camera.main.pixelHeight - xPadding, 1));
							
							FingerSprite.transform.position = new Vector3(
								Mathf.Clamp(screenPos.x, vectMin.x, vectMax.x), 
								Mathf.Clamp(screenPos.y, vectMin.y, vectMax.y), 
								FingerSprite.transform.position.z);
						}
					}
					
					// Restart zeroes position, so a lifted finger outputs 0 before the dead zone
					// step.
					Restart();
				}
			}
		}
		
		float absPosX = Mathf.Abs(position.x);
		float absPosY = Mathf.Abs (position.y);
		
		// Inside the dead zone an axis reads 0; outside it, normalize rescales so output starts at
		// 0 at the zone edge. Example: dead zone 0.2 and input 0.6 give (0.6 - 0.2) / 0.8 = 0.5,
		// with the sign kept.
		if (absPosX < deadZone.x) 
		{
			position = new Vector2(0, position.y);
		} 
		else if (normalize) 
		{
			position = new Vector2(Mathf.Sign(position.x) * ((absPosX-deadZone.x) / (1-deadZone.x)), position.y);
		}
		if (absPosY < deadZone.y) 
		{
			position = new Vector2(position.x, 0);
		} 
		else if (normalize) 
		{
			position = new Vector2(position.x, Mathf.Sign(position.y) * ((absPosY-deadZone.y) / (1-deadZone.y)));
		}
	}
}
