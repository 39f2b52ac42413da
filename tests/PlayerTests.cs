// The player and the Joystick rules: the player's sticks as the engine delivers touches (1280 x 720: the zones end and start 108 px from the middle).
using UnityEngine;
using Xunit;

public class PlayerTests
{
	static void Touch(int finger, float x, TouchPhase phase, int frames = 1)
	{
		Engine.SetTouch(finger, x, 300f, phase);
		Engine.Step(frames);
	}

	[Fact]
	public void PlayerSticks()
	{
		Kit.Reset();
		GameObject target = null;
		GameController game = Kit.Level("E01L00", () =>
		{
			target = Art.Obj("Target", GameObject.Find("Plan2").transform, 0.5f, 0f, 0f);
			Art.Box(target, 0.3f, 0.3f, 1f);
			target.AddComponent<Enemy>().deathScore = 5;
		});
		TouchController player = game.player.GetComponent<TouchController>();
		Transform view = Camera.main.transform, plan1 = GameObject.Find("Plan1").transform, plan2 = GameObject.Find("Plan2").transform;

		// Dragged right past full deflection, the move stick (left) runs the view right at 1 unit/s until maxLimit.
		Touch(1, 200f, TouchPhase.Began);
		Touch(1, 450f, TouchPhase.Moved, 30);
		Assert.InRange(view.position.x, 0.45f, 0.5f);
		Touch(1, 450f, TouchPhase.Stationary, 60);
		Assert.Equal(1f, view.position.x);
		// The near layer stays, the far one came half the way: the target is in the middle of the view.
		Assert.Equal(0f, plan1.position.x);
		Assert.Equal(0.5f, plan2.position.x, 3);
		// The move finger pulses, its arrows going out; the throw finger grows.
		Assert.True(GameObject.Find("LeftJoystickFinger").transform.localScale.x < 0.5f && GameObject.Find("right").transform.localPosition.x > 0.15f);
		Assert.True(GameObject.Find("RightJoystickFinger").transform.localScale.x > 0.5f);
		Touch(1, 450f, TouchPhase.Ended);

		// A tap on the throw side sends a ball to the middle of the view; it flies into depth for 3 s, shrinking.
		Touch(2, 1000f, TouchPhase.Began);
		Touch(2, 1000f, TouchPhase.Ended, 30);
		Transform ball = ((SnowBall)Object.FindObjectOfType(typeof(SnowBall))).transform;
		Assert.True(ball.position.x == 1f && ball.position.z > 4f && ball.localScale.x < 1f);
		Engine.Run(3f);
		Assert.Equal("5", game.scoreText.CommittedText);
		Assert.False(target);

		// Pads off: touches do nothing.
		player.EnableTouchPads(false);
		Touch(2, 1000f, TouchPhase.Began);
		Touch(2, 780f, TouchPhase.Moved, 30);
		Assert.Equal(1f, view.position.x);
		Assert.Empty(Object.FindObjectsOfType(typeof(SnowBall)));
		Touch(2, 780f, TouchPhase.Ended);
		player.EnableTouchPads(true);

		// Left/right OFF: the right stick moves (and has the move finger), the left one throws.
		PlayerPrefs.SetInt("left_right", 0);
		Engine.Step();
		Assert.True(GameObject.Find("LeftJoystickFinger").transform.position.x > view.position.x);
		Touch(2, 1000f, TouchPhase.Began);
		Touch(2, 780f, TouchPhase.Moved, 30);
		Assert.InRange(view.position.x, 0.5f, 0.55f);
		Touch(2, 780f, TouchPhase.Ended);
		Touch(1, 200f, TouchPhase.Began);
		Touch(1, 200f, TouchPhase.Ended);
		Assert.Single(Object.FindObjectsOfType(typeof(SnowBall)));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void JoystickRules()
	{
		// Played from the menu: the level's sticks take the place of the menu's.
		ScreenKit.Open();
		Engine.LoadScene("E01L00");
		Engine.Step();
		TouchController player = (TouchController)Object.FindObjectOfType(typeof(TouchController));
		Joystick left = player.leftJoystick, right = player.rightJoystick;

		// Zones by fill type: the middle strip and the top strip (108 px) belong to neither stick.
		foreach (Vector2 p in new[] { new Vector2(640f, 300f), new Vector2(200f, 650f), new Vector2(1000f, 650f) })
		{
			Engine.SetTouch(1, p.x, p.y, TouchPhase.Began);
			Engine.Step();
			Assert.False(left.isFingerDown || right.isFingerDown);
			Engine.SetTouch(1, p.x, p.y, TouchPhase.Ended);
			Engine.Step();
		}

		// Dead zone 0.2, normalized: full deflection is a third of the zone (532 px wide), 0.1 of it reads 0, 0.6 reads 0.5.
		float max = 532f / 3f;
		Touch(1, 200f, TouchPhase.Began);
		Touch(1, 200f + 0.1f * max, TouchPhase.Moved);
		Assert.Equal(0f, left.position.x);
		Touch(1, 200f + 0.6f * max, TouchPhase.Moved);
		Assert.Equal(0.5f, left.position.x, 3);

		// One finger per stick: slid into the right zone, the finger goes to the right stick and the left one lets go.
		Touch(1, 1000f, TouchPhase.Moved);
		Assert.True(right.isFingerDown && right.State == Joystick.States.Down);
		Assert.True(!left.isFingerDown && left.position == Vector2.zero);
	}
}
